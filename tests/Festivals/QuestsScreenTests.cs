using BattleMechs.Client.Api.V1.Clans;
using Game.Core;
using Tests.Offers;
using Xunit;

namespace Tests.Festivals
{
	/// <summary>
	/// The quests screen (QuestsScreenView and its mediator) on the shipped views, after the start as
	/// example/ does it against the game server stand-in (MenuStart), opened by the hangar's quests
	/// button (Hangar.Quests: QuestInternalTransition on the daily tab); its clan tab without and in
	/// a clan.
	/// </summary>
	[Collection("Network")]
	public class QuestsScreenTests : System.IDisposable
	{
		private readonly MenuStart _start = new MenuStart();

		public void Dispose()
		{
			_start.Dispose();
		}

		[Fact]
		public void TheQuestsListWithTheirProgressAndOnlyTheFinishedOneIsClaimed()
		{
			Assert.EndsWith(": passed", _start.Host.RunStep("ButtonClick testPathKey=Hangar.Quests"));
			_start.WaitFor(() => _start.Host.Screen().Contains("item1"));

			var screen = _start.Host.Screen();
			// The daily tab's limit is the garage's (maxQuestAdditionalCount).
			Assert.Contains("#num-quests \"2\"\n            #points\n          #limit-quests\n            #value \"5\"", screen);
			Assert.Contains("Name \"win_battles\"\n          Description \"\"\n          Progress \"3/3\"\n          Claim [button]\n", screen);
			Assert.Contains("Progress \"4/10\"\n          Claim [button, not interactable]", screen);

			Assert.EndsWith(": passed", _start.Host.RunStep("ButtonClick testPathKey=Quests.FirstClaim"));
			_start.WaitFor(() => !_start.Host.Screen().Contains("win_battles"));

			screen = _start.Host.Screen();
			Assert.DoesNotContain("win_battles", screen);
			Assert.Contains("Progress \"4/10\"\n          Claim [button, not interactable]", screen);
			Assert.Equal(25000 + 500, Player.softMoney);
			Assert.Equal(25000 + 500, MenuContext.Wallet.Get(Price.CurrencyType.SOFT));
		}

		[Fact]
		public void WithoutAClanTheClanTabsButtonOpensTheClanScreen()
		{
			Assert.EndsWith(": passed", _start.Host.RunStep("ButtonClick testPathKey=Hangar.Quests"));
			Assert.EndsWith(": passed", _start.Host.RunStep("ButtonClick testPathKey=Quests.ClanTab"));
			_start.WaitFor(() => _start.Host.Screen().Contains("#find-clan-button"));
			Assert.Contains("#value \"50\"", _start.Host.Screen());

			Assert.EndsWith(": passed", _start.Host.RunStep("ButtonClick testPathKey=Quests.FindClan"));
			_start.WaitFor(() => _start.Host.Screen().Contains("\n    Clan\n"));
			Assert.Contains("\n    Clan\n", _start.Host.Screen());
		}

		[Fact]
		public void TheClanRewardsInfoButtonNamesTheRewardInAPopup()
		{
			Assert.EndsWith(": passed", _start.Host.RunStep("ButtonClick testPathKey=Hangar.Quests"));
			Assert.EndsWith(": passed", _start.Host.RunStep("ButtonClick testPathKey=Quests.ClanTab"));
			_start.WaitFor(() => _start.Host.Screen().Contains("#clan-rewards"));

			// The league update's 50 hard, named as the welcome bonus names hard.
			Assert.EndsWith(": passed", _start.Host.RunStep("ButtonClick testPathKey=Quests.ClanRewardInfo"));
			_start.WaitFor(() => _start.Host.Screen().Contains("UniversalPopup"));
			Assert.Contains("Caption \"GOLD\"", _start.Host.Screen());
			Assert.Contains("Info \"The hard currency: ", _start.Host.Screen());
		}

		[Fact]
		public void InAClanTheClanTabListsItsQuestsToTheLeaguesLimitAndTheDetailsPerLeague()
		{
			// A clan founded (the details button shows with the clan leagues, which the garage turns on).
			_start.Until(() => PhotonNetwork.connectionStateDetailed == PeerState.Joined && ClanController.ClanSettings != null);
			bool created = false;
			MenuContext.ZenjectContainer.Resolve<ClanService>().CreateClan(new CreateClanCommand { ClanName = "Iron" }, () => created = true, null);
			_start.Until(() => created);

			Assert.EndsWith(": passed", _start.Host.RunStep("ButtonClick testPathKey=Hangar.Quests"));
			Assert.EndsWith(": passed", _start.Host.RunStep("ButtonClick testPathKey=Quests.ClanTab"));
			_start.WaitFor(() => _start.Host.Screen().Contains("clan_wins"));
			var screen = _start.Host.Screen();
			Assert.Contains("#num-quests \"2\"\n                #points\n              #limit-quests\n                #value \"3\"", screen);
			Assert.Contains("Name \"clan_kills\"\n          Description \"\"\n          Progress \"7/20\"", screen);

			Assert.EndsWith(": passed", _start.Host.RunStep("ButtonClick testPathKey=Quests.FirstClaim"));
			_start.WaitFor(() => !_start.Host.Screen().Contains("clan_wins"));
			Assert.Contains("#num-quests \"1\"", _start.Host.Screen());
			Assert.Equal(25000 - 1000 + 400, Player.softMoney);

			Assert.EndsWith(": passed", _start.Host.RunStep("ButtonClick testPathKey=Quests.ClanDetails"));
			_start.WaitFor(() => _start.Host.Screen().Contains("UniversalPopup"));
			Assert.Contains("Info \"> BRONZE: 3\nSILVER: 5\n", _start.Host.Screen());
		}

		[Fact]
		public void TheTabsShowTheUnseenCountsOfTheBadgeAnswerAndReadingClearsThem()
		{
			MenuContext.BadgesUpdateService.Update();
			_start.WaitFor(() => MenuContext.BadgesUpdateService.questBadge == 3);
			var viewed = Quests.LastModificationViewed;
			Assert.EndsWith(": passed", _start.Host.RunStep("ButtonClick testPathKey=Hangar.Quests"));
			_start.WaitFor(() => _start.Host.Screen().Contains("destroy_mechs"));

			// The daily tab is read as it shows; the bonus tab counts its unseen quest, which keeps the
			// viewed mark the badge request sends where it was.
			Assert.Contains("#label \"QUESTS/TAB/BONUS\"\n          #modified-widget \"1\"", _start.Host.Screen());
			Assert.Equal(viewed, Quests.LastModificationViewed);

			Assert.EndsWith(": passed", _start.Host.RunStep("ButtonClick testPathKey=Quests.BonusTab"));
			_start.WaitFor(() => _start.Host.Screen().Contains("join_clan"));
			Assert.EndsWith(": passed", _start.Host.RunStep("ButtonClick testPathKey=Quests.DailyTab"));
			_start.WaitFor(() => _start.Host.Screen().Contains("destroy_mechs"));
			Assert.DoesNotContain("#modified-widget", _start.Host.Screen());

			// The next badge answer counts from the quests read.
			MenuContext.BadgesUpdateService.Update();
			_start.WaitFor(() => MenuContext.BadgesUpdateService.questBadge == 0);
			Assert.Equal(0, MenuContext.BadgesUpdateService.questBadge);
		}
	}
}
