/*
 * Checks FestivalManager against the loopback server. Loading the settings keeps a GachaFestival
 * for each PERMA_GACHA entry and drops other types. A reload reuses the same festival and updates
 * its gold chests. A level threshold above the player hides festivals, and chests open through the
 * festival chest routes. The manager and the popup notification service are set in MenuContext
 * before Begin.
 */
using BattleMechs.Client.Message;
using Festivals;
using Game.Core;
using GameUI;
using Tests.Network;
using Xunit;

namespace Tests.Festivals
{
	/// <summary>
	/// The festival manager loads the festival settings (festival/settings) and keeps a gacha
	/// festival for each perma gacha; the festival's chests go through festival/chest/...
	/// </summary>
	[Collection("Network")]
	public class FestivalTests : System.IDisposable
	{
		private readonly LoopbackServer _server = FestivalsServer.Start();
		private readonly FestivalManager _festivals = new FestivalManager();

		public FestivalTests()
		{
			MenuContext.Wallet = new Wallet();
			MenuContext.FestivalManager = _festivals;
			MenuContext.FestivalPopupsNotificationService = new FestivalPopupsNotificationService();
			_festivals.Begin();
		}

		public void Dispose()
		{
			_festivals.End();
			MenuContext.FestivalManager = null;
			_server.Dispose();
		}

		/// <summary>
		/// Builds one festivals element; the times are server time in milliseconds.
		/// </summary>
		private static string Festival(string id, string type, long from, long to, string currency, int goldChests)
		{
			return "<festivals><id>" + id + "</id><type>" + type + "</type><fromTime>" + from + "</fromTime><toTime>" + to +
				"</toTime><currencyId>" + currency + "</currencyId><goldChestsAvailable>" + goldChests + "</goldChestsAvailable></festivals>";
		}

		private void LoadSettings(string festivals, int fromLevel = 0, System.Func<bool> applied = null)
		{
			_server.Text = "<festivalClientSettings><festivalFromLevel>" + fromLevel + "</festivalFromLevel>" + festivals + "</festivalClientSettings>";
			_festivals.FetchServerSettings();
			// By default the wait ends at IsReady. A reload passes its own condition, because
			// IsReady may already be true from the first load.
			FestivalsServer.Until(applied ?? (() => _festivals.IsReady));
		}

		[Fact]
		public void TheSettingsMakeAGachaFestivalOfEachPermaGachaAndItsStartPopupIsDueOnce()
		{
			var now = ServerTimeUtils.currentServerTime;
			// A new id each run: what was due is kept in PlayerPrefs.
			var id = "perma" + now;
			// The festival ends ten days from now in milliseconds and has 2 gold chests; the
			// HALLOWEEN entry has no gold chests.
			LoadSettings(Festival(id, "PERMA_GACHA", now - 1000, now + 10L * 24 * 3600 * 1000, "SOFT", 2) +
				Festival("old", "HALLOWEEN", now - 1000, now + 1000000, "SOFT", 0));

			Assert.StartsWith("GET /api/festival/settings", _server.Requests[0]);
			var gacha = _festivals.GetActiveFestival<GachaFestival>();
			Assert.Equal(id, gacha.Id);
			// With gold chests available the super game is open; the reload with 0 chests closes
			// it.
			Assert.True(gacha.IsSuperGameOpen());
			Assert.Null(_festivals.FindById("old"));

			LoadSettings(Festival(id, "PERMA_GACHA", now - 1000, now + 10L * 24 * 3600 * 1000, "SOFT", 0), 0, () => !gacha.IsSuperGameOpen());

			Assert.Same(gacha, _festivals.FindById(id));
			Assert.False(gacha.IsSuperGameOpen());
			var due = MenuContext.FestivalPopupsNotificationService.Pending;
			// The Start popup is pending only once, although the settings were loaded twice.
			Assert.Single(due, n => n.Mode == FestivalPopupMode.Start);
		}

		[Fact]
		public void BelowTheFestivalLevelTheFestivalIsNotAvailable()
		{
			var now = ServerTimeUtils.currentServerTime;
			// Player.level + 1 sets the festival threshold one level above the player.
			LoadSettings(Festival("perma2", "PERMA_GACHA", now - 1000, now + 100000, "SOFT", 0), Player.level + 1);

			Assert.False(_festivals.IsAvailable);
			Assert.Empty(MenuContext.FestivalPopupsNotificationService.Pending);
		}

		[Fact]
		public void AnOpenedChestGivesTheServersRewardAndAStaleFestivalLoadsTheSettingsAgain()
		{
			var now = ServerTimeUtils.currentServerTime;
			LoadSettings(Festival("perma3", "PERMA_GACHA", now - 1000, now + 100000, "SOFT", 0));
			var gacha = _festivals.GetActiveFestival<GachaFestival>();

			// The reward carries 1200 soft, which the empty wallet then holds, and 1 gold chest,
			// which opens the super game.
			_server.Text = "<playerRewardMessage><softCount>1200</softCount><hardCount>5</hardCount>" +
				"<chestSettingsMessage><goldChests>1</goldChests></chestSettingsMessage></playerRewardMessage>";
			PlayerRewardMessage reward = null;
			gacha.OpenChest(r => reward = r, null, "common");
			FestivalsServer.Until(() => reward != null);

			// Request 1 is the chest opening, since request 0 was the settings.
			Assert.StartsWith("POST /api/festival/chest/normal/open", _server.Requests[1]);
			Assert.Contains("common", _server.Requests[1]);
			Assert.Equal(1200, MenuContext.Wallet.Get(Price.CurrencyType.SOFT));
			Assert.True(gacha.IsSuperGameOpen());

			// A 409 with FESTIVAL_WRONG_STATUS reaches the error callback with that code. It also
			// makes the manager load the settings again, as request 3 after the refused gold chest
			// at request 2.
			_server.Status = 409;
			_server.Text = "<errorMessage><code>FESTIVAL_WRONG_STATUS</code></errorMessage>";
			ResponseError? refused = null;
			gacha.OpenGoldChest(r => Assert.Fail("a refused chest was opened"), (status, code, message) => refused = code);
			FestivalsServer.Until(() => refused != null && _server.Requests.Count == 4);

			Assert.Equal(ResponseError.FESTIVAL_WRONG_STATUS, refused);
			Assert.StartsWith("GET /api/festival/settings", _server.Requests[3]);
			// The wallet still holds 1200, so the refused chest gave nothing.
			Assert.Equal(1200, MenuContext.Wallet.Get(Price.CurrencyType.SOFT));
		}
	}
}
