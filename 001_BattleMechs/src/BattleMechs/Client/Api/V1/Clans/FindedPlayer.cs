/*
 * A player record, extended as a protobuf contract with the player's clan and online state.
 */
namespace BattleMechs.Client.Api.V1.Clans {
    using ProtoBuf;
    
    
    [ProtoBuf.ProtoContractAttribute()]
    public class FindedPlayer : BattleMechs.Client.Api.V1.Players.Player {
        
        /// <summary>
        /// Field numbers 1 and 2 identify these members on the wire, so renumbering breaks exchange
        /// with existing peers.
        /// </summary>
        [ProtoBuf.ProtoMemberAttribute(1, IsRequired=false)]
        public BattleMechs.Client.Api.V1.Clans.PlayerClan PlayerClan {
            get;
            set;
        }
        
        [ProtoBuf.ProtoMemberAttribute(2)]
        public BattleMechs.Client.Api.V1.Players.PlayerOnlineState PlayerOnlineState {
            get;
            set;
        }
    }
}
