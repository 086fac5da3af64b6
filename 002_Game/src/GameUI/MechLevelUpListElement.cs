/*
 * Builds one level-up list entry for a mech, showing its name, description, level, health, speed
 * and ability, along with a rendered preview. Create instantiates the prefab, or an override path
 * when one is given, and then calls Init, SetParent and the workshop store button setup in that
 * order. Construct reads the stored Data.Mech to fill the fields.
 */
using BattleMechs.Client.Game;
using UnityEngine;
using UnityEngine.UI;

namespace GameUI
{
	public class MechLevelUpListElement : AbstractLevelUpListElement
	{
		[SerializeField]
		private Text _titleLabel;

		[SerializeField]
		private Text _descriptionLabel;

		[SerializeField]
		private Text _levelLabel;

		[SerializeField]
		private EquipmentRenderer _mechSprite;

		[SerializeField]
		private BaseInfoPanelElement _abilityInfo;

		[SerializeField]
		private BaseInfoPanelElement _healthInfo;

		[SerializeField]
		private BaseInfoPanelElement _speedInfo;

		[SerializeField]
		private WorkshopStoreButtons _workshopStoreButtons;

		private const string PrefabPath = "UI/ListElements/LevelUp/MechLevelUpListElement";

		public static MechLevelUpListElement Create(MechFullInfo mech, RectTransform parent, string overridePrefabPath = null)
		{
			string path = (!string.IsNullOrEmpty(overridePrefabPath)) ? overridePrefabPath : "UI/ListElements/LevelUp/MechLevelUpListElement";
			MechLevelUpListElement component = UIUtils.InstantinateElement(path).GetComponent<MechLevelUpListElement>();
			// The mech is wrapped in LevelUpElementData before Construct reads it back as
			// Data.Mech.
			component.Init(new LevelUpElementData(mech));
			component.SetParent(parent);
			component._workshopStoreButtons.Init(mech.TypeId, "MECH");
			return component;
		}

		public override void Construct()
		{
			_titleLabel.text = Data.Mech.Name;
			_descriptionLabel.text = Data.Mech.Description;
			_levelLabel.text = Data.Mech.DisplayLevel.ToString();
			// Health is cast to long and rounded up, so 99.5 HP is shown as 100.
			_healthInfo.SetText(UIUtils.GetStringForBigValues((long)Data.Mech.HealthPoints, UIUtils.RoundRule.Ceiling, false));
			_speedInfo.SetText(UIUtils.GetStringForBigValues(Data.Mech.Speed, UIUtils.RoundRule.Ceiling) + " " + Game.Localization.Localization.GetText("m/s", false));
			string abilityName = Data.Mech.GetAbilityName();
			// The ability panel is switched on only when the mech has an ability name; otherwise
			// it keeps whatever active state the prefab gives it.
			if (!string.IsNullOrEmpty(abilityName))
			{
				// The icon path is built under UI/Icons/Params from the icon name the mech
				// returns.
				_abilityInfo.SetImage($"UI/Icons/Params/{Data.Mech.GetAbilityIcon()}");
				_abilityInfo.SetText(Game.Localization.Localization.GetText("level_up/robot_ability", false) + " " + Game.Localization.Localization.GetText(abilityName, false));
				_abilityInfo.gameObject.SetActive(true);
			}
			// The preview draws the mech with its default equipment and not with the player's
			// current fit.
			_mechSprite.DeferredRenderMechWithDefaultEquip(Data.Mech);
		}
	}
}
