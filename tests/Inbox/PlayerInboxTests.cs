/*
 * Drives PlayerInboxService with fake fetch tasks and records the mail it posts. A fetch handed to
 * the service gets launched. CompleteFetch then applies the task's Diff to the records and posts
 * InboxUpdated, while End cancels a running fetch and posts FetchingCanceled. The service accepts
 * a fetch only after Begin.
 */
using System.Collections.Generic;
using BattleMechs.Client.Api.V1;
using Game.Inbox;
using Game.Mail;
using Xunit;

namespace Tests.Inbox
{
	/// <summary>
	/// The player's inbox runs once begun, takes a finished fetch's changes into its records and
	/// posts each step as mail after the base has kept it.
	/// </summary>
	public class PlayerInboxTests
	{
		private class Record : IInboxRecord
		{
			public object Notification { get; set; }
			public NotificationType Type { get; set; }
		}

		/// <summary>
		/// Records whether the service launched or cancelled it, and hands over a preset Diff.
		/// </summary>
		private class FetchTask : IFetchTask
		{
			public Diff Diff { get; set; }
			public bool Launched;
			public bool Canceled;

			public void Launch()
			{
				Launched = true;
			}

			public void Cancel()
			{
				Canceled = true;
			}
		}

		/// <summary>
		/// Stores the record count seen with each update, showing what the inbox held when the mail
		/// went out.
		/// </summary>
		private class Recorder : IMailSubscriber<InboxUpdated<PlayerInboxService>>, IMailSubscriber<FetchingCanceled<PlayerInboxService>>
		{
			public readonly List<int> RecordCounts = new List<int>();
			public int Canceled;

			public void MailReceived(InboxUpdated<PlayerInboxService> message)
			{
				RecordCounts.Add(message.Inbox.Records.Count);
			}

			public void MailReceived(FetchingCanceled<PlayerInboxService> message)
			{
				Canceled++;
			}
		}

		public PlayerInboxTests()
		{
			Tests.Core.GameApp.Running();
		}

		[Fact]
		public void FinishedFetchAddsAndRemovesRecordsAndPostsTheUpdate()
		{
			var recorder = new Recorder();
			MailMessenger.Subscribe<InboxUpdated<PlayerInboxService>>(recorder);
			var old = new Record();
			var inbox = new PlayerInboxService();
			inbox.Begin();
			// The first fetch adds old, so the second fetch has something to remove.
			inbox.Fetch(new FetchTask { Diff = new Diff { { old, RecordStatus.Added } } });
			inbox.CompleteFetch();
			var added = new Record();
			// Removing old and adding added in one Diff leaves one record, the same count as
			// before.
			var task = new FetchTask { Diff = new Diff { { old, RecordStatus.Removed }, { added, RecordStatus.Added } } };

			inbox.Fetch(task);
			inbox.CompleteFetch();

			// Unsubscribing before the asserts keeps the recorder from outliving the test even
			// when one of them fails.
			MailMessenger.Unsubscribe<InboxUpdated<PlayerInboxService>>(recorder);
			Assert.True(task.Launched);
			Assert.False(inbox.IsFetching);
			Assert.Equal(new[] { added }, inbox.Records);
			// There is one update per completed fetch: the first sees 1 record (old) and the
			// second sees 1 record (added).
			Assert.Equal(new[] { 1, 1 }, recorder.RecordCounts);
		}

		[Fact]
		public void InboxThatIsNotRunningRefusesToFetchAndEndingCancelsAFetch()
		{
			var recorder = new Recorder();
			MailMessenger.Subscribe<FetchingCanceled<PlayerInboxService>>(recorder);
			var inbox = new PlayerInboxService();
			// The inbox has not begun yet, so this fetch is refused and returns false.
			bool beforeBegin = inbox.Fetch(new FetchTask());
			inbox.Begin();
			var task = new FetchTask();
			inbox.Fetch(task);

			// Ending with a fetch in flight cancels that task and posts exactly one
			// FetchingCanceled.
			inbox.End();

			MailMessenger.Unsubscribe<FetchingCanceled<PlayerInboxService>>(recorder);
			Assert.False(beforeBegin);
			Assert.True(task.Canceled);
			Assert.False(inbox.IsLaunched);
			Assert.Equal(1, recorder.Canceled);
		}
	}
}
