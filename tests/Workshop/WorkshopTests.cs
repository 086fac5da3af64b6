/*
 * Drives the workshop service from the Zenject container of a started menu against the host's
 * server, then checks the model, the client wallet and the server player's balances. Every test
 * loads the workshop info first, then runs contracts or conversions and waits on each returned
 * promise through Settle. The server's WorkshopContractMillis sets how long a contract runs: 0
 * makes it done at once, so a collect in the same test is accepted. xUnit builds a new instance
 * per test, so each test gets its own _start, which Dispose tears down.
 */
using System.Collections.Generic;
using BattleMechs.Client.Message;
using BattleMechs.Client.Message.Gacha.Reward;
using BattleMechs.Client.Message.Workshop;
using Game.Core;
using MVCS.Controller;
using MVCS.Model;
using MVCS.Services;
using RSG;
using Tests.Offers;
using Xunit;

namespace Tests.Workshop
{
	/// <summary>
	/// The workshop of the game started as example/ starts it, against the server stand-in's
	/// workshop: a contract paid and produced in a slot, its shards collected once it is done, a
	/// running slot skipped for hard, shards converted.
	/// </summary>
	[Collection("Network")]
	public class WorkshopTests : System.IDisposable
	{
		/// <summary>
		/// The shard every contract here asks for; the wallet counts it as a generic currency under
		/// this same id.
		/// </summary>
		private const string Shard = "shard_mech_scout";
		private readonly MenuStart _start = new MenuStart();

		public void Dispose()
		{
			_start.Dispose();
		}

		/// <summary>
		/// Resolved anew on each read, so it follows whatever container MenuContext holds at the
		/// time.
		/// </summary>
		private static WorkshopService Workshop
		{
			get { return MenuContext.ZenjectContainer.Resolve<WorkshopService>(); }
		}

		/// <summary>
		/// The client wallet's count, unlike the balances read straight from
		/// _start.Host.Server.Player.
		/// </summary>
		private static long Shards
		{
			get { return MenuContext.Wallet.GetCurrencyCount(Price.CurrencyType.Generic(Shard)); }
		}

		private void Settle(IPromise promise)
		{
			bool settled = false;
			// Then's callback runs only on resolution, so a rejected promise leaves settled false;
			// a refusal the service still resolves passes, as the collect of slot 0 below does.
			promise.Then(() => settled = true);
			_start.WaitFor(() => settled);
			Assert.True(settled);
		}

		/// <summary>
		/// Fills Workshop.Model; the tests read Model.Slots and Model.Components, so each calls
		/// this first.
		/// </summary>
		private void LoadWorkshop()
		{
			bool loaded = false;
			Workshop.LoadWorkshopInfo().Then(model => loaded = true);
			_start.WaitFor(() => loaded);
			Assert.True(loaded);
		}

		[Fact]
		public void ContractIsCollectedOnlyWhenDone()
		{
			LoadWorkshop();

			Settle(Workshop.RunContract(Shard, null, 0));

			// The slot holds the pack the server answers with for the scout contract, not the
			// shard id.
			Assert.Equal("pack_scout", Workshop.Model.Slots[0].ItemId);
			Settle(Workshop.CollectContract(new[] { 0 }));
			// Refused by the server: the slot still holds its contract (the slots' state reads the
			// client's clock, which these tests don't set).
			Assert.Equal("pack_scout", Workshop.Model.Slots[0].ItemId);
			Assert.Equal(0, Shards);

			// With no run time the next contract is done at once, so collecting slot 1 is
			// accepted.
			_start.Host.Server.WorkshopContractMillis = 0;
			Settle(Workshop.RunContract(Shard, null, 1));
			Settle(Workshop.CollectContract(new[] { 1 }));

			// Slot 0's contract was never collected, so all 10 shards come from slot 1; the
			// collected slot's ItemId goes back to null.
			Assert.Equal(10, Shards);
			Assert.Null(Workshop.Model.Slots[1].ItemId);
		}

