using System.Xml.Serialization;
using ProtoBuf;
using MessagePack;

namespace BattleMechs.Client.Message
{
    /// <summary>
    /// An id with a type id, level and rank. MechViewMessage and SellResponse extend it as protobuf
    /// subtypes 100 and 101, and getMessage builds a request-ready instance.
    /// </summary>
    [ProtoContract]
	[ProtoInclude(100, typeof(MechViewMessage))]
	[ProtoInclude(101, typeof(SellResponse))]
    [XmlType("idWithType")]
    [MessagePack.MessagePackObject(true)]
    public class IdWithType : BeanWithId
    {
        [ProtoMember(2)]
        public string typeId;

        [ProtoMember(3)]
        public int level;

        [ProtoMember(4)]
        public int rank;

        /// <summary>
        /// Fills id, typeId and level and leaves rank at 0. It attaches an AnalyticBundle only when
        /// source is non-empty, so a source of "" or null leaves analyticBundle untouched.
        /// </summary>
        public static IdWithType getMessage(string id, string type, int level, string source)
        {
            var message = new IdWithType();
            message.id = id;
            message.typeId = type;
            message.level = level;
            if (!string.IsNullOrEmpty(source))
            {
                message.analyticBundle = new AnalyticBundle(source);
            }
            return message;
        }
    }
}
