using System;
using System.Collections.Generic;
using BattleMechs.Client.Message;
using BattleMechs.Client.Message.Player;
using Game.Core;
using MVCS.Services.Player;
using RSG;

/// <summary>
/// The player's balances, one per currency, as the server last reported them; spends only what it
/// holds and raises OnCurrencyChanged for every balance that changes.
/// </summary>
public class Wallet : Service, IWalletService
{
	/// <summary>
	/// Where the item being bought goes (mech and slot), shared by the screens of one purchase.
	/// </summary>
	public class SharedBuyItemState
	{
		public string MechId;
		public int SlotIndex = -1;

		public void Clear()
		{
			MechId = null;
			SlotIndex = -1;
		}
	}

	/// <summary>
	/// The currency and its new balance.
	/// </summary>
	public event Action<Price.CurrencyType, long> OnCurrencyChanged;

	private readonly Dictionary<Price.CurrencyType, long> _balances = new Dictionary<Price.CurrencyType, long>();
	private readonly SharedBuyItemState _sharedBuyState = new SharedBuyItemState();

	public SharedBuyItemState SharedBuyState
	{
		get { return _sharedBuyState; }
	}

	public long Get(Price.CurrencyType currency)
	{
		long balance;
		return _balances.TryGetValue(currency, out balance) ? balance : 0;
	}

	public long GetCurrencyCount(Price.CurrencyType currency)
	{
		return Get(currency);
	}

	public bool HasEnough(CurrencyCount price)
	{
		return Get(price.CurrencyType) >= price.Count;
	}

	/// <summary>
	/// Every currency of the price must be covered.
	/// </summary>
	public bool HaveEnoughMoney(Price price)
	{
		foreach (var amount in price.Money)
		{
			if (Get(amount.Key) < amount.Value)
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Resolves when the balance covers the price. A shortfall rejects: exchanging currency or
	/// opening the bank (the strategy) is the caller's screen's part.
	/// </summary>
	public IPromise CheckEnoughMoney(CurrencyCount price, string convertionReason, string convertionSource,
		FailStrategy strategy = FailStrategy.TryExchangeOrOpenBank)
	{
		var promise = new Promise();
		if (HasEnough(price))
		{
			promise.Resolve();
		}
		else
		{
			promise.Reject(new InvalidOperationException(string.Format("Not enough {0}: {1} of {2} ({3}, {4})",
				price.CurrencyType, Get(price.CurrencyType), price.Count, convertionReason, convertionSource)));
		}
		return promise;
	}

	/// <summary>
	/// Checks the balance, then withdraws the price.
	/// </summary>
	public IPromise TryBuy(CurrencyCount price, string convertionReason = "", string convertionSource = "")
	{
		return CheckEnoughMoney(price, convertionReason, convertionSource).Then(() => { Withdraw(price); });
	}

	/// <summary>
	/// Runs onBuy, which asks the server to buy, when the balances cover the price; a shortfall
	/// is a purchase the player didn't make: onCancel. onFail is for the server's refusal, which
	/// the caller's request reports.
	/// </summary>
	public void TryBuy(Price price, string convertionReason, string convertionSource, Action onBuy,
		Action<PlayerRequestFailInfo> onFail, Action onCancel = null)
	{
		if (HaveEnoughMoney(price))
		{
			onBuy();
		}
		else if (onCancel != null)
		{
			onCancel();
		}
	}

	public void Deposit(CurrencyCount currencyCount)
	{
		Set(currencyCount.CurrencyType, Get(currencyCount.CurrencyType) + currencyCount.Count);
	}

	/// <summary>
	/// False, leaving the balance as it is, when it holds less than asked.
	/// </summary>
	public bool Withdraw(CurrencyCount currencyCount)
	{
		if (!HasEnough(currencyCount))
		{
			return false;
		}
		Set(currencyCount.CurrencyType, Get(currencyCount.CurrencyType) - currencyCount.Count);
		return true;
	}

	public void UpdateShard(string shardId, long amount)
	{
		Set(Price.CurrencyType.Generic(shardId), amount);
	}

	public void Apply(PlayerWalletState state)
	{
		Set(Price.CurrencyType.SOFT, state.Soft);
		Set(Price.CurrencyType.HARD, state.Hard);
		Set(Price.CurrencyType.WP, state.ResearchPoints);
		Set(Price.CurrencyType.INFLUENCE, state.InfluencePoints);
	}

	/// <summary>
	/// The workshop's wallet state and its shard counts; without fireUpdateEvent the balances
	/// change silently.
	/// </summary>
	public void Apply(WorkshopMessage workshop, bool fireUpdateEvent)
	{
		var handler = OnCurrencyChanged;
		if (!fireUpdateEvent)
		{
			OnCurrencyChanged = null;
		}
		try
		{
			if (workshop.PlayerWalletState != null)
			{
				Apply(workshop.PlayerWalletState);
			}
			if (workshop.ComponentStatus != null)
			{
				foreach (var status in workshop.ComponentStatus)
				{
					UpdateShard(status.ShardId, status.AvailableAmount);
				}
			}
		}
		finally
		{
			OnCurrencyChanged = handler;
		}
	}

	/// <summary>
	/// The totals after a purchase.
	/// </summary>
	public void Apply(VerifyPurchaseResponse vpr)
	{
		Set(Price.CurrencyType.SOFT, vpr.softCount);
		Set(Price.CurrencyType.HARD, vpr.hardCount);
		Set(Price.CurrencyType.WP, vpr.rpCount);
		Set(Price.CurrencyType.INFLUENCE, vpr.influenceCount);
		Set(Price.CurrencyType.MODULE_CHARGE, vpr.ModuleCharge);
		SetAll(vpr.festivalMoney);
		SetAll(vpr.Shards);
	}

	public void Apply(LaboratoryMessage laboratory)
	{
		Set(Price.CurrencyType.SOFT, laboratory.soft);
		Set(Price.CurrencyType.HARD, laboratory.hard);
		Set(Price.CurrencyType.WP, laboratory.rp);
	}

	/// <summary>
	/// The totals after a reward.
	/// </summary>
	public void Apply(PlayerRewardMessage reward)
	{
		Set(Price.CurrencyType.SOFT, reward.softCount);
		Set(Price.CurrencyType.HARD, reward.hardCount);
		Set(Price.CurrencyType.WP, reward.rpCount);
		Set(Price.CurrencyType.INFLUENCE, reward.Influence);
		SetAll(reward.FestivalMoney);
		SetAll(reward.Shards);
	}

	private void SetAll(IEnumerable<IdWithLong> balances)
	{
		if (balances == null)
		{
			return;
		}
		foreach (var balance in balances)
		{
			Set(Price.CurrencyTypeByString(balance.id), balance.value);
		}
	}

	/// <summary>
	/// A currency never reported counts as zero, so setting it to zero is no change.
	/// </summary>
	private void Set(Price.CurrencyType currency, long balance)
	{
		if (Get(currency) == balance)
		{
			return;
		}
		_balances[currency] = balance;
		if (OnCurrencyChanged != null)
		{
			OnCurrencyChanged.Invoke(currency, balance);
		}
	}
}
