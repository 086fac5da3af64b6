/*
 * Drives the sale confirmation popup. It shows the first item on sale, and on Sell it sends the
 * ids of the first chosen quantity of items to the sale controller, keeping a waiting flag while
 * the request is pending. Closing while waiting shows the loading splash instead of closing.
 */
using System.Collections.Generic;
using BattleMechs.Client;
using BattleMechs.Client.Message;
using BattleMechs.Client.Message.Chest;
using Game.Core;
using GameLogic;
using GameUI;
using Solvovel.App.MVCS.Mediation;
using Solvovel.App.Utils.DisposableManagement;
using Solvovel.App.Utils.Extensions;
using LandeDor;
using Zenject;

namespace MVCS.View.MechEquip
{
	public class SaleConfirmationPopupMediator : IMediator
	{
		[Inject(Id = "ItemsOnSale")] private List<ISellableItem> _items;
		[Inject(Id = "ItemsForSaleQuantity")] private int _saleQuantity;
		[Inject] private SaleConfirmationPopupView _view;
		[Inject] private Controller.ShowSalePopupSignal _salePopupSignal;

		private bool _waitForServerResponse;

		public void OnRegister()
		{
			_view.OnCloseClick.MapListener(CloseClickHandler).DisposeWith(_view);
			_view.OnSellClick.MapListener(SellClickHandler).DisposeWith(_view);

			_view.SetData(_items[0]);
		}

		public void OnRemove()
		{
		}

		private void SellClickHandler()
		{
			SetWaiting(true);

			UpgradeType type;

			// The upgrade type sent with the request follows the first item only; anything that is
			// neither equipment nor a module is sent as a body.
			if (_items[0] is EquipmentFullInfo)
				type = UpgradeType.WEAPON;
			else if (_items[0] is ModuleFullInfo)
				type = UpgradeType.MODULE;
			else
				type = UpgradeType.BODY;

			var list = new List<string>();

			// A quantity of 3 sends the ids of items 0, 1 and 2; the quantity comes from the sale
			// popup, clamped there to the list size.
			for (int i = 0; i < _saleQuantity; i++)
				list.Add(_items[i].Id);

			MenuContext.SaleController.SellItem(
				type, 
				list, 
				(WalletUpdateMessage response) =>
				{
					SetWaiting(false);
					MenuContext.CoreGameUI.HideLoadingSplash();
					_view.Close();
				}
				, (status, code, message) =>
				{
					SetWaiting(false);
					MenuContext.CoreGameUI.HideLoadingSplash();

					ErrorPopup.Create(SaleErrorLocHelper.GetErrorText(code, type), null);

					_view.Close();
				}
			);
		}

		private void CloseClickHandler()
		{
			if (_waitForServerResponse)
			{
				MenuContext.CoreGameUI.ShowLoadingSplash(true);
			}
			else
			{
			  _view.Close();
			  // Cancelling returns to the sale popup with the same item list.
			  _salePopupSignal.Dispatch(_items);
			}
		}

		private void SetWaiting(bool isWait)
		{
			_waitForServerResponse = isWait;
			_view.SetWaiting(_waitForServerResponse);
		}
	}
}
