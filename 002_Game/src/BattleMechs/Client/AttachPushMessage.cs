using System;
using System.Xml.Serialization;

namespace BattleMechs.Client
{
	[XmlTypeAttribute(TypeName = "attachPushMessage")]
	[Serializable]
	public class AttachPushMessage
	{
		[XmlElement]
		public String pushId;
		[XmlElement]
		public String locale;
		[XmlElement]
		public String store;

		/// <summary>
		/// XmlSerializer needs this parameterless constructor to read the message.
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
