using System.Linq;
using Game.Core;
using UnityEngine;
using UnityEngine.UI;

namespace GameUI
{
	/// <summary>
	/// The block beside a shop item whose price asks for shards: how many of those shards the
	/// player holds against how many the price needs.
	/// </summary>
	public class ShardsGarageBlockPanel : MonoBehaviour
	{
		private static readonly Price.CurrencyType[] NamedCurrencies =
		{
			Price.CurrencyType.UNDEFINED, Price.CurrencyType.SOFT, Price.CurrencyType.HARD, Price.CurrencyType.WP,
			Price.CurrencyType.INFLUENCE, Price.CurrencyType.MODULE_CHARGE, Price.CurrencyType.JULY4_TOKEN
		};

		[SerializeField] private Text _countText;
		[SerializeField] private Image _progress;

		/// <summary>
		/// Shards are the price's currencies other than the named ones; the first is shown. The
		/// block hides when the price asks for none. typeId is the item the shards are for.
		/// </summary>
		public void Setup(Price cost, string typeId)
		{
			var shards = cost.Money.Keys.Where(x => !NamedCurrencies.Contains(x)).ToList();
			if (shards.Count == 0)
			{
				Disable();
				return;
			}

			var needed = cost.Get(shards[0]);
			var held = MenuContext.Wallet != null ? MenuContext.Wallet.Get(shards[0]) : 0;
			if (_countText != null)
			{
				_countText.text = held + "/" + needed;
			}
			if (_progress != null)
			{
				_progress.fillAmount = Mathf.Clamp01((float)held / needed);
			}
			gameObject.SetActive(true);
		}

		public void Disable()
		{
			gameObject.SetActive(false);
		}
	}
}
