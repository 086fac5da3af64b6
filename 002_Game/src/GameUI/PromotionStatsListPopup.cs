using Game.Localization;
using UnityEngine;
using UnityEngine.UI;

namespace GameUI
{
	/// <summary>
	/// Lists what a promotion to the next rank changes: the item's main stat now and at the next
	/// rank's top level (health for a mech, damage of a particle for an item).
	/// </summary>
	public class PromotionStatsListPopup : Window
	{
		private const string PrefabPath = "UI/Popups/PromotionStatsListPopup";
		private const string KeyHealth = "hangar/stat/health";
		private const string KeyDamage = "hangar/stat/damage";

		[SerializeField]
		private Text _stats;

		private IUpgradableItem _item;

		private string _source;

		public static PromotionStatsListPopup CreatePromotionPopup(IUpgradableItem item, string source)
		{
			var popup = UIUtils.InstantinateElement(PrefabPath).GetComponent<PromotionStatsListPopup>();
			popup._item = item;
			popup._source = source;
			return popup;
		}

		public override void OnShow()
		{
			base.OnShow();
			var mech = _item as MechFullInfo;
			if (mech != null)
			{
				var top = ShopMechsService.GetTopMech(mech.TypeId, mech.Rank + 1, mech.SkinId);
				SetStat(KeyHealth, mech.GetBalance().HealthPoints, top == null ? 0 : top.GetBalance().HealthPoints);
				return;
			}
			var equip = _item as EquipmentFullInfo;
			if (equip != null)
			{
				var top = EquipmentAdapter.GetTopEquipment(equip.TypeId, equip.Rank + 1);
				SetStat(KeyDamage, equip.GetBalance().DamagePerParticle ?? 0, top == null ? 0 : top.GetBalance().DamagePerParticle ?? 0);
			}
		}

		private void SetStat(string key, int now, int next)
		{
			_stats.text = string.Format("{0}: {1} > {2}", Localization.GetText(key), now, next);
		}
	}
}
