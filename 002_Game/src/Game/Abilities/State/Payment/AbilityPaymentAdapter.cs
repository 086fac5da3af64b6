/*
 * Prices ability activation in match currency. The module-charge price is used unless hard
 * activation is enabled for the match and the wallet can't cover the charge price, in which case
 * the hard price applies. ApplyBalance sets both prices. Init reads the match flag and subscribes
 * to wallet changes, and PaymentStateChange reports whether the current price can be paid. The
 * wallet subscription is disposed with this component on destroy.
 */
namespace Game.Abilities.State.Payment {
	using System;
	using System.Collections.Generic;
	using BattleMechs.Client.Message.balance;
	using global::Core.Controllers;
	using Core.Balance;
	using Core.MatchContext;
	using JetBrains.Annotations;
	using Price;
	using Solvovel.App.Utils.DisposableManagement;
	using Solvovel.App.Utils.Extensions;
	using Scripts.Utils;
	using UnityEngine;

	public class AbilityPaymentAdapter : MonoBehaviour, IModuleBalanceDependant
		, IBalanceDependant<ModuleBalance> {
		public event Action<bool> PaymentStateChange;

		private bool _modulesActivateForHardEnabled;

		private KeyValuePair<CurrencyType, long> _chargePrice;
		private KeyValuePair<CurrencyType, long> _hardPrice;

		public void Init(NetworkAbilityCustomizable ability) {
			_modulesActivateForHardEnabled = Game.Match.Match.instance.ModulesActivateForHardEnabled;
			MatchWallet.OnCurrencyChanged.MapListener(OnWalletCurrencyChange).DisposeWith(this);
			// Reports the initial payability right away, so listeners subscribed before Init need
			// not wait for a wallet change.
			PaymentStateChange.SafeInvoke(CanPay());
		}

		public KeyValuePair<CurrencyType, long> GetPrice() {
			// Example: charge price 3, hard price 10, and a wallet holding 1 charge. The charge
			// price can't be consumed, so with the flag on the price becomes 10 HARD.
			if (_modulesActivateForHardEnabled &&
				!MatchWallet.CanConsume(_chargePrice.Key, _chargePrice.Value)) {
				return _hardPrice;
			}

			return _chargePrice;
		}

		public bool CanPay() {
			KeyValuePair<CurrencyType, long> price = GetPrice();
			bool haveMoney = HaveEnoughMoney(price);
			// A hard price is payable only while gold activation is allowed, even if the wallet
			// holds enough.
			if (haveMoney && price.Key == CurrencyType.HARD &&
				!ModuleGoldActivationService.ModuleGoldActivationAllowed) {
				return false;
			}
			return haveMoney;
		}

		public bool HaveEnoughMoney(KeyValuePair<CurrencyType, long> price) {
			return MatchWallet.CanConsume(price.Key, price.Value);
		}

		public void TryPay() {
			KeyValuePair<CurrencyType, long> price = GetPrice();
			MatchWallet.TryConsume(price.Key, price.Value);
		}

		private void OnWalletCurrencyChange(CurrencyType currencyType, long price) {
			// Only the two currencies a price can use affect payability.
			if (currencyType != CurrencyType.HARD && currencyType != CurrencyType.MODULE_CHARGE) {
				return;
			}
			PaymentStateChange.SafeInvoke(CanPay());
		}

		public void ApplyBalance([CanBeNull] ModuleBalance balance) {
			// A missing balance makes both prices zero.
			if (balance == null) {
				_chargePrice = new KeyValuePair<CurrencyType, long>(CurrencyType.MODULE_CHARGE, 0);
				_hardPrice = new KeyValuePair<CurrencyType, long>(CurrencyType.HARD, 0);
				return;
			}
			int chargePrice = balance.ActivationPriceModuleCharge ?? 0;
			int hardPrice = balance.ActivationPriceHard ?? 0;
			_chargePrice = new KeyValuePair<CurrencyType, long>(CurrencyType.MODULE_CHARGE, chargePrice);
			_hardPrice = new KeyValuePair<CurrencyType, long>(CurrencyType.HARD, hardPrice);
		}

		private void OnDestroy() {
			this.DisposeBy();
		}
	}
}
