/*
 * Draws two sliders over one total: the current amount, and the current amount plus a contract's
 * amount.
 */
using Pixel.Chest.api;
using MVCS.View.Chest.Widgets;
using Solvovel.App.Components.Links;
using Solvovel.App.Utils.Extensions;
using UnityEngine;
using UnityEngine.UI;

namespace MVCS.View.Workshop.Widgets
{
	public class WorkshopProgressWidget : LinkNode
	{
		private Slider CurrentProgress { get { return GetComponent<Slider>("#current-progress"); } }
		private Slider ContractProgress { get { return GetComponent<Slider>("#pack-progress"); } }

		public void SetData(long currentAmount, long totalAmount, long contractAmount)
		{
			// Max is set before the values so they are clamped against the new total; current 30,
			// contract 20 and total 100 give 30 and 50.
			ContractProgress.maxValue = CurrentProgress.maxValue = totalAmount;
			CurrentProgress.value = currentAmount;
			ContractProgress.value = currentAmount + contractAmount;
		}
	}
}
