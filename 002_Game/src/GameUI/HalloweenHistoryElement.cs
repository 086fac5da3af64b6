/*
 * Fills one list entry that describes a Halloween reward. The entry shows either a currency amount
 * with a tiered icon, or an equipment or mech item with its name and level. Setup picks the branch
 * and the icon id, then SetColorByRarity tints the background and glow frame with one of four
 * inspector colors.
 */
using UnityEngine;
using UnityEngine.UI;
using BattleMechs.Data;
using BattleMechs.Client.Message;

namespace GameUI
{
	[RequireComponent(typeof(Image))]
	public class HalloweenHistoryElement : BaseListElement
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

		public void Setup(RewardItemMessage reward)
		{
			// Default icon id. It stays when a soft amount is 7499 or less, or when an item reward
			// is neither Equipment nor Mech.
			string iconId = "sc_7499";
			if (reward.deltaHard > 0 || reward.deltaSoft > 0)
			{
				_itemDesc.SetActive(false);
				_moneyDesc.SetActive(true);
				string moneyType;
				// A positive hard amount wins when both amounts are positive. The thresholds are
				// checked in rising order and later ones overwrite earlier ones: 500 gives hc_999
				// and 1000 gives hc_infinite.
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
					// The same overwrite pattern applies here: 25000 passes 7499 and 19999 but not
					// 99999, so it ends as sc_99999.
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
				// moneyType sets the small currency icon next to the label, which is separate from
				// the large icon set at the end of Setup.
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
			// Common and any rarity not listed keep the _common color.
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
