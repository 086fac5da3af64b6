using System.Collections.Generic;
using Game.Core;
using strange.extensions.signal.impl;
using UI.Battle.BattleCurrency;

namespace Game.Match.Services
{
	/// <summary>
	/// Resurrection in a match (MatchContext.ResurrectionService): once the match enables it, a
	/// destroyed mech comes back for its price in resurrection tokens, the match currency; without
	/// enough tokens the mech waits. The HUD follows the tokens and the resurrections.
	/// </summary>
	public class ResurrectionService : Service
	{
		private readonly Dictionary<string, long> _prices = new Dictionary<string, long>();
		private long _tokens;

		public ResurrectionServiceState State { get; private set; }

		/// <summary>
		/// Raised once, when the match enables resurrection.
		/// </summary>
		public Signal OnResurrectionServiceEnabled { get; private set; }

		/// <summary>
		/// The change of the token count (negative when spent).
		/// </summary>
		public Signal<long> OnResurrectionCurrencyCountChanged { get; private set; }

		/// <summary>
		/// The mech resurrected and the token change it cost.
		/// </summary>
		public Signal<MechDataWrapper, long> OnMechResurrected { get; private set; }

		public ResurrectionService()
		{
			OnResurrectionServiceEnabled = new Signal();
			OnResurrectionCurrencyCountChanged = new Signal<long>();
			OnMechResurrected = new Signal<MechDataWrapper, long>();
		}

		public bool IsEnabled
		{
			get { return (State & ResurrectionServiceState.Enabled) != 0; }
		}

		public bool IsEnabledForTokens()
		{
			return IsEnabled && (State & ResurrectionServiceState.CanResurrectForTokens) != 0;
		}

		public long GetResurrectionCurrency()
		{
			return _tokens;
		}

		/// <summary>
		/// Enables resurrection on the match's terms: its state, the tokens the player starts with
		/// and each mech's price by inventory id.
		/// </summary>
		public void Enable(ResurrectionServiceState state, long tokens, IDictionary<string, long> prices)
		{
			bool wasEnabled = IsEnabled;
			State = state;
			_prices.Clear();
			foreach (var price in prices)
			{
				_prices[price.Key] = price.Value;
			}
			SetTokens(tokens);
			if (!wasEnabled && IsEnabled)
			{
				OnResurrectionServiceEnabled.Dispatch();
			}
		}

		/// <summary>
		/// Tokens won in the match (a kill streak's bonus).
		/// </summary>
		public void AddTokens(long tokens)
		{
			SetTokens(_tokens + tokens);
		}

		/// <summary>
		/// A mech with no price set can't be resurrected for tokens.
		/// </summary>
		public bool HaveEnoughTokens(string mechId)
		{
			long price;
			return mechId != null && _prices.TryGetValue(mechId, out price) && _tokens >= price;
		}

		/// <summary>
		/// Low: the tokens pay for no mech's resurrection any more.
		/// </summary>
		public bool IsLowByTokens()
		{
			foreach (var price in _prices.Values)
			{
				if (_tokens >= price)
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Resurrects the mech for its price; false, with nothing spent, when resurrection for
		/// tokens is off or the tokens don't cover it (the mech waits).
		/// </summary>
		public bool TryResurrect(MechDataWrapper mech)
		{
			if (mech == null || !IsEnabledForTokens() || !HaveEnoughTokens(mech.InventoryId))
			{
				return false;
			}

			long diff = -_prices[mech.InventoryId];
			SetTokens(_tokens + diff);
			OnMechResurrected.Dispatch(mech, diff);
			return true;
		}

		private void SetTokens(long tokens)
		{
			long diff = tokens - _tokens;
			_tokens = tokens;
			if (diff != 0)
			{
				OnResurrectionCurrencyCountChanged.Dispatch(diff);
			}
		}
	}
}
