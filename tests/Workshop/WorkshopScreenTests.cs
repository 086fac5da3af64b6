using System.Collections.Generic;
using BattleMechs.Client.Message;
using BattleMechs.Client.Message.Workshop;
using Game.Core;
using GameUI;
using MVCS.Model;
using MVCS.Services;
using Tests.Offers;
using UnityEngine;
using Xunit;

namespace Tests.Workshop
{
	/// <summary>
	/// The workshop screen (WorkshopScreenView and its mediator) on the shipped views, after the start
	/// as example/ does it against the game server stand-in (MenuStart), opened by the hangar's
	/// workshop button (Hangar.Workshop: WorkshopInternalTransition).
	/// </summary>
	[Collection("Network")]
	public class WorkshopScreenTests : System.IDisposable
	{
		private MenuStart _start = new MenuStart();

		private static long Shards
		{
			get { return MenuContext.Wallet.GetCurrencyCount(Price.CurrencyType.Generic("shard_mech_scout")); }
		}

		public void Dispose()
		{
			_start.Dispose();
		}

		[Fact]
		public void AContractStartedFromTheScreenEndsByItsTimerOrByAPaidSkip()
		{
			// The slots' timers read the client's clock, which the stand-in's login doesn't set: set
			// here to the server's.
			ServerTimeUtils.SetServerTime(System.DateTimeOffset.UtcNow.ToUnixTimeMilliseconds());
			Assert.EndsWith(": passed", _start.Host.RunStep("ButtonClick testPathKey=Hangar.Workshop"));
			_start.WaitFor(() => _start.Host.Screen().Contains("#order-state"));
			long soft = _start.Host.Server.Player.softMoney;
			long hard = _start.Host.Server.Player.hardMoney;

			// The slots offer their last contract again: started, the first runs its short timer out.
			_start.Host.Server.WorkshopContractMillis = 2000;
			Assert.EndsWith(": passed", _start.Host.RunStep("ButtonClick testPathKey=Workshop.Produce"));
			_start.WaitFor(() => _start.Host.Screen().Contains("#running-state"));
			Assert.Contains("#timer\n              #time \"", _start.Host.Screen());
			Assert.Equal(soft - 100, _start.Host.Server.Player.softMoney);
			_start.WaitFor(() => _start.Host.Screen().Contains("#ready-state"));
			Assert.Contains("#item0\n          #ready-state\n", _start.Host.Screen());
			// Collected, its shards are the player's and show in a bubble.
			Assert.EndsWith(": passed", _start.Host.RunStep("ButtonClick testPathKey=Workshop.Collect"));
			_start.WaitFor(() => Shards == 10);
			Assert.Equal(10, Shards);
			Assert.Contains("#value \"+ 10\"", _start.Host.Screen());

			// The second runs a minute, and is skipped for a hard from its popup.
			_start.Host.Server.WorkshopContractMillis = 60000;
			Assert.EndsWith(": passed", _start.Host.RunStep("ButtonClick testPathKey=Workshop.ProduceSecond"));
			_start.WaitFor(() => _start.Host.Screen().Contains("#speedup-button"));
			Assert.EndsWith(": passed", _start.Host.RunStep("ButtonClick testPathKey=Workshop.SpeedUpSecond"));
			// The popup asks the hard for the time left (the custom params' workshop skip table).
			const string price = "#speedup-button [button]\n          #price\n            #value \"1\"";
			_start.WaitFor(() => _start.Host.Screen().Contains(price));
			Assert.Contains(price, _start.Host.Screen());
			Assert.EndsWith(": passed", _start.Host.RunStep("ButtonClick testPathKey=WorkshopSpeedUpPopup.Skip"));
			_start.WaitFor(() => _start.Host.Server.Player.hardMoney < hard);
			_start.WaitFor(() => !_start.Host.Screen().Contains("WorkshopSpeedUpPopup"));
			Assert.Equal(hard - 1, _start.Host.Server.Player.hardMoney);
			// The skipped slot's shards are the player's; it offers its contract again.
			_start.WaitFor(() => Shards == 20);
			Assert.Equal(20, Shards);
			Assert.Contains("#item1\n          #order-state\n", _start.Host.Screen());
		}

