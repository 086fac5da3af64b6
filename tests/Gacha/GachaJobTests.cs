using Game.Core;
using Tests.Offers;
using UnityEngine;
using Xunit;

namespace Tests.Gacha
{
	/// <summary>
	/// The lottery's fixed-list gacha (NewGachaView and its mediator) on the shipped views, after the
	/// start as example/ does it against the game server stand-in (MenuStart), opened from the hangar's
	/// lottery banner (EventGachaBanner).
	/// </summary>
	[Collection("Network")]
	public class GachaJobTests : System.IDisposable
	{
		private readonly MenuStart _start = new MenuStart();

		public void Dispose()
		{
			_start.Dispose();
		}

		/// <summary>
		/// Presses the hangar's lottery banner once it shows the gacha, and waits for the gacha screen.
		/// </summary>
		private void OpenTheGachaFromTheHangar()
		{
			_start.WaitFor(() => _start.Host.Screen().Contains("Label \"Red envelope\""));
			Assert.EndsWith(": passed", _start.Host.RunStep("ButtonClick testPathKey=Hangar.LotteryBanner"));
			_start.WaitFor(() => _start.Host.Screen().Contains("Value \"100 000\""));
		}

		[Fact]
		public void AfterTheLoginTheFestivalSettingsLoadAndItsGachaOpensFromTheHangar()
		{
			_start.WaitFor(() => MenuContext.FestivalManager.IsReady);
			Assert.True(MenuContext.FestivalManager.IsAvailable);
			OpenTheGachaFromTheHangar();

			// The container's price for one open and for ten, and the time it has left.
			var screen = _start.Host.Screen();
			Assert.Contains("Timer\n        Value \"30d 00h\"", screen);
			Assert.Contains("Open1 [button]\n        Label \"EVENTS/HALLOWEEN/OPEN_ALL\"\n        Value \"10 000\"", screen);
		}

		[Fact]
		public void ASpinSpendsItsCurrencyAndShowsTheRewardWhichTheHistoryListsAndOneWithoutTheCurrencyIsRefused()
		{
			OpenTheGachaFromTheHangar();
			long hard = MenuContext.Wallet.Get(Price.CurrencyType.HARD);

			// Ten opens cost 100000 soft: the wallet refuses them before any request (the server's
			// refusal would show the loading error popup).
			Assert.EndsWith(": passed", _start.Host.RunStep("ButtonClick testPathKey=Lottery.Open10"));
			_start.Host.Wait(0.5f);
			Assert.DoesNotContain("UniversalPopup", _start.Host.Screen());
			Assert.Equal(25000, MenuContext.Wallet.Get(Price.CurrencyType.SOFT));
			Assert.Equal(25000, _start.Host.Server.Player.softMoney);

			// One open costs 10000 soft and gives the first reward of the list: 50 hard.
			Assert.EndsWith(": passed", _start.Host.RunStep("ButtonClick testPathKey=Lottery.Open"));
			_start.WaitFor(() => _start.Host.Screen().Contains("GenericRewardPopup"));
			Assert.Contains("#value \"50\"", _start.Host.Screen());
			Assert.Equal(15000, MenuContext.Wallet.Get(Price.CurrencyType.SOFT));
			Assert.Equal(hard + 50, MenuContext.Wallet.Get(Price.CurrencyType.HARD));
			Assert.Equal(15000, _start.Host.Server.Player.softMoney);

			// The history lists the reward the server gave.
			Assert.EndsWith(": passed", _start.Host.RunStep("ButtonClick testPathKey=Lottery.History"));
			_start.Until(() => _start.Host.Screen().Contains("RewardsInfoPopup(Clone)Dialog"));
			Assert.Contains("Title \"Your rewards\"", _start.Host.Screen());
			Assert.Contains("#item0\n            #first\n              #value \"50\"", _start.Host.Screen());
		}

		[Fact]
		public void AnOpenTheServerRefusesShowsTheLoadingErrorAndTakesNothingFromTheWallet()
		{
			OpenTheGachaFromTheHangar();
			// Spent on another device since: the server refuses the open the wallet still covers.
			_start.Host.Server.Player.softMoney = 0;

			Assert.EndsWith(": passed", _start.Host.RunStep("ButtonClick testPathKey=Lottery.Open"));
			_start.Until(() => _start.Host.Screen().Contains("UniversalPopup"));
			_start.Host.Wait(5f);
			Assert.Equal(25000, MenuContext.Wallet.Get(Price.CurrencyType.SOFT));
			Assert.DoesNotContain("GenericRewardPopup", _start.Host.Screen());
		}

		[Fact]
		public void TheInfoButtonListsTheGachasRewards()
		{
			OpenTheGachaFromTheHangar();
			Assert.EndsWith(": passed", _start.Host.RunStep("ButtonClick testPathKey=Lottery.Info"));
			_start.Until(() => _start.Host.Screen().Contains("RewardsInfoPopup(Clone)Dialog"));
			var screen = _start.Host.Screen();

			// The container's three rewards, two a row.
			Assert.Contains("Title \"Red envelope rewards\"", screen);
			Assert.Contains("#value \"50\"\n              #icon\n            #second\n              #value \"2000\"", screen);
			Assert.Contains("#item1\n            #first\n              #value \"100\"", screen);

			Assert.EndsWith(": passed", _start.Host.RunStep("ButtonClick testPathKey=RewardsInfoPopup.Close"));
			_start.Until(() => !_start.Host.Screen().Contains("RewardsInfoPopup"));
		}

		[Fact]
		public void TheBackKeyClosesTheOpenPopupFirstThenGoesBackToTheHangar()
		{
			OpenTheGachaFromTheHangar();
			Assert.EndsWith(": passed", _start.Host.RunStep("ButtonClick testPathKey=Lottery.Info"));
			_start.Until(() => _start.Host.Screen().Contains("RewardsInfoPopup(Clone)Dialog"));

			_start.Host.Key(KeyCode.Escape);
			_start.Until(() => !_start.Host.Screen().Contains("RewardsInfoPopup"));
			Assert.Contains("\n    Lottery\n", _start.Host.Screen());

			_start.Host.Key(KeyCode.Escape);
			_start.Until(() => _start.Host.Screen().Contains("\n    Garage\n"));
			Assert.DoesNotContain("\n    Lottery\n", _start.Host.Screen());
		}
	}
}
