/*
 * Shows or hides the hangar offer banner according to HangarButtonService and fills it with the
 * offers that OfferManager says to show. Level-ups, offer manager state changes and collection
 * updates refresh the list, and clicking an offer opens the Offers screen with that offer
 * preselected. OnRemove undoes the ButtonChanged and mail subscriptions that OnRegister adds.
 */
using System.Collections.Generic;
using Game.Core;
using Game.Offers;
using MVCS.Services.Player;
using Solvovel.App.MVCS.Mediation;
using Solvovel.App.Utils.DisposableManagement;
using Solvovel.App.Utils.Extensions;
using Game.Mail;
using Zenject;

namespace GameUI.Hangar.LotteryBanners
{
	public class OfferBannerMediator : IMediator, IMailSubscriber<OfferManagerStateChanged>, IMailSubscriber<OfferCollectionUpdated>
	{
		[Inject] private OfferBannerView _view				= null;
		[Inject] private PlayerService.LevelUp _onPlayerLevelUp= null;
		[Inject] private HangarButtonService _hangarService	= null;

		public void OnRegister()
		{
			// Both listeners are disposed together with the view, so OnRemove does not remove
			// them.
			_view.OnContainerSelect.MapListener(ShowOfferScreen).DisposeWith(_view);
			_onPlayerLevelUp.MapListener(UpdateView).DisposeWith(_view);

			_hangarService.ButtonChanged += ButtonsChangedHandler;

			MailMessenger.Subscribe<OfferManagerStateChanged>(this);
			MailMessenger.Subscribe<OfferCollectionUpdated>(this);

			// Applies the current state right away instead of waiting for the next ButtonChanged.
			ButtonsChangedHandler();
		}

		private void ButtonsChangedHandler()
		{
			// The banner object is deactivated when disabled; offers are reloaded only when it is
			// enabled.
			_view.TrySetActive(_hangarService.IsOfferBannerEnabled);
			if (_hangarService.IsOfferBannerEnabled)
			{
				UpdateView();
			}
		}

		private void UpdateView()
		{
			if (MenuContext.OfferManager == null) { return; }

			var offers		= MenuContext.OfferManager.FindOffersToShow();
			// Visibility is separate from activation: an enabled banner with no offers to show
			// stays hidden.
			_view.SetVisible(offers.Count > 0);
			offers.May(_view.SetOffers);
		}

		private void ShowOfferScreen(IOffer selectedOffer)
		{
			// An offer whose TTL at the current server time is zero or less opens nothing.
			bool isVisible = selectedOffer.GetTtl(ServerTimeUtils.currentServerTime) > 0;

			if (isVisible)
			{
				UIScreen.Show(ScreensManager.Screens.Offers, new Dictionary<string, string> { { "SelectedOfferID", selectedOffer.Id } });
			}
		}

		public void MailReceived(OfferManagerStateChanged message)
		{
			UpdateView();
		}

		public void MailReceived(OfferCollectionUpdated message)
		{
			// Collection updates refresh the list only while the banner is hidden;
			// OfferManagerStateChanged always refreshes.
			if (!_view.IsVisible)
			{
				UpdateView();
			}
		}

		public void OnRemove()
		{
			_hangarService.ButtonChanged -= ButtonsChangedHandler;
			
			MailMessenger.Unsubscribe<OfferManagerStateChanged>(this);
			MailMessenger.Unsubscribe<OfferCollectionUpdated>(this);
		}
	}
}
