/*
 * Sets up the equip button of an active module. An equipped item hides the equip panel and shows
 * the cannot-remove marker instead. The button is blocked behind a localized level message while
 * the player's level is below the item's minimum. SetupButtons runs the level check after the
 * equipped toggling, so the lock state always matches the item passed last.
 */
using Game;
using Game.Core;
using Game.Localization;
using Game.Resource;

using Solvovel.App.Components.Links;
using Solvovel.App.Components.Links.Common;
using Solvovel.App.Utils.Extensions;

using UnityEngine;
using UnityEngine.UI;

namespace MVCS.View.EquipmentStrip
{
public class ActiveModuleButtonsWidget : LinkNode
{
	private const string NeedLevelKey = "NeedLvl";

	private GameObject EquipButtonPanel { get { return GetGameObject("#equipButton"); } }
	private Button EquipButton { get { return this.GetComponent<Button>("#equipButton#button"); } }
	private GameObject LockedByLevelPanel { get { return GetGameObject("#equipButton#button#lockedByLevel"); } }
	private Text LockedByLevelLabel { get { return this.GetComponent<Text>("#equipButton#button#lockedByLevel#label"); } }
	private GameObject UnlockedPanel { get { return GetGameObject("#equipButton#button#unlockedPanel"); } }
	private GameObject Unavailable { get { return GetGameObject("#сanNotRemove"); } }
	private CanvasGroup CanvasGroup { get { return this.GetComponent<CanvasGroup>(string.Empty); } }

	public void SetupButtons(IUpgradableItem item, EquipmentStripViewMode stripViewMode)
	{
		var equipped = (item as IEquippableItem).May(x => x.IsEquipped);

		EquipButtonPanel.TrySetActive(!equipped);
		Unavailable.TrySetActive(equipped);

		CheckLevelRequiremenets(item);
	}

	public void SetButtonLock(bool isLocked)
	{
		// The CanvasGroup covers the whole widget, so half opacity and interactable false apply to
		// every child control at once.
		CanvasGroup.alpha = isLocked ? 0.5f : 1f;
		CanvasGroup.interactable = !isLocked;
	}

	private void CheckLevelRequiremenets(IUpgradableItem item)
	{
		// Example: player level 7 and MinPlayerLevel 10 give a non-interactable button, the locked
		// panel with the level-10 text, a hidden unlocked panel and a dimmed group. The label text
		// is set even when the item is unlocked, while its panel is hidden.
		var levelAchieved = Player.level >= item.MinPlayerLevel;
		EquipButton.interactable = levelAchieved;
		LockedByLevelPanel.TrySetActive(!levelAchieved);
        LockedByLevelLabel.TrySetText(string.Format(Localization.GetText(NeedLevelKey), item.MinPlayerLevel));
		UnlockedPanel.TrySetActive(levelAchieved);
		SetButtonLock(!levelAchieved);
	}
}
}
