using System;
using System.Collections.Generic;
using BattleMechs.Client.Message;
using Game.Core;
using Game.Inbox;
using Tests.Offers;
using Xunit;

namespace Tests.Inbox
{
	/// <summary>
	/// The player's inbox (MenuContext.PlayerInboxService, running once the menu begins) after the
	/// start as example/ does it against the game server stand-in (MenuStart): it fetches its
	/// messages a page at a time, and the server keeps one marked read and one marked favourite.
	/// </summary>
	[Collection("Network")]
	public class InboxJobTests : IDisposable
	{
		private readonly MenuStart _start = new MenuStart();

		public void Dispose()
		{
			_start.Dispose();
		}

		private void FetchPage(PlayerInboxService inbox)
		{
			Assert.True(inbox.Fetch(new InboxFetchTask(inbox, 2)));
			_start.WaitFor(() => !inbox.IsFetching);
		}

		[Fact]
		public void TheInboxPagesItsMessagesMarksOneReadAndKeepsAFavourite()
		{
			var inbox = MenuContext.PlayerInboxService;
			// The inbox goes through the hangar's connection, which the menu opens.
			_start.WaitFor(() => ApplicationContext.HangarClient.Connected);
			Assert.True(inbox.IsLaunched);

			FetchPage(inbox);
			Assert.Equal(new[] { "inbox-1", "inbox-2" }, Ids(inbox));
			FetchPage(inbox);
			Assert.Equal(new[] { "inbox-1", "inbox-2", "inbox-3" }, Ids(inbox));

			var marked = 0;
			new MarkMessagesAsReaded(new List<string> { "inbox-2" }, r => marked++, null, 1, null).Start();
			new MarkMessagesAsFavorite(new List<string> { "inbox-3" }, r => marked++, null, 1, null).Start();
			_start.WaitFor(() => marked == 2);

			Assert.Equal(new[] { "inbox-2" }, _start.Host.Server.InboxRead);
			Assert.Equal(new[] { "inbox-3" }, _start.Host.Server.InboxFavorites);
		}

		private static List<string> Ids(InboxService inbox)
		{
			var ids = new List<string>();
			foreach (IInboxRecord record in inbox.Records)
				ids.Add(((InboxMessage)record.Notification).id);
			return ids;
		}
	}
}
