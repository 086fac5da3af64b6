/*
 * A protobuf reply giving the allowed player name length range as two integers.
 */
namespace BattleMechs.Client.Api.V1.Players {
    using ProtoBuf;
    
    
    [ProtoBuf.ProtoContractAttribute()]
    public class GetPlayerSettingsResponse {
        
        /// <summary>
        /// Nothing here keeps this at or below the maximum.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(1)]
        public int MinPlayerNameLength {
            get;
            set;
        }
        
        [ProtoBuf.ProtoMemberAttribute(2)]
        public int MaxPlayerNameLength {
            get;
            set;
        }
    }
}
