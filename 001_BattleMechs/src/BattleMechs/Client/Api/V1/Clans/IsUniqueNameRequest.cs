/*
 * A protobuf request carrying one name, as field 1, whose uniqueness is being asked about.
 */
namespace BattleMechs.Client.Api.V1.Clans {
    using ProtoBuf;
    
    
    [ProtoBuf.ProtoContractAttribute()]
    public class IsUniqueNameRequest {
        
        [ProtoBuf.ProtoMemberAttribute(1)]
        public string Name {
            get;
            set;
        }
    }
}
