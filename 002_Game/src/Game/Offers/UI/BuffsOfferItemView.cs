/*
 * Shows a buff offer item. When shown with a changed, non-null model it passes the buff id and
 * count to the buff element. Its info click finds that buff in the shop service and dispatches it
 * on the buff info signal.
 */
using BattleMechs.Client.Message.Buff;
using Game.Core;
using UnityEngine;

namespace Game.Offers.UI
{
	public class BuffsOfferItemView : View<BuffsOfferItem>, IOfferItemView
	{
		[SerializeField] private BuffInfoElement _buffElement;
		
		/// <summary>
		/// This is a direct cast, so a non-null model of another item type throws
		/// InvalidCastException.
		/// </summary>
		void IOfferItemView.SetModel(IOfferItem model)
		{
			SetModel((BuffsOfferItem)model);
		}

		protected override void OnShow()
		{
			base.OnShow();
			if (!ModelChanged)
			{
				return;
			}

			if (_model == null)
			{
				return;
			}

			_buffElement.SetData(_model.BuffId, _model.BuffCount);
		}

		public void OnInfoCLick()
		{
			BuffInfo buffInfo = MenuContext.BuffShopService.Find(x => string.Equals(x.Id, _model.BuffId));
			MenuContext.ShowBuffInfoSignal.Dispatch(buffInfo);
		}

		void IOfferItemView.Destroy()
		{
			Destroy();
		}
	}
}
