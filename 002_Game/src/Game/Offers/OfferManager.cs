using System.Collections.Generic;
using BattleMechs.Client;
using BattleMechs.Client.Message;
using BattleMechs.Client.Message.Offer;
using BattleMechs.Client.Message.Popup;
using Game.Core;
using Game.Mail;
using UnityEngine;

namespace Game.Offers
{
	/// <summary>
	/// The player's offers and offer popups from the server's list (offer/list), fetched when the
	/// player loads: which are shown now, which the player has read, and their purchases. Running
	/// once a list has come (OfferManagerStateChanged); each new list is told by
	/// OfferCollectionUpdated. Real-money prices take the store's products when they come.
	/// </summary>
	public class OfferManager : Service
	{
		private const int RetryCount = 3;
		private static readonly float[] Timeouts = { 10f, 20f };

		private readonly List<Offer> _offers = new List<Offer>();
		private readonly List<Popup> _popups = new List<Popup>();
		private OfferListRequest _request;
		private Holder _markHolder;
		private OfferPurchase _purchase;

		public OfferManagerState State { get; private set; }

		public List<Popup> Popups
		{
			get { return new List<Popup>(_popups); }
		}

		public override void Begin()
		{
			Player.playerLoadedEvent += Fetch;
			if (MoneyController.instance != null)
			{
				MoneyController.instance.onProductsUpdated += UpdatePrices;
			}
			if (Player.isLoaded)
			{
				Fetch();
			}
		}

		public override void End()
		{
			Player.playerLoadedEvent -= Fetch;
			if (MoneyController.instance != null)
			{
				MoneyController.instance.onProductsUpdated -= UpdatePrices;
			}
			StopRequest();
			Holder.SafeRelease(ref _markHolder);
			if (_purchase != null)
			{
				_purchase.Cancel();
				_purchase = null;
			}
			SetState(OfferManagerState.Stopped);
		}

		/// <summary>
		/// Asks the server for the list again; a failed fetch keeps the offers known.
		/// </summary>
		public void Fetch()
		{
			StopRequest();
			_request = new OfferListRequest(OnListLoaded, OnListFailed, RetryCount, Timeouts);
			_request.Start();
		}

		/// <summary>
		/// The offers to show now, in the server's order: started and not over at the server's
		/// time, for the player's level, not sold out, and with their prices known.
		/// </summary>
		public List<IOffer> FindOffersToShow()
		{
			var time = ServerTimeUtils.currentServerTime;
			var result = new List<IOffer>();
			foreach (var offer in _offers)
			{
				offer.UpdateState(time, Player.level);
				if ((offer.State == OfferState.Unread || offer.State == OfferState.Read) && !offer.Sold &&
					offer.IsReadyToShow())
				{
					result.Add(offer);
				}
			}
			return result;
		}

		/// <summary>
		/// The known offer with that id, or null.
		/// </summary>
		public IOffer FindOffer(string id)
		{
			return _offers.Find(o => o.Id == id);
		}

		/// <summary>
		/// The offers shown to the player are read from now (the first read time stays) and the
		/// server is told, with how each was shown.
		/// </summary>
		public void MarkOffersAsRead(Dictionary<string, OfferAnalytics> offers)
		{
			var time = ServerTimeUtils.currentServerTime;
			foreach (var id in offers.Keys)
			{
				var offer = _offers.Find(o => o.Id == id);
				if (offer != null)
				{
					offer.SetReadTime(time);
					offer.UpdateState(time, Player.level);
				}
			}
			SendMarkAsRead(offers, null);
		}

		/// <summary>
		/// The popups the player has seen are read; the server is told.
		/// </summary>
		public void MarkPopupAsRead(HashSet<string> popupIds)
		{
			foreach (var popup in _popups)
			{
				if (popupIds.Contains(popup.Id))
				{
					popup.Read = true;
				}
			}
			SendMarkAsRead(null, popupIds);
		}

		/// <summary>
		/// Starts buying the offer; null when the offer is unknown, sold out, or another purchase
		/// is still running.
		/// </summary>
		public IPurchase PurchaseOffer(IOffer offer, OfferAnalytics analytics)
		{
			var known = offer != null ? _offers.Find(o => o.Id == offer.Id) : null;
			if (known == null || known.Sold || (_purchase != null && _purchase.State != PurchaseState.Finished))
			{
				return null;
			}
			_purchase = new OfferPurchase(known, analytics);
			_purchase.Launch();
			return _purchase;
		}

		private void SendMarkAsRead(Dictionary<string, OfferAnalytics> offers, HashSet<string> popupIds)
		{
			Holder.SafeRelease(ref _markHolder);
			_markHolder = RestApiClient.OfferResource.MarkAsRead(offers, popupIds, message => { },
				(status, code, error) => Debug.LogWarning("[OfferManager] not marked as read: " + code));
		}

		private void OnListLoaded(OfferListRequest request)
		{
			_request = null;
			Apply(request.Response);
			SetState(OfferManagerState.Running);
			MailMessenger.AddMessageToInbox(new OfferCollectionUpdated());
		}

		private void OnListFailed(OfferListRequest request)
		{
			_request = null;
			Debug.LogWarning("[OfferManager] the offer list is not fetched");
		}

		/// <summary>
		/// Takes the server's list: offers of a type the game doesn't know are skipped; a popup
		/// keeps the offers it names that are known.
		/// </summary>
		private void Apply(OfferListMessage message)
		{
			_offers.Clear();
			_popups.Clear();
			if (message == null)
			{
				return;
			}
			if (message.offers != null)
			{
				foreach (var offerMessage in message.offers)
				{
					var offer = OfferFactory.CreateOffer(offerMessage);
					if (offer != null)
					{
						_offers.Add(offer);
					}
				}
			}
			UpdatePrices();
			var time = ServerTimeUtils.currentServerTime;
			foreach (var offer in _offers)
			{
				offer.UpdateState(time, Player.level);
			}
			if (message.popups != null)
			{
				foreach (var popupMessage in message.popups)
				{
					_popups.Add(new Popup(popupMessage, OffersOf(popupMessage)));
				}
			}
		}

#pragma warning disable 612, 618
		private List<IOffer> OffersOf(PopupMessage popup)
		{
			var ids = popup.sourceIds != null && popup.sourceIds.Count > 0 ? popup.sourceIds : popup.offerIds;
			var offers = new List<IOffer>();
			if (ids != null)
			{
				foreach (var id in ids)
				{
					var offer = _offers.Find(o => o.Id == id);
					if (offer != null)
					{
						offers.Add(offer);
					}
				}
			}
			return offers;
		}
#pragma warning restore 612, 618

		/// <summary>
		/// Real-money offers take their store products (actual and previous price) by SKU.
		/// </summary>
		private void UpdatePrices()
		{
			foreach (var offer in _offers)
			{
				var price = offer.Data.Price;
				if (offer.PurchaseModel != OfferPurchaseModel.Undefined || price == null || price.realPrice == null)
				{
					continue;
				}
				var real = MoneyController.ProductBySku(price.realPrice.realSKU);
				var fake = string.IsNullOrEmpty(price.realPrice.fakeSKU) ? null : MoneyController.ProductBySku(price.realPrice.fakeSKU);
				offer.UpdatePrices(real, fake);
			}
		}

		private void StopRequest()
		{
			if (_request != null)
			{
				_request.Stop();
				_request = null;
			}
		}

		private void SetState(OfferManagerState state)
		{
			if (State != state)
			{
				State = state;
				MailMessenger.AddMessageToInbox(new OfferManagerStateChanged());
			}
		}
	}
}
