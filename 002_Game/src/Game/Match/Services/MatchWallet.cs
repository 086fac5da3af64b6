using System.Collections.Generic;
using Game.Core;
using strange.extensions.signal.impl;

namespace Game.Match.Services
{
	/// <summary>
	/// The currencies the player spends in a match (MatchContext.MatchWallet): it begins with the
	/// player's gold and module charges as the server last sent them, and tells each change.
	/// </summary>
	public class MatchWallet : Service
	{
		private readonly Dictionary<Price.CurrencyType, long> _currencies = new Dictionary<Price.CurrencyType, long>();

		/// <summary>
		/// The currency changed and its new count.
		/// </summary>
		public Signal<Price.CurrencyType, long> OnCurrencyChanged { get; private set; }

		public MatchWallet()
		{
			OnCurrencyChanged = new Signal<Price.CurrencyType, long>();
		}

		public override void Begin()
		{
			_currencies.Clear();
			var player = global::Player.ServerPlayerData;
			if (player != null)
			{
				_currencies[Price.CurrencyType.HARD] = player.hardMoney;
				_currencies[Price.CurrencyType.MODULE_CHARGE] = player.ModuleCharges;
			}
		}

		public long GetCurrency(Price.CurrencyType currencyType)
		{
			long count;
			return _currencies.TryGetValue(currencyType, out count) ? count : 0;
		}

		public bool CanConsume(Price.CurrencyType currencyType, long amount)
		{
			return amount >= 0 && GetCurrency(currencyType) >= amount;
		}

		/// <summary>
		/// Spends the amount; false, with nothing spent, when there isn't enough.
		/// </summary>
		public bool TryConsume(Price.CurrencyType currencyType, long amount)
		{
			if (!CanConsume(currencyType, amount))
			{
				return false;
			}

			long count = GetCurrency(currencyType) - amount;
			_currencies[currencyType] = count;
			if (amount != 0)
			{
				OnCurrencyChanged.Dispatch(currencyType, count);
			}
			return true;
		}
	}
}
