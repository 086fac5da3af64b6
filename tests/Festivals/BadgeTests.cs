/*
 * Checks BadgesUpdateService against a loopback server. Each Update posts to common/badge with the
 * quest viewed mark, and the answer's quest and clan counts drive the StickerNotifier labels. The
 * tests also cover timed update points, their removal, and which clan notifications trigger a
 * request. The constructor resets the static quest cache, sets the menu services the badge service
 * reads, puts the clan's viewed mark at 0 and begins the service. Dispose ends the service before
 * closing the server.
 */
using System.Reflection;
using BattleMechs.Client.Message;
using Game.Core;
using Tests.Network;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests.Festivals
{
	/// <summary>
	/// The badge service asks the server the unseen counts (common/badge) and the badge stickers show
	/// them; reading the quests moves the viewed mark the next answer is counted from.
	/// </summary>
	[Collection("Network")]
	public class BadgeTests : System.IDisposable
	{
		private readonly LoopbackServer _server = FestivalsServer.Start();
		private readonly BadgesUpdateService _badges = new BadgesUpdateService();

		public BadgeTests()
		{
			Quests.Reset();
			MenuContext.QuestsManager = new QuestsManager();
			MenuContext.ClanController = new ClanController();
			MenuContext.ClanController.LastModificationViewed = 0;
			MenuContext.BadgesUpdateService = _badges;
			_badges.Begin();
		}

		public void Dispose()
		{
			_badges.End();
			MenuContext.BadgesUpdateService = null;
			_server.Dispose();
		}

		/// <summary>
		/// The sticker is built inactive and its private label and background are wired by
		/// reflection. It is activated only afterwards, so its startup sees the wired fields.
		/// </summary>
		private static StickerNotifier Sticker(BadgeID badge)
		{
			var go = new GameObject("Sticker" + badge);
			go.SetActive(false);
			var sticker = go.AddComponent<StickerNotifier>();
			sticker.BadgeId = badge;
			Wire(sticker, "_countLabel", new GameObject("Count").AddComponent<Text>());
			Wire(sticker, "_background", new GameObject("Background").AddComponent<Image>());
			go.SetActive(true);
			return sticker;
		}

		private static void Wire(object target, string field, object value)
		{
			// Sets a private instance field by name; a name that does not exist makes GetField
			// return null, and the call throws.
			target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
		}

		private static Text Label(StickerNotifier sticker)
		{
			return (Text)typeof(StickerNotifier).GetField("_countLabel", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(sticker);
		}

		private static string Answer(int quests, int clan)
		{
			// lastQuestModificationTime is always 500, the same modification time as the quest
			// listed in the first test.
			return "<badgeResponseMessage><questBadge>" + quests + "</questBadge><lastQuestModificationTime>500</lastQuestModificationTime><clanBadge>" + clan + "</clanBadge></badgeResponseMessage>";
		}

		[Fact]
		public void BadgeAnswerShowsTheUnseenCountsAndReadingTheQuestsClearsThem()
		{
			var quests = Sticker(BadgeID.Quest);
			var clan = Sticker(BadgeID.Clan);
			EngineLoop.RunFrame();
			// Before any answer there is no count, so the quest label is hidden.
			Assert.False(Label(quests).enabled);

			_server.Text = Answer(3, 120);
			_badges.Update();
			FestivalsServer.Until(() => _badges.questBadge == 3);

			Assert.StartsWith("POST /api/common/badge", _server.Requests[0]);
			// The first request carries the viewed mark 0, since nothing has been read yet.
			Assert.Contains("<questLastModificationViewed>0</questLastModificationViewed>", _server.Requests[0]);
			Assert.True(Label(quests).enabled);
			Assert.Equal("3", Label(quests).text);
			// A count of 120 is shown as "99+".
			Assert.Equal("99+", Label(clan).text);

			// The quests screen lists the quests, and marks them viewed as it closes.
			_server.Text = "<questList><quests><id>q1</id><modificationMillis>500</modificationMillis><target>1</target></quests></questList>";
			var listed = false;
			Quests.list(list => listed = true, null);
			FestivalsServer.Until(() => listed);
			// Marking the quests viewed moves the mark to the listed quest's 500, which the next
			// request must carry.
			Quests.markAsViewed();

			_server.Text = Answer(0, 120);
			_badges.Update();
			FestivalsServer.Until(() => _badges.questBadge == 0);

			Assert.Contains("<questLastModificationViewed>500</questLastModificationViewed>", _server.Requests[_server.Requests.Count - 1]);
			// A quest count of 0 hides its label, while the clan count of 120 keeps the clan label
			// shown.
			Assert.False(Label(quests).enabled);
			Assert.True(Label(clan).enabled);
		}

		[Fact]
		public void UpdatePointsFireInTimeOrderAndStopAfterTheLast()
		{
			_server.Text = Answer(1, 0);
			var start = Time.time;
			// The points are added out of time order: "quest" at 1 second and "lab" at 3 seconds.
			// Each fires one request, and the answer is switched to 2 in between, so the second
			// answer is seen as well.
			_badges.AddUpdatePoint(3, "lab");
			_badges.AddUpdatePoint(1, "quest");

			FestivalsServer.Until(() => _server.Requests.Count == 1);
			var firstAt = Time.time;
			FestivalsServer.Until(() => _badges.questBadge == 1);
			_server.Text = Answer(2, 0);
			FestivalsServer.Until(() => _server.Requests.Count == 2);
			var secondAt = Time.time;
			FestivalsServer.Until(() => _badges.questBadge == 2);

			Assert.Equal(2, _badges.questBadge);
			// Each request reaches the server no sooner than its point (a loaded machine only delays it).
			Assert.True(firstAt - start >= 1f && secondAt - start >= 3f, firstAt - start + " / " + (secondAt - start));
			// Sixty more frames without a third request show that the points were used up.
			EngineLoop.RunFrames(60);
			Assert.Equal(2, _server.Requests.Count);
		}

		[Fact]
		public void RemovedPointsAskNothing()
		{
			_badges.AddUpdatePoint(1, "Laboratory");
			_badges.AddUpdatePoint(2, "Laboratory");
			// Removing by the shared tag drops both points, so nothing is asked.
			_badges.RemoveUpdatePoints("Laboratory");

			EngineLoop.RunFrames(100);

			Assert.Empty(_server.Requests);
		}

		[Fact]
		public void AnAcceptedClanApplicationAsksTheCountsAndAnInviteDoesNot()
		{
			_server.Text = Answer(0, 4);
			// An invite-state change sends no request within ten frames. An accepted application
			// does send one, and its answer sets ClanBadge to 4.
			Game.Mail.MailMessenger.AddMessageToInbox(new Game.Mail.ClanNotificationReceived(BattleMechs.Client.Api.V1.NotificationType.ClanInviteStateChanged, null));
			EngineLoop.RunFrames(10);
			Assert.Empty(_server.Requests);

			Game.Mail.MailMessenger.AddMessageToInbox(new Game.Mail.ClanNotificationReceived(ClanNotificationType.ApplicationAccepted, null));
			FestivalsServer.Until(() => _badges.ClanBadge == 4);

			Assert.StartsWith("POST /api/common/badge", _server.Requests[0]);
		}
	}
}
