/*
 * Store proposal shown to a player: ids, type, presentation, sku, texts, a show window from
 * playerStartShow to playerEndShow, a reward, and promo settings. It maps to protobuf tags 1 to
 * 17, to XML, and to MessagePack keyed by field name.
 */
using System.Xml.Serialization;
using ProtoBuf;
using MessagePack;

namespace BattleMechs.Client.Message
{
    [ProtoContract]
    [XmlType("proposalMessage")]
    [MessagePackObject(true)]
    public class ProposalMessage {
        [ProtoMember(1)]
        public string id;
        [ProtoMember(2)]
        public string type;
        [ProtoMember(3)]
        public string presentation;
        [ProtoMember(4)]
        public string sku;
        [ProtoMember(5)]
        public string name;
        [ProtoMember(6)]
        public string description;
        [ProtoMember(7)]
        public long playerStartShow;
        [ProtoMember(8)]
        public long playerEndShow;
        [ProtoMember(9)]
        public ProposalRewardMessage reward;

        /// <summary>
        /// The three promo flags pair by position with the three FromLevel fields below: first,
        /// second and third.
        /// </summary>
        [ProtoMember(10)]
        public bool isPromo;
        [ProtoMember(11)]
        public bool showFirstPromo;
        [ProtoMember(12)]
        public bool showSecondPromo;
        [ProtoMember(13)]
        public bool showThirdPromo;
        [ProtoMember(14)]
        public int firstPromoFromLevel;
        [ProtoMember(15)]
        public int secondPromoFromLevel;
        [ProtoMember(16)]
        public int thirdPromoFromLevel;
        [ProtoMember(17)]
        public string ppId;
    }
}
