using System;
using System.Collections.Generic;
using BattleMechs.Client.Message;
using BattleMechs.Client.Message.Gacha.Reward;
using Game.Core;
using Game.Inbox;
using Tests.Offers;
using UI_2._0.Popups.Compensation;
using Xunit;

namespace Tests.Inbox
{
	/// <summary>
	/// The player's inbox (MenuContext.PlayerInboxService, running once the menu begins) after the
	/// start as example/ does it against the game server stand-in (MenuStart): it fetches its
	/// messages a page at a time; the compensation popup of a message marks it read as it closes
	/// (MenuContext.CompensationNotificationService), and the server keeps a favourite.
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

			// A compensation told of by inbox-2: closing its popup marks the message read.
			GenericCompensationPopup.Create(new CompensationPopupData
			{
				CompensatedItems = new List<ContentItemInfo>(),
				Rewards = new List<ContentItemInfo>(),
				Title = "compensation_title",
				Description = "compensation_description",
				InboxId = "inbox-2"
			});
			_start.WaitFor(() => MenuStart.Press("GenericCompensationPopup.Close"));
			var favourite = false;
			new MarkMessagesAsFavorite(new List<string> { "inbox-3" }, r => favourite = true, null, 1, null).Start();
			_start.WaitFor(() => favourite && _start.Host.Server.InboxRead.Count > 0);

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
