/*
 * Carries a bought mech together with the notifications that came with it, which are exposed
 * through the INotificationMessage interface.
 */
using ProtoBuf;
using System.Xml.Serialization;
using System.Collections.Generic;
namespace BattleMechs.Client.Message
{
    [ProtoContract]
    [XmlType("mechBuyMessage")]
    public class MechBuyMessage : AbstractMessage, INotificationMessage
    {
		[ProtoMember(1)]
		public MechMessage mechMessage;
		
		[ProtoMember(2), XmlElement(ElementName="notifications")]
		public List<NotificationMessage> Notifications;
			
		/// <summary>
		/// Returns the field itself, not a copy, so the result is null when no list was set.
		/// </summary>
		public List<NotificationMessage> GetNotifications()
		{
			return Notifications;
		}
    }
}
