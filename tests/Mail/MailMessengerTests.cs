/*
 * Subscribes recorders to MailMessenger and checks what reaches them. Subscribing starts a
 * delivery coroutine, so every test runs two frames after subscribing before it posts. Long-term
 * messages wait for the end of a frame and stay stored until marked read, and each test
 * unsubscribes at the end so its recorders hear nothing later. Every test uses its own fixed id,
 * because an id already taken is refused again even after being read.
 */
using System.Collections.Generic;
using System.Linq;
using Game.Mail;
using UnityEngine;
using Xunit;

namespace Tests.Mail
{
	/// <summary>
	/// MailMessenger hands an immediate message to the subscribers of its type at once; a long-term
	/// one is kept until marked read, its Id is never taken twice, and it is delivered at the end of
	/// a frame by the game's coroutine runner.
	/// </summary>
	public class MailMessengerTests
	{
		/// <summary>
		/// Keeps every message in arrival order, so a test can count deliveries and compare
		/// identity.
		/// </summary>
		private class Recorder<T> : IMailSubscriber<T> where T : MailMessage
		{
			public readonly List<T> Received = new List<T>();

			public void MailReceived(T message)
			{
				Received.Add(message);
			}
		}

		public MailMessengerTests()
		{
			Tests.Core.GameApp.Running();
		}

		/// <summary>
		/// Lets the delivery coroutine that Subscribe started run out, so each test begins with none.
		/// </summary>
		private static void Settle()
		{
			EngineLoop.RunFrames(2);
		}

		[Fact]
		public void ImmediateMessageReachesOnlySubscribersOfItsType()
		{
			var linked = new Recorder<FacebookLinkChangedMailMessage>();
			var synced = new Recorder<FriendsSyncedMailMessage>();
			MailMessenger.Subscribe(linked);
			MailMessenger.Subscribe(synced);
			Settle();

			var message = new FacebookLinkChangedMailMessage(true);
			MailMessenger.AddMessageToInbox(message);

			Assert.Same(message, Assert.Single(linked.Received));
			// The subscriber of the other type hears nothing.
			Assert.Empty(synced.Received);
			MailMessenger.Unsubscribe(linked);
			MailMessenger.Unsubscribe(synced);
		}

		[Fact]
		public void SubscriberOfBaseTypeGetsDerivedMessages()
		{
			var notices = new Recorder<NotificationReceived>();
			MailMessenger.Subscribe(notices);
			Settle();

			// The message is a ClanNotificationReceived, yet it reaches a NotificationReceived
			// subscriber. The null second argument is passed unchanged.
			var message = new ClanNotificationReceived(BattleMechs.Client.Api.V1.NotificationType.ClanDisbanded, null);
			MailMessenger.AddMessageToInbox(message);

			Assert.Same(message, Assert.Single(notices.Received));
			MailMessenger.Unsubscribe(notices);
		}

		[Fact]
		public void LongTermMessageIsDeliveredAtEndOfFrameAndKeptUntilRead()
		{
			var inbox = new Recorder<InboxMailMessage>();
			MailMessenger.Subscribe(inbox);
			Settle();

			var message = new InboxMailMessage(MailMessage.StorageType.LONGTERM_NOTIFICATION, "mail-test-kept");
			MailMessenger.AddMessageToInbox(message);
			// Long-term mail is not delivered inside AddMessageToInbox itself.
			Assert.Empty(inbox.Received);

			EngineLoop.RunFrame();
			Assert.Same(message, Assert.Single(inbox.Received));

			// Unread, it is handed again to whoever subscribes next.
			var late = new Recorder<InboxMailMessage>();
			MailMessenger.Subscribe(late);
			Settle();
			Assert.Same(message, late.Received.Single());
			Assert.Contains(message, MailMessenger.FindMessages<InboxMailMessage>());

			// Read mail leaves storage, so neither a new subscriber nor FindMessages sees it
			// afterwards.
			MailMessenger.MarkMessageAsRead(message);
			var afterRead = new Recorder<InboxMailMessage>();
			MailMessenger.Subscribe(afterRead);
			Settle();
			Assert.Empty(afterRead.Received);
			Assert.DoesNotContain(message, MailMessenger.FindMessages<InboxMailMessage>());
			MailMessenger.Unsubscribe(inbox);
			MailMessenger.Unsubscribe(late);
			MailMessenger.Unsubscribe(afterRead);
		}

		[Fact]
		public void LongTermIdIsRejectedAgainEvenAfterRead()
		{
			var inbox = new Recorder<InboxMailMessage>();
			MailMessenger.Subscribe(inbox);
			Settle();

			var first = new InboxMailMessage(MailMessage.StorageType.LONGTERM_NOTIFICATION, "mail-test-once");
			MailMessenger.AddMessageToInbox(first);
			// This copy has the same id as first, so it is refused and only first is delivered.
			MailMessenger.AddMessageToInbox(new InboxMailMessage(MailMessage.StorageType.LONGTERM_NOTIFICATION, "mail-test-once"));
			Settle();
			Assert.Same(first, Assert.Single(inbox.Received));

			MailMessenger.MarkMessageAsRead(first);
			// Reading first does not free its id, so this third copy is refused too.
			MailMessenger.AddMessageToInbox(new InboxMailMessage(MailMessage.StorageType.LONGTERM_NOTIFICATION, "mail-test-once"));
			Settle();
			Assert.Single(inbox.Received);
			MailMessenger.Unsubscribe(inbox);
		}

		[Fact]
		public void ProcessedTwoStepMailIsSkippedUntilUnmarked()
		{
			var rewards = new Recorder<InviterRewardMailMessage>();
			MailMessenger.Subscribe(rewards);
			Settle();
			var message = new InviterRewardMailMessage();
			MailMessenger.AddMessageToInbox(message);
			Settle();
			// A processed message stays stored, but the forced delivery below skips it.
			MailMessenger.MarkMessageIsProcessed(message, true);

			MailMessenger.ForceDeliverMessages();
			Settle();
			Assert.Single(rewards.Received);

			// Once unmarked, the next forced delivery hands it over again, giving rewards its
			// second copy.
			MailMessenger.MarkMessageIsProcessed(message, false);
			MailMessenger.ForceDeliverMessages();
			Settle();
			Assert.Equal(2, rewards.Received.Count);
			// Marked read at the end so it is not kept for other tests.
			MailMessenger.MarkMessageAsRead(message);
			MailMessenger.Unsubscribe(rewards);
		}
	}
}
