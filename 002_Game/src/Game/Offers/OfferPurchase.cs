using System;
using System.Collections;
using BattleMechs.Client;
using BattleMechs.Client.Message;
using BattleMechs.Client.Message.Offer;
using Game.Core;
using Game.Mail;
using UnityEngine;

namespace Game.Offers
{
	/// <summary>
	/// One purchase of an offer. An offer priced in game currency is bought from the server
	/// (offer/purchase), which answers the player's new totals; one priced in real money is handed
	/// to the app store (MoneyController), and ends Canceled when the store takes no payment.
	/// Finished is raised once, and the OfferPurchaseFinished mail goes out with it.
	/// </summary>
	public class OfferPurchase : IOfferPurchase
	{
		private readonly Offer _offer;
		private readonly OfferAnalytics _analytics;
		private Holder _holder;
		private MoneyController.Product _product;

		public event Action<IPurchase, PurchaseResult, VerifyPurchaseResponse> Finished;

		public OfferPurchase(Offer offer, OfferAnalytics analytics)
		{
			_offer = offer;
			_analytics = analytics;
			State = PurchaseState.Created;
		}

		public IOffer Offer
		{
			get { return _offer; }
		}

		public PurchaseState State { get; private set; }

		public PurchaseResult Result { get; private set; }

		public void Launch()
		{
			if (State != PurchaseState.Created)
			{
				return;
			}
			State = PurchaseState.Running;
			if (_offer.Sold)
			{
				Finish(PurchaseResult.PurchasesLimitExceeded, null);
				return;
			}
			if (_offer.PurchaseModel == OfferPurchaseModel.ByInGameCurrency)
			{
				_holder = RestApiClient.OfferResource.PurchaseOffer(_offer.Id, _analytics, OnPurchased, OnServerError);
				return;
			}
			LaunchStorePurchase();
		}

		/// <summary>
		/// Drops a running purchase: no answer is taken any more and it ends Canceled.
		/// </summary>
		public void Cancel()
		{
			if (State == PurchaseState.Running)
			{
				Finish(PurchaseResult.Canceled, null);
			}
		}

		private void LaunchStorePurchase()
		{
			var real = _offer.RealPrice as Real;
			var money = MoneyController.instance;
			_product = real != null ? real.Product : null;
			if (_product == null || money == null)
			{
				Finish(PurchaseResult.ProductNotFound, null);
				return;
			}
			money.onProductBoughtSuccess += OnProductBought;
			money.PurchaseProduct(_product, _offer.Id, _analytics != null ? _analytics.source : null);
			if (State == PurchaseState.Running && !money.IsSupported())
			{
				// The store took no payment: nothing is bought. Its answer comes on a later frame,
				// as a store's does, once the buyer has subscribed to Finished.
				App.Instance.FindController<GameUI.CoroutineRunner>().Start(CancelUnpaid());
			}
		}

		private IEnumerator CancelUnpaid()
		{
			yield return null;
			Cancel();
		}

		private void OnProductBought(MoneyController.Product product, VerifyPurchaseResponse response)
		{
			if (product != null && product.Sku == _product.Sku)
			{
				OnPurchased(response);
			}
		}

		private void OnPurchased(VerifyPurchaseResponse response)
		{
			if (State != PurchaseState.Running)
			{
				return;
			}
			if (response != null && MenuContext.Wallet != null)
			{
				MenuContext.Wallet.Apply(response);
			}
			_offer.SetPurchaseCount(_offer.PurchaseCount + 1);
			Finish(PurchaseResult.Success, response);
		}

		private void OnServerError(int status, ResponseError code, ErrorMessage message)
		{
			Debug.LogWarningFormat("[OfferPurchase] offer {0} not bought: {1}", _offer.Id, code);
			Finish(ResultOf(code), null);
		}

		/// <summary>
		/// The purchase result that a server refusal stands for.
		/// </summary>
		public static PurchaseResult ResultOf(ResponseError code)
		{
			switch (code)
			{
				case ResponseError.NOT_ENOUGH_MONEY:
					return PurchaseResult.NotEnoughMoney;
				case ResponseError.NOT_FOUND:
					return PurchaseResult.ProductNotFound;
				case ResponseError.FORBIDDEN:
					return PurchaseResult.Forbidden;
				case ResponseError.SIGNATURE_MISMATCH:
					return PurchaseResult.ValidationFailure;
			}
			return PurchaseResult.ServerError;
		}

		private void Finish(PurchaseResult result, VerifyPurchaseResponse response)
		{
			State = PurchaseState.Finished;
			Result = result;
			Holder.SafeRelease(ref _holder);
			if (MoneyController.instance != null)
			{
				MoneyController.instance.onProductBoughtSuccess -= OnProductBought;
			}
			if (Finished != null)
			{
				Finished.Invoke(this, result, response);
			}
			MailMessenger.AddMessageToInbox(new OfferPurchaseFinished(this));
		}
	}
}
