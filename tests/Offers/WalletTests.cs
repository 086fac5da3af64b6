/*
 * Tests Wallet through IWalletService and directly. Apply sets balances from server messages,
 * Withdraw and TryBuy spend only what is held, and OnCurrencyChanged fires only for balances that
 * changed. Each test builds its own wallet, so no state carries over.
 */
using System;
using System.Collections.Generic;
using BattleMechs.Client.Message;
using BattleMechs.Client.Message.Player;
using MVCS.Services.Player;
using Xunit;

namespace Tests.Offers
{
	/// <summary>
	/// The wallet service as the workshop, gacha and module screens use it: balances per currency
	/// from the server, spending only what it holds, a change event per changed balance.
	/// </summary>
	public class WalletTests
	{
		private static readonly Price.CurrencyType Soft = Price.CurrencyType.SOFT;
		private static readonly Price.CurrencyType Hard = Price.CurrencyType.HARD;

		[Fact]
		public void WalletKeepsServerBalancesAndSpendsWhatItHolds()
		{
			IWalletService wallet = new Wallet();
			wallet.Apply(new PlayerWalletState { Soft = 5000, Hard = 40 });

			// Taking 25 from 40 hard leaves 15; soft is untouched.
			var spent = wallet.Withdraw(new CurrencyCount(Hard, 25));

			Assert.True(spent);
			Assert.Equal(15, wallet.Get(Hard));
			Assert.Equal(5000, wallet.Get(Soft));
		}

		[Fact]
		public void WithdrawingMoreThanHeldIsRefusedAndKeepsTheBalance()
		{
			IWalletService wallet = new Wallet();
			wallet.Apply(new PlayerWalletState { Hard = 10 });

			// 11 exceeds the 10 held, so the withdrawal fails and the balance stays.
			Assert.False(wallet.Withdraw(new CurrencyCount(Hard, 11)));
			Assert.Equal(10, wallet.Get(Hard));
		}

		[Fact]
		public void TryBuyRejectsAShortfallAndWithdrawsWhenEnough()
		{
			IWalletService wallet = new Wallet();
			wallet.Deposit(new CurrencyCount(Soft, 100));
			Exception refused = null;
			var bought = false;

			// 60 * 2 = 120 exceeds the 100 held, so this promise rejects; the next buy of 60 fits
			// and leaves 40. Both settle before the asserts, with no frames run.
			wallet.TryBuy(new CurrencyCount(Soft, 60) * 2, "gacha/open", "test").Catch(e => refused = e);
			wallet.TryBuy(new CurrencyCount(Soft, 60)).Then(() => bought = true);

			Assert.NotNull(refused);
			Assert.True(bought);
			Assert.Equal(40, wallet.Get(Soft));
		}

		[Fact]
		public void EachChangedBalanceIsAnnouncedOnce()
		{
			var wallet = new Wallet();
			wallet.Apply(new PlayerWalletState { Soft = 10, Hard = 1 });
			var changes = new List<KeyValuePair<Price.CurrencyType, long>>();
			wallet.OnCurrencyChanged += (currency, balance) => changes.Add(new KeyValuePair<Price.CurrencyType, long>(currency, balance));

			// Soft stays at 10 while hard goes from 1 to 6, so only hard is announced; the new
			// shard then adds its own change.
			wallet.Apply(new VerifyPurchaseResponse { softCount = 10, hardCount = 6 });
			wallet.UpdateShard("shard_gun", 3);

			Assert.Equal(new[]
			{
				new KeyValuePair<Price.CurrencyType, long>(Hard, 6),
				new KeyValuePair<Price.CurrencyType, long>(Price.CurrencyType.Generic("shard_gun"), 3)
			}, changes);
		}

		[Fact]
		public void WorkshopUpdateWithoutEventChangesBalancesSilently()
		{
			var wallet = new Wallet();
			var changes = 0;
			wallet.OnCurrencyChanged += (currency, balance) => changes++;
			var workshop = new WorkshopMessage
			{
				PlayerWalletState = new PlayerWalletState { Soft = 70 },
				ComponentStatus = new List<BattleMechs.Client.Message.Workshop.WorkshopComponentStatusMessage>
				{
					new BattleMechs.Client.Message.Workshop.WorkshopComponentStatusMessage { ShardId = "shard_gun", AvailableAmount = 4 }
				}
			};

			// Passing false applies soft and the shard amount from the component status without
			// raising OnCurrencyChanged.
			wallet.Apply(workshop, false);

			Assert.Equal(0, changes);
			Assert.Equal(70, wallet.Get(Soft));
			Assert.Equal(4, wallet.Get(Price.CurrencyType.Generic("shard_gun")));
		}
	}
}
