using Game.Core;
using Tests.Offers;
using Xunit;

namespace Tests.Festivals
{
	/// <summary>
	/// The quests screen (QuestsScreenView and its mediator) on the shipped views, after the start as
	/// example/ does it against the game server stand-in (MenuStart), opened by the hangar's quests
	/// button (Hangar.Quests: QuestInternalTransition on the daily tab).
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
