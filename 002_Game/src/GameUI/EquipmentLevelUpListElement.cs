/*
 * Builds one level-up list entry for a piece of equipment and fills its labels, stat panels and
 * preview from an EquipmentFullInfo. Create instantiates the prefab, stores the equipment through
 * Init, parents the element and sets up the workshop store buttons for that equipment type.
 * Construct then reads the stored Data.Equipment and fills the stat panels in one of two layouts.
 * Shield-type equipment reuses the damage and reload panels for armour and regeneration and hides
 * range. Any other equipment shows damage, reload time, range and an optional status effect.
 */
using BattleMechs.Client.Game;
using UnityEngine;
using UnityEngine.UI;

namespace GameUI
{
	public class EquipmentLevelUpListElement : AbstractLevelUpListElement
	{
		[SerializeField]
		private Text _titleLabel;

		[SerializeField]
		private Text _descriptionLabel;

		[SerializeField]
		private Text _levelLabel;

		[SerializeField]
		private Text _damageLabel;

		[SerializeField]
		private EquipmentRenderer _equipRenderer;

		[SerializeField]
		private BaseInfoPanelElement _damageInfo;

		[SerializeField]
		private BaseInfoPanelElement _reloadInfo;

		[SerializeField]
		private BaseInfoPanelElement _rangeInfo;

		[SerializeField]
		private BaseInfoPanelElement _statusEffectInfo;

		[SerializeField]
		private SpriteCollection _statusEffectSpriteCollection;

		[SerializeField]
		private WorkshopStoreButtons _workshopStoreButtons;

		private const string PrefabPath = "UI/ListElements/LevelUp/EquipmentLevelUpListElement";

		[SerializeField]
		private string _statusEffectLocalizationFormat = "status_effect/{0}_ui";

		/// <summary>
		/// An empty or null overridePrefabPath falls back to the default prefab path, which is the
		/// same text as PrefabPath.
		/// </summary>
		public static EquipmentLevelUpListElement Create(EquipmentFullInfo equip, RectTransform parent, string overridePrefabPath = null)
		{
			string path = (!string.IsNullOrEmpty(overridePrefabPath)) ? overridePrefabPath : "UI/ListElements/LevelUp/EquipmentLevelUpListElement";
			EquipmentLevelUpListElement component = UIUtils.InstantinateElement(path).GetComponent<EquipmentLevelUpListElement>();
			// Init gets the data before parenting and button setup, so Data is already set when
			// Construct runs.
			component.Init(new LevelUpElementData(equip));
			component.SetParent(parent);
			// The "EQUIP" argument marks the type id as equipment for the store buttons; the mech
			// element passes "MECH" instead.
			component._workshopStoreButtons.Init(equip.TypeId, "EQUIP");
			return component;
		}

		public override void Construct()
		{
			_titleLabel.text = Data.Equipment.Name;
			_descriptionLabel.text = Data.Equipment.Description;
			_levelLabel.text = Data.Equipment.DisplayLevel.ToString();
			// EnergyShield and Shield both take the defensive layout; every other display type
			// takes the weapon layout.
			if (Data.Equipment.displayType == EquipmentFullInfo.EquipmentDisplayType.EnergyShield || Data.Equipment.displayType == EquipmentFullInfo.EquipmentDisplayType.Shield)
			{
				// Shield HP is cast to long before formatting and rounded up, so a value of 120.2
				// is shown as 121.
				_damageInfo.SetText(UIUtils.GetStringForBigValues((long)Data.Equipment.ShieldHp, UIUtils.RoundRule.Ceiling, false));
				_damageInfo.SetImage("UI/Icons/Params/ch_Shield");
				_damageLabel.text = Game.Localization.Localization.GetText("level_up/robot_armor", false);
				float shieldRegenRate = Data.Equipment.ShieldRegenRate;
				// A regeneration rate of zero or below has nothing to show, so the reload panel is
				// hidden instead of showing "0 hp/seconds".
				if (shieldRegenRate > 0f)
				{
					string stringForBigValues = UIUtils.GetStringForBigValues(shieldRegenRate, UIUtils.RoundRule.Ceiling);
					string hpText = Game.Localization.Localization.GetText("hp", false);
					string secondsText = Game.Localization.Localization.GetText("seconds", false);
					// The regeneration text joins the rounded rate with the localized HP and
					// seconds words, for example "5 hp/seconds" before localization.
					string regenText = $"{stringForBigValues} {hpText}/{secondsText}";
					_reloadInfo.SetText(regenText);
				}
				else
				{
					_reloadInfo.gameObject.SetActive(false);
				}
				_rangeInfo.gameObject.SetActive(false);
			}
			else
			{
				_damageInfo.SetText(UIUtils.GetStringForBigValues(Data.Equipment.GetMaxDamage(), UIUtils.RoundRule.Ceiling));
				_reloadInfo.SetText(UIUtils.GetStringForBigValues(Data.Equipment.GetReloadTime(), UIUtils.RoundRule.Ceiling) + " " + Game.Localization.Localization.GetText("seconds", false));
				_rangeInfo.SetText(UIUtils.GetStringForBigValues(Data.Equipment.GetMaxRange(), UIUtils.RoundRule.Ceiling) + " " + Game.Localization.Localization.GetText("m", false));
				EffectKind effectKind = Data.Equipment.EffectKind;
				// An effect kind of 0 means the weapon carries no status effect, so the status
				// panel is hidden.
				if (effectKind != 0)
				{
					string effectName = effectKind.ToString();
					Sprite spriteOrDefault = _statusEffectSpriteCollection.GetSpriteOrDefault(effectName);
					_statusEffectInfo.SetImage(spriteOrDefault);
					// The enum name is lower-cased and placed into the format, so a kind named
					// Slow gives the key "status_effect/slow_ui"; the same unchanged name is used
					// for the sprite lookup.
					string key = string.Format(_statusEffectLocalizationFormat, effectName.ToLower());
					string effectText = Game.Localization.Localization.GetText(key, false);
					_statusEffectInfo.SetText(effectText);
				}
				else
				{
					_statusEffectInfo.gameObject.SetActive(false);
				}
			}
			// The equipment preview is requested by type id once all the text fields are filled.
			_equipRenderer.DeferredRenderEquipment(Data.Equipment.TypeId);
		}
	}
}
