/*
 * A protobuf reply holding one flag, field 1, telling whether the name asked about is unique.
 */
namespace BattleMechs.Client.Api.V1.Clans {
    using ProtoBuf;
    
    
    [ProtoBuf.ProtoContractAttribute()]
    public class IsUniqueNameResponse {
        
        [ProtoBuf.ProtoMemberAttribute(1)]
        public bool IsUnique {
            get;
            set;
        }
    }
}
