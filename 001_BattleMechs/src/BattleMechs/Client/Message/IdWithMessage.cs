/*
 * Id-carrying message that also holds notifications and exposes them through INotificationMessage.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using ProtoBuf;

namespace BattleMechs.Client.Message
{
	[ProtoContract]
	[XmlType("idWithMessage")]
	public class IdWithMessage : BeanWithId, INotificationMessage
	{
		[ProtoMember(1)]
		[XmlElement(ElementName = "notifications")]
		public List<NotificationMessage> Notifications;

		/// <summary>
		/// Returns the stored list itself, so callers get null if none was set.
		/// </summary>
		public List<NotificationMessage> GetNotifications()
		{
			return Notifications;
		}
	}
}
