/*
 * Inbox object that exposes its record's notification payload and type directly, and does nothing
 * extra when the record changes.
 */
using System;

using Game.Common;
using BattleMechs.Client.Api.V1;

namespace Game.Inbox
{
	public class InboxEvent : InboxObject, IInboxEvent
	{
		public object Notification { get { return InboxRecord.Notification; } }
		public NotificationType Type { get { return InboxRecord.Type; } }

		protected override void OnInboxRecordChanged() { }
	}
}
