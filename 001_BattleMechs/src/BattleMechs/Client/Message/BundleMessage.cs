using System.Xml.Serialization;
using MessagePack;
using ProtoBuf;

namespace BattleMechs.Client.Message
{
    /// <summary>
    /// A bundle by id (BeanWithId's ProtoInclude 116). No caller reads more than the id.
    /// </summary>
    [ProtoContract]
    [XmlType("bundleMessage")]
    [MessagePackObject(true)]
    public class BundleMessage : BeanWithId
    {
    }
}