		[Fact]
		public void SkipPaysTheRunningSlotsHardPriceAndShowsItsShards()
		{
			LoadWorkshop();
			Settle(Workshop.RunContract(Shard, null, 0));
			// Read after the contract started, so the difference is only the skip's cost.
			long hard = _start.Host.Server.Player.hardMoney;
			List<ContentItemInfo> shown = null;
			MenuContext.ZenjectContainer.Resolve<ShowWorkshopReward>().AddListener((rewards, bought) => shown = rewards);

			var done = new Promise();
			// The signal takes the slot index and a promise it resolves when done.
			MenuContext.ZenjectContainer.Resolve<SkipWorkshopSlot>().Dispatch(0, done);
			Settle(done);

			// A minute left costs one hard.
			Assert.Equal(hard - 1, _start.Host.Server.Player.hardMoney);
			Assert.Equal(10, Shards);
			Assert.Null(Workshop.Model.Slots[0].ItemId);
			Assert.Equal(Shard, Assert.Single(shown).Id);
		}

		[Fact]
		public void SkipWithoutTheHardIsRefusedAndTheSlotRunsOn()
		{
			LoadWorkshop();
			Settle(Workshop.RunContract(Shard, null, 0));
			// Zeroed on the server after the contract started, so only the skip meets an empty
			// balance.
			_start.Host.Server.Player.hardMoney = 0;

			Settle(Workshop.SkipContract(0));

			Assert.Equal("pack_scout", Workshop.Model.Slots[0].ItemId);
			Assert.Equal(0, Shards);
		}
		[Fact]
		public void ConversionTakesTheSourceShardsTheRateAsksAndGivesTheTargetsOnCollect()
		{
			LoadWorkshop();
			_start.Host.Server.WorkshopContractMillis = 0;
			Settle(Workshop.RunContract(Shard, null, 0));
			Settle(Workshop.CollectContract(new[] { 0 }));
			long soft = _start.Host.Server.Player.softMoney;

			// Four tier 1 shards give one of tier 2; the shards' worth is nothing, so the minimum price.
			Settle(Workshop.RunConversion(Shard, "shard_mech_heavy", 2));
			Settle(Workshop.CollectConversion(new[] { 0 }));

			// 10 collected minus 8 taken (2 heavy at four scout each) leaves 2; soft falls by the
			// minimum price, 10.
			Assert.Equal(2, Shards);
			Assert.Equal(2, MenuContext.Wallet.GetCurrencyCount(Price.CurrencyType.Generic("shard_mech_heavy")));
			Assert.Equal(soft - 10, _start.Host.Server.Player.softMoney);
		}
		[Fact]
		public void ProductionSignalStartsTheSelectedContractOnceThePlayerCanPay()
		{
			LoadWorkshop();
			long soft = _start.Host.Server.Player.softMoney;
			var component = Workshop.Model.Components[Shard];

			var done = new Promise();
			// Slot 1 with the component, not the shard id; the contract costs 100 soft.
			MenuContext.ZenjectContainer.Resolve<PruduceWorkshopSlot>().Dispatch(1, component, done);
			Settle(done);

			Assert.Equal(soft - 100, _start.Host.Server.Player.softMoney);
			Assert.Equal("pack_scout", Workshop.Model.Slots[1].ItemId);
		}

		[Fact]
		public void ALevelUpTakenWhenTheModelSaysItCameIsTheNewOne()
		{
			LoadWorkshop();
			// Cast to reach ApplyDiff and UseWorkshopLevelup on the concrete model.
			var model = (WorkshopModel)Workshop.Model;
			WorkshopLevelUpMessage given = null;
			MenuContext.ZenjectContainer.Resolve<WorkshopModel.LevelUp>().AddListener(levelUp => given = levelUp);
			MenuContext.ZenjectContainer.Resolve<WorkshopModel.Changed>().AddListener((change, hasNewLevelUp) =>
			{
				if (hasNewLevelUp)
					model.UseWorkshopLevelup();
			});

			// A workshop answer that brings a level-up.
			var newLevelUp = new WorkshopLevelUpMessage();
			// Empty lists, so the diff brings only the level and the level-up.
			model.ApplyDiff(new WorkshopMessage
			{
				WorkshopLevel = 2,
				LevelUpMessage = newLevelUp,
				ComponentStatus = new List<WorkshopComponentStatusMessage>(),
				Slots = new List<WorkshopSlotStatusMessage>(),
				ConversionSlots = new List<WorkshopSlotStatusMessage>()
			}, false);

			// The very instance from the message, not a copy.
			Assert.Same(newLevelUp, given);
		}
	}
}
