/*
 * Promise-based client for the "buff" folder built on PromiseResource: each method posts a message
 * and returns a promise of the typed reply. Methods without arguments send an empty object as the
 * body. Activate alone adds BuffActivateConflictMessage as a second type argument, and Replace
 * sends the active and conflicting ids together in one BuffReplaceMessage.
 */
using BattleMechs.Client.Message;
using BattleMechs.Client.Message.Buff;
using PS.Common.Extensions;
using RestClient;
using RSG;
using System.Collections.Generic;

namespace BattleMechs.Client
{
	public class BuffShopResource : PromiseResource, IBuffShopResource
	{
		public BuffShopResource() : base("buff") {}

		public IPromise<BuffsInfoMessage> All()
		{
			return DoPost<BuffsInfoMessage>("shop", new object());
		}

		public IPromise<PlayerBuffInfoMessage> Status()
		{
			return DoPost<PlayerBuffInfoMessage>("get", new object());
		}

		public IPromise<PlayerBuffInfoMessage> Activate(string buffId)
		{
			return DoPost<PlayerBuffInfoMessage, BuffActivateConflictMessage>("activate", new BeanWithId { id = buffId });
		}

		public IPromise<PlayerBuffInfoMessage> Replace(string active, string conflict)
		{
			var message = new BuffReplaceMessage(active, conflict);
			return DoPost<PlayerBuffInfoMessage>("replace", message);
		}

		public IPromise<PlayerBuffInfoMessage> DisableAll()
		{
			return DoPost<PlayerBuffInfoMessage>("disable/all", new object());
		}

		public IPromise<PlayerBuffInfoMessage> MarkAsRead(IList<string> storedIds, IList<string> activeIds)
		{
			// Null or empty id lists become empty collections, so the ShownBuffs message always
			// carries both lists.
			Collection<string> shownStoredIds = new Collection<string>();
			if (!storedIds.IsNullOrEmpty()) shownStoredIds.AddRange(storedIds);
			Collection<string> shownActiveIds = new Collection<string>();
			if (!activeIds.IsNullOrEmpty()) shownActiveIds.AddRange(activeIds);
			return DoPost<PlayerBuffInfoMessage>("mark-as-read", new ShownBuffs { BuffIds = shownStoredIds, ActiveBuffIds = shownActiveIds });
		}
	}
}
