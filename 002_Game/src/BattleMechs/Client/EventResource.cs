/*
 * Wraps the identities in an IdentityList and passes it to DoPost under the path "rating/" plus
 * the event id, returning the Holder that DoPost produces along with the success and error
 * callbacks.
 */
using System;
using System.Collections.Generic;
using BattleMechs.Client.Message;
using Collections = BattleMechs.Client.Message.Collections;

namespace BattleMechs.Client
{
	public class EventResource : AbstractResource
	{
		
		public EventResource() : base("event") {
			
		}

		public global::Game.Core.Holder Rating(string eventId, List<Identity> identities, Action<EventRatingMessage> onOk, ErrorCallback onError)
		{
			IdentityList idList = new IdentityList(identities);
			return DoPost<EventRatingMessage>("rating/" + eventId, idList, onOk, onError);
		}
	}
}
