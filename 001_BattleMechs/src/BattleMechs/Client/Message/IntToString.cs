using System.Xml.Serialization;
using ProtoBuf;

namespace BattleMechs.Client.Message
{
    /// <summary>
    /// An int key to string value pair, as protobuf fields 1 and 2.
    /// </summary>
    [ProtoContract]
	public class IntToString
	{
		[ProtoMember(1)]
		public int key;
		
		[ProtoMember(2)]
		public string value;
	}
}
