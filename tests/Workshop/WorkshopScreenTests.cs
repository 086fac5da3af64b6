using Game.Core;
using Tests.Offers;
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
		private readonly MenuStart _start = new MenuStart();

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

		[Fact]
		public void ShardsAreConvertedOnTheConversionScreen()
		{
			ServerTimeUtils.SetServerTime(System.DateTimeOffset.UtcNow.ToUnixTimeMilliseconds());
			Assert.EndsWith(": passed", _start.Host.RunStep("ButtonClick testPathKey=Hangar.Workshop"));
			_start.WaitFor(() => _start.Host.Screen().Contains("#order-state"));
			// Ten scout shards from a contract.
			_start.Host.Server.WorkshopContractMillis = 2000;
			Assert.EndsWith(": passed", _start.Host.RunStep("ButtonClick testPathKey=Workshop.Produce"));
			_start.WaitFor(() => _start.Host.Screen().Contains("#ready-state"));
			Assert.EndsWith(": passed", _start.Host.RunStep("ButtonClick testPathKey=Workshop.Collect"));
			_start.WaitFor(() => Shards == 10);
			long soft = _start.Host.Server.Player.softMoney;

			// The source and the target are chosen on the shard selection screen.
			Assert.EndsWith(": passed", _start.Host.RunStep("ButtonClick testPathKey=Workshop.Conversion"));
			_start.WaitFor(() => _start.Host.Screen().Contains("#source_slot"));
			Choose("Conversion.Source");
			Choose("Conversion.Target");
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