		/// <summary>
		/// Ten scout shards from a contract, then the conversion screen with the scout shards as its
		/// source and the heavy ones as its target, each chosen on the shard selection screen.
		/// </summary>
		private void ChooseAConversionOfTenShards()
		{
			ServerTimeUtils.SetServerTime(System.DateTimeOffset.UtcNow.ToUnixTimeMilliseconds());
			Assert.EndsWith(": passed", _start.Host.RunStep("ButtonClick testPathKey=Hangar.Workshop"));
			_start.WaitFor(() => _start.Host.Screen().Contains("#order-state"));
			_start.Host.Server.WorkshopContractMillis = 2000;
			Assert.EndsWith(": passed", _start.Host.RunStep("ButtonClick testPathKey=Workshop.Produce"));
			_start.WaitFor(() => _start.Host.Screen().Contains("#ready-state"));
			Assert.EndsWith(": passed", _start.Host.RunStep("ButtonClick testPathKey=Workshop.Collect"));
			_start.WaitFor(() => Shards == 10);
			Assert.EndsWith(": passed", _start.Host.RunStep("ButtonClick testPathKey=Workshop.Conversion"));
			_start.WaitFor(() => _start.Host.Screen().Contains("#source_slot"));
			Choose("Conversion.Source");
			Choose("Conversion.Target");
		}

		[Fact]
		public void ShardsAreConvertedOnTheConversionScreen()
		{
			ChooseAConversionOfTenShards();
			long soft = _start.Host.Server.Player.softMoney;
			// Four tier 1 shards give a tier 2 one: eight of the ten give two heavy shards, for the least price.
			const string price = "#convert_button [button]\n        #price\n          #value \"10\"";
			_start.WaitFor(() => _start.Host.Screen().Contains(price));
			Assert.Contains(price, _start.Host.Screen());
			Assert.EndsWith(": passed", _start.Host.RunStep("ButtonClick testPathKey=Conversion.Convert"));
			_start.WaitFor(() => _start.Host.Screen().Contains("#collect_button [button]"));
			Assert.Equal(soft - 10, _start.Host.Server.Player.softMoney);
			Assert.EndsWith(": passed", _start.Host.RunStep("ButtonClick testPathKey=Conversion.Collect"));
			_start.WaitFor(() => HeavyShards == 2);
			Assert.Equal(2, HeavyShards);
			Assert.Equal(2, Shards);
		}

		[Fact]
		public void TheHelpButtonsShowTheWorkshopsAndTheConversionsRules()
		{
			Assert.EndsWith(": passed", _start.Host.RunStep("ButtonClick testPathKey=Hangar.Workshop"));
			_start.WaitFor(() => _start.Host.Screen().Contains("#order-state"));

			Assert.EndsWith(": passed", _start.Host.RunStep("ButtonClick testPathKey=Workshop.Help"));
			_start.WaitFor(() => _start.Host.Screen().Contains("Caption \"The workshop\""));
			Assert.Contains("Caption \"The workshop\"", _start.Host.Screen());
			Assert.EndsWith(": passed", _start.Host.RunStep("ButtonClick testPathKey=WorkshopHelpPopup.Close"));
			_start.WaitFor(() => !_start.Host.Screen().Contains("WorkshopHelpPopup"));
			Assert.DoesNotContain("WorkshopHelpPopup", _start.Host.Screen());

			Assert.EndsWith(": passed", _start.Host.RunStep("ButtonClick testPathKey=Workshop.Conversion"));
			_start.WaitFor(() => _start.Host.Screen().Contains("#source_slot"));

			Assert.EndsWith(": passed", _start.Host.RunStep("ButtonClick testPathKey=Conversion.Help"));
			_start.WaitFor(() => _start.Host.Screen().Contains("Caption \"Conversion\""));
			Assert.Contains("Caption \"Conversion\"", _start.Host.Screen());
		}

