using System.Xml.Serialization;
using ProtoBuf;
using MessagePack;

namespace BattleMechs.Client.Message
{
    /// <summary>
    /// One reward: amounts of soft, hard, rp, experience and premium hours, plus an id, an optional
    /// item (type, id and level as strings) and a title. Protobuf tags 1–10 fix the layout.
    /// </summary>
    [ProtoContract]
    [MessagePack.MessagePackObject(true)]
    public class GarageReward
    {
        /// <summary>
        /// Количество серебра в награде за социальную активность
        /// </summary>
        [ProtoMember(1)]
        public int soft;

        [ProtoMember(2)]
        public int hard;

        [ProtoMember(3)]
        public int rp;

        [ProtoMember(4)]
        public int exp;

        [ProtoMember(5)]
        public int premiumHours;

        [ProtoMember(6)]
        public string id;

        [ProtoMember(7)]
        public string itemType;

        [ProtoMember(8)]
        public string itemId;

        /// <summary>
        /// Held as a string, unlike the int levels elsewhere, so it is not parsed here.
        /// </summary>
        [ProtoMember(9)]
        public string itemLevel;

        [ProtoMember(10)]
        public string title;
    }
}
