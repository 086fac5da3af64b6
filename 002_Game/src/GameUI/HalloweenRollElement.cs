/*
 * Shows a Halloween reward inside a roll list. Replicate takes the reward from
 * HalloweenRollElementData and builds the same display as HalloweenHistoryElement.Setup. It
 * chooses between a currency view with a tiered icon and an equipment or mech view with name and
 * level, then tints the background and glow frame by rarity.
 */
using UnityEngine;
using UnityEngine.UI;
using BattleMechs.Data;
using BattleMechs.Client.Message;

namespace GameUI
{
	/// <summary>
	/// Data item that carries one reward for each roll list entry.
	/// </summary>
	[System.Serializable]
	public class HalloweenRollElementData : BaseListElementData
	{
		public RewardItemMessage reward;
	}

	public class HalloweenRollElement : RollListElement
	{
		[SerializeField]
		Image _bgImage;

		[SerializeField]
		Image _glowFrame;
		
		[SerializeField]
		Image _icon;
		
		[SerializeField]
		GameObject _moneyDesc;
		
		[SerializeField]
		GameObject _itemDesc;
		
		[SerializeField]
		ChangeIconById _moneyIcon;
		[SerializeField]
		Text _moneyLabel;
		
		[SerializeField]
		Text _itemLevel;
		[SerializeField]
		Text _itemName;
		
		[SerializeField]
		Color _common;
		[SerializeField]
		Color _rare;
		[SerializeField]
		Color _uncommmon;
		[SerializeField]
		Color _veryrare;

		public override void Replicate(BaseListElementData elementData)
		{
			// Base handling runs first. elementData must be a HalloweenRollElementData: the
			// as-cast gives null otherwise, and reading reward then throws.
			base.Replicate(elementData);

			var reward = (elementData as HalloweenRollElementData).reward;
			// Kept for soft amounts up to 7499 and for item types other than Equipment and Mech.
			string iconId = "sc_7499";
			if (reward.deltaHard > 0 || reward.deltaSoft > 0)
			{
				_itemDesc.SetActive(false);
				_moneyDesc.SetActive(true);
				string moneyType;
				// The hard amount takes priority. The rising thresholds overwrite each other, so
				// 300 keeps hc_399, 400 gives hc_999 and 1500 gives hc_infinite.
				if (reward.deltaHard > 0)
				{
					moneyType = "hc";
					iconId = "hc_399";
					if (reward.deltaHard > 399)
					{
						iconId = "hc_999";
					}
					if (reward.deltaHard > 999) {
						iconId = "hc_infinite";
					}
					_moneyLabel.text = UIUtils.GetFormattedStringForMoney(reward.deltaHard);
				}
				else
				{
					moneyType = "sc";
					// Example: 600000 passes all four checks and ends as sc_infinite.
					if (reward.deltaSoft > 7499)
					{
						iconId = "sc_19999";
					}
					if (reward.deltaSoft > 19999) {
						iconId = "sc_99999";
					}
					if (reward.deltaSoft > 99999) {
						iconId = "sc_499999";
					}
					if (reward.deltaSoft > 499999) {
						iconId = "sc_infinite";
					}
					_moneyLabel.text = UIUtils.GetFormattedStringForMoney(reward.deltaSoft);
				}
				ChangeIconById.Change(moneyType, _moneyIcon.gameObject);
			}
			else
			{
				_itemDesc.SetActive(true);
				_moneyDesc.SetActive(false);
				switch (reward.itemType) {
				case UpgradeType.Equipment:
					iconId = reward.equipmentType;
					var equipment = new EquipmentFullInfo(reward.equipmentType, reward.equipmentLevel);
					_itemName.text = equipment.equipmentName;
					_itemLevel.text = equipment.displayLevel.ToString();
					break;
				case UpgradeType.Mech:
					iconId = reward.mechType;
					var mech = new MechFullInfo(reward.mechType, reward.mechLevel, string.Empty);
					_itemName.text = mech.name;
					_itemLevel.text = mech.displayLevel.ToString();
					break;
				}
			}
			ChangeIconById.Change(iconId, _icon.gameObject);
			SetColorByRarity(reward.rarity);
		}

		void SetColorByRarity(Rarity value)
		{
			// Common and unlisted rarities fall back to _common.
			Color color = _common;
			switch (value) {
			case Rarity.Rare:
				color = _rare;
				break;
			case Rarity.Uncommon:
				color = _uncommmon;
				break;
			case Rarity.VeryRare:
				color = _veryrare;
				break;
			default:
				break;
			}
			
			_bgImage.color = color;
			_glowFrame.color = color;
		}
	}
}
