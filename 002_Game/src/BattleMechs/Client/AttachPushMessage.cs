/*
 * Holds a push id, a locale and a store name. XML writes it under the type name attachPushMessage,
 * and protobuf writes the three fields as tags 1 to 3.
 */
using System;
using System.Xml.Serialization;
using ProtoBuf;

namespace BattleMechs.Client.Message
{
	[XmlTypeAttribute(TypeName = "attachPushMessage")]
	[Serializable]
	[ProtoContract]
	public class AttachPushMessage
	{
		[ProtoMember(1)]
		[XmlElement]
		public String pushId;
		[ProtoMember(2)]
		[XmlElement]
		public String locale;
		[ProtoMember(3)]
		[XmlElement]
		public String store;

		/// <summary>
		/// XmlSerializer needs a public parameterless constructor to build the object before it
		/// fills the fields.
		/// </summary>
		public AttachPushMessage() {}

		public AttachPushMessage(string pushId, string locale, string store)
		{
			this.pushId = pushId;
			this.locale = locale;
			this.store = store;
		}
	}
}
