using Game.Core;
using Tests.Offers;
using Xunit;

namespace Tests.Festivals
{
	/// <summary>
	/// The quests screen (QuestsScreenView and its mediator) on the shipped views, after the start as
	/// example/ does it against the game server stand-in (MenuStart), opened as the hangar's daily
	/// quests button does (QuestInternalTransition).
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
			new QuestInternalTransition("DAILY").OnClick();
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
	}
}
