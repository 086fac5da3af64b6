/*
 * Drives the sale popup. It keeps the chosen quantity, starting at 1, renders the item that
 * matches the quantity, and shows the soft-currency total for the first quantity items. Ok opens
 * the confirmation popup with that quantity only when the first item can be sold, and closes this
 * popup either way.
 */
using System;
using System.Collections.Generic;
using BattleMechs.Client.Message;
using Game.Core;
using Solvovel.App.MVCS.Mediation;
using Solvovel.App.Utils.DisposableManagement;
using Solvovel.App.Utils.Extensions;
using UnityEngine;
using Zenject;
using Debug = UnityEngine.Debug;

namespace MVCS.View.MechEquip
{
	public class SalePopupMediator : IMediator
	{
		[Inject(Id = "ItemsOnSale")] private List<ISellableItem> _items;
		[Inject] private SalePopupView _view;
		[Inject] private Controller.ShowSaleConfirmationPopupSignal _confirmationPopupSignal;

		private int _saleQuantity = 1;

		public void OnRegister()
		{
			_view.OnCloseClick.MapListener(CloseClickHandler).DisposeWith(_view);
			_view.OnOkClick.MapListener(OkClickHandler).DisposeWith(_view);

			_view.OnIncreaseQuantityClick.MapListener(IncreaseQuantityHandler).DisposeWith(_view);
			_view.OnDecreaseQuantityClick.MapListener(DecreaseQuantityHandler).DisposeWith(_view);

			_view.SetData(_items, 0);
			_view.SetQuantity(_saleQuantity, CalculatePrice());
		}

		public void OnRemove()
		{
		}

		private void OkClickHandler()
		{
			if (_items[0].CanBeSold)
			{
				// open confirmation popup
				_confirmationPopupSignal.Dispatch(_saleQuantity);
			}
			_view.Close();
		}

		private void CloseClickHandler()
		{
			_view.Close();
		}

		/// <summary>
		/// Sums the soft-currency sale cost of the first _saleQuantity items: costs of 100 and 150
		/// at quantity 2 give 250.
		/// </summary>
		private long CalculatePrice()
		{
			long price = 0;

			for (int i = 0; i < _saleQuantity; i++)
			{
				price += _items[i].SaleCost.Get(Price.CurrencyType.SOFT);
			}
			
			return price;
		}

		private void IncreaseQuantityHandler()
		{
			ChangeQuantity(1);
		}

		private void DecreaseQuantityHandler()
		{
			ChangeQuantity(-1);
		}

		private void ChangeQuantity(int delta)
		{
			int prevQuantity = _saleQuantity;
			// Clamped to the range 1 to the item count. With 3 items at quantity 3, another
			// increase keeps 3 and skips re-rendering, but the label and price are still
			// refreshed.
			_saleQuantity = Mathf.Clamp(_saleQuantity + delta, 1, _items.Count);
			if (prevQuantity != _saleQuantity)
			{
				_view.SetData(_items, _saleQuantity - 1);
			}
			_view.SetQuantity(_saleQuantity, CalculatePrice());
		}
	}
}