		[Fact]
		public void TheConversionBlockOpensTheConversionScreenOnceAfterALevelUpRebuiltTheWorkshop()
		{
			Assert.EndsWith(": passed", _start.Host.RunStep("ButtonClick testPathKey=Hangar.Workshop"));
			_start.WaitFor(() => _start.Host.Screen().Contains("#order-state"));
			// A workshop answer with a level-up rebuilds the screen, its conversion block with it.
			((WorkshopModel)MenuContext.ZenjectContainer.Resolve<WorkshopService>().Model).ApplyDiff(new WorkshopMessage
			{
				WorkshopLevel = 2,
				LevelUpMessage = new WorkshopLevelUpMessage(),
				ComponentStatus = new List<WorkshopComponentStatusMessage>(),
				Slots = new List<WorkshopSlotStatusMessage>(),
				ConversionSlots = new List<WorkshopSlotStatusMessage>()
			}, false);
			int shown = 0;
			Object.FindObjectOfType<ScreensManager>().OnScreenShown += screen =>
			{
				if (screen.ScreenType == ScreensManager.Screens.ShardsConversion)
					shown++;
			};

			Assert.EndsWith(": passed", _start.Host.RunStep("ButtonClick testPathKey=Workshop.Conversion"));
			_start.WaitFor(() => _start.Host.Screen().Contains("#source_slot"));
			_start.Host.Wait(1);
			Assert.Equal(1, shown);
		}

		[Fact]
		public void AShardsInfoButtonOnTheShardSelectionNamesTheShardInAPopup()
		{
			Assert.EndsWith(": passed", _start.Host.RunStep("ButtonClick testPathKey=Hangar.Workshop"));
			_start.WaitFor(() => _start.Host.Screen().Contains("#order-state"));
			Assert.EndsWith(": passed", _start.Host.RunStep("ButtonClick testPathKey=Workshop.Conversion"));
			_start.WaitFor(() => _start.Host.Screen().Contains("#source_slot"));
			Assert.EndsWith(": passed", _start.Host.RunStep("ButtonClick testPathKey=Conversion.Target"));
			_start.WaitFor(() => _start.Host.Screen().Contains("#conversionItems\n            #item0"));
			// The list shown, the loading splash is gone.
			Assert.DoesNotContain("LoadingPopup(Clone)", _start.Host.Screen());

			// Named as its row names it: by what it builds (the shard's id, as the garage names none).
			Assert.EndsWith(": passed", _start.Host.RunStep("ButtonClick testPathKey=ShardSelection.FirstInfo"));
			_start.WaitFor(() => _start.Host.Screen().Contains("UniversalPopup"));
			Assert.Contains("#name \"SHARD_MECH_SCOUT\"", _start.Host.Screen());
			Assert.Contains("Caption \"SHARD_MECH_SCOUT\"", _start.Host.Screen());
		}

		[Fact]
		public void ARunningContractStoppedGivesBackItsShareOfThePrice()
		{
			ServerTimeUtils.SetServerTime(System.DateTimeOffset.UtcNow.ToUnixTimeMilliseconds());
			Assert.EndsWith(": passed", _start.Host.RunStep("ButtonClick testPathKey=Hangar.Workshop"));
			_start.WaitFor(() => _start.Host.Screen().Contains("#order-state"));
			long soft = _start.Host.Server.Player.softMoney;
			Assert.EndsWith(": passed", _start.Host.RunStep("ButtonClick testPathKey=Workshop.ProduceSecond"));
			_start.WaitFor(() => _start.Host.Screen().Contains("#running-state"));

			// The popup tells what comes back: the contract's price times the cancel coefficient.
			Assert.EndsWith(": passed", _start.Host.RunStep("ButtonClick testPathKey=Workshop.CancelSecond"));
			_start.WaitFor(() => _start.Host.Screen().Contains("Value \"50\""));
			Assert.Contains("Value \"50\"", _start.Host.Screen());
			Assert.EndsWith(": passed", _start.Host.RunStep("ButtonClick testPathKey=TextAndCurrencyPopup.Ok"));
			_start.WaitFor(() => _start.Host.Screen().Contains("#item1\n          #order-state\n"));
			Assert.Contains("#item1\n          #order-state\n", _start.Host.Screen());
			Assert.Equal(soft - 50, _start.Host.Server.Player.softMoney);
		}

		[Fact]
		public void ASkipTheWalletCantCoverShowsTheWorkshopsErrorPopup()
		{
			ServerTimeUtils.SetServerTime(System.DateTimeOffset.UtcNow.ToUnixTimeMilliseconds());
			Assert.EndsWith(": passed", _start.Host.RunStep("ButtonClick testPathKey=Hangar.Workshop"));
			_start.WaitFor(() => _start.Host.Screen().Contains("#order-state"));
			// The hard is spent elsewhere: the contract's answer brings the wallet the server's balance.
			_start.Host.Server.Player.hardMoney = 0;
			Assert.EndsWith(": passed", _start.Host.RunStep("ButtonClick testPathKey=Workshop.ProduceSecond"));
			_start.WaitFor(() => _start.Host.Screen().Contains("#speedup-button"));
			Assert.EndsWith(": passed", _start.Host.RunStep("ButtonClick testPathKey=Workshop.SpeedUpSecond"));
			_start.WaitFor(() => _start.Host.Screen().Contains("WorkshopSpeedUpPopup"));

			Assert.EndsWith(": passed", _start.Host.RunStep("ButtonClick testPathKey=WorkshopSpeedUpPopup.Skip"));
			_start.WaitFor(() => _start.Host.Screen().Contains("WorkshopErrorPopup"));
			Assert.Contains("Info \"It could not be finished now.\"", _start.Host.Screen());
			// Its OK goes back to the hangar; the server was asked nothing, no shards came.
			Assert.EndsWith(": passed", _start.Host.RunStep("ButtonClick testPathKey=WorkshopErrorPopup.Ok"));
			_start.WaitFor(() => _start.Host.Screen().Contains("\n    Garage\n"));
			Assert.Contains("\n    Garage\n", _start.Host.Screen());
			Assert.Equal(0, Shards);
		}

		[Fact]
		public void AConversionOfShardsWorthSomethingRunsItsTimeOrIsSkippedForHard()
		{
			// Eight scout shards worth 8 soft each: 64 s, 2 hard at the start, 1 once a minute is left.
			_start.Dispose();
			_start = new MenuStart(host => host.Server.Garage.customParamsMessage.ShardsInfoMessage = new ShardsInfoMessage
			{
				List = new Collection<ShardInfo> { new ShardInfo { Id = "shard_mech_scout", SellPriceSoft = 8 } }
			});
			ChooseAConversionOfTenShards();
			// One hard: the conversion's answer brings the wallet the server's balance.
			_start.Host.Server.Player.hardMoney = 1;
			Assert.EndsWith(": passed", _start.Host.RunStep("ButtonClick testPathKey=Conversion.Convert"));
			_start.WaitFor(() => _start.Host.Screen().Contains("#speed_up_button [button]"));

			// The popup's price falls to 1 as the time runs; the player's one hard covers it.
			Assert.EndsWith(": passed", _start.Host.RunStep("ButtonClick testPathKey=Conversion.SpeedUp"));
			const string price = "#speedup-button [button]\n          #price\n            #value \"1\"";
			_start.WaitFor(() => _start.Host.Screen().Contains(price));
			Assert.Contains(price, _start.Host.Screen());
			Assert.EndsWith(": passed", _start.Host.RunStep("ButtonClick testPathKey=ConversionSpeedUpPopup.Skip"));
			_start.WaitFor(() => HeavyShards == 2);
			Assert.Equal(2, HeavyShards);
			Assert.Equal(0, _start.Host.Server.Player.hardMoney);
		}

		private static long HeavyShards
		{
			get { return MenuContext.Wallet.GetCurrencyCount(Price.CurrencyType.Generic("shard_mech_heavy")); }
		}

		private void Choose(string slotKey)
		{
			Assert.EndsWith(": passed", _start.Host.RunStep("ButtonClick testPathKey=" + slotKey));
			_start.WaitFor(() => _start.Host.Screen().Contains("#conversionItems\n"));
			Assert.EndsWith(": passed", _start.Host.RunStep("ButtonClick testPathKey=ShardSelection.First"));
			Assert.EndsWith(": passed", _start.Host.RunStep("ButtonClick testPathKey=ShardSelection.Choose"));
			_start.WaitFor(() => !_start.Host.Screen().Contains("#conversionItems"));
		}
	}
}
