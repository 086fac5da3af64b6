/*
 * Chooses which button group of an equipment strip entry is visible, and what each button shows,
 * from the item's state. New items get a buy button with their shard cost. Upgradable items at a
 * promotion rank get a promote button. Other upgradable or upgrading items get an upgrade button,
 * and the rest get only the equip toggle. SetupButtons is the entry point: it picks a branch, and
 * each branch calls ChangeButtonsMode before filling its buttons with a locked, price, timer or
 * plain state. The equip toggles in both groups are relabelled and re-iconed on every call,
 * whichever group is showing.
 */
using Game;
using Game.Core;
using Game.Localization;
using Game.Resource;
using Game.Shards;

using GameUI;

using Solvovel.App.Components.Links;
using Solvovel.App.Components.Links.Common;
using Solvovel.App.Utils.Extensions;

using UnityEngine;
using UnityEngine.UI;

namespace MVCS.View.EquipmentStrip
{
public class EquipmentButtonsWidget : LinkNode
{
	private GameUI.ShardsGarageBlockPanel ShardsInfoPanel { get { return this.GetComponent<GameUI.ShardsGarageBlockPanel>("#shardsBuyGroup#shardsInfoPanel"); } }
	private ShopActionButtonController BuyButton { get { return this.GetComponent<ShopActionButtonController>("#shardsBuyGroup#buyButton"); } }
	private ShopActionButtonController PromoteButton { get { return this.GetComponent<ShopActionButtonController>("#upgradePromoteGroup#promoteButton"); } }
	private ShopActionButtonController UpgradeButton { get { return this.GetComponent<ShopActionButtonController>("#upgradePromoteGroup#upgradeButton"); } }
	private UpgradeRushWidget UpgradeRushWidget { get { return this.GetComponent<UpgradeRushWidget>("#upgradePromoteGroup#upgradeButton#upgradeRushLabel"); } }
	private ShopActionButtonController ToggleEquipButton { get { return this.GetComponent<ShopActionButtonController>("#upgradePromoteGroup#equipButton"); } }
	private ShopActionButtonController SingleEquipButton { get { return this.GetComponent<ShopActionButtonController>("#equipGroup#toggleEquipmentButton"); } }
	private GameObject ToggleEquipIcon { get { return GetGameObject("#upgradePromoteGroup#equipButton#icon"); } }
	private GameObject SingleEquipIcon { get { return GetGameObject("#equipGroup#toggleEquipmentButton#icon"); } }

	/// <summary>
	/// SetAndUpgrade and SetAndPromote share the upgrade/promote group and differ only in which of
	/// its two buttons is active. SingleSetup shows the equip group, and SingleBuy shows the shards
	/// buy group.
	/// </summary>
	private enum ButtonsMode
	{
		SetAndUpgrade,
		SingleSetup,
		SingleBuy,
		SetAndPromote
	}

	private const string LockedByLeagueLocKey = "league/lock_shop";
	private const string PromoteLocKey = "feature/promote/rankup";
	private const string EquipItemKey = "Equip";
	private const string UnequipItemKey = "Unequip";
	private const string UpgradeKey = "Upgrade";
	private const string BuyKey = "Buy";
	private const string NeedLevelKey = "NeedLvl";

	/// <summary>
	/// Applies the same flag to all five buttons, including those in hidden groups.
	/// </summary>
	public void SetButtonLock(bool isLocked)
	{
		BuyButton.SetToSimpleLocked(!isLocked);
		UpgradeButton.SetToSimpleLocked(!isLocked);
		PromoteButton.SetToSimpleLocked(!isLocked);
		ToggleEquipButton.SetToSimpleLocked(!isLocked);
		SingleEquipButton.SetToSimpleLocked(!isLocked);
	}

	private void SetupBuyButtons(IUpgradableItem item, EquipmentStripViewMode stripViewMode)
	{
		var shardsCost = item.Cost;
		// The shard info panel appears only for costs that contain shards; otherwise it is
		// disabled.
		if (shardsCost.HasShards())
		{
			ShardsInfoPanel.Setup(item.Cost, item.TypeId);
		}
		else
		{
			ShardsInfoPanel.Disable();
		}
		ChangeButtonsMode(ButtonsMode.SingleBuy);
        
		// The level requirement is checked first, so an item blocked by both level and league
		// shows only the level message.
		if (item.MinPlayerLevel > Player.level)
		{
            BuyButton.SetToLockedState(string.Format(Localization.GetText(NeedLevelKey), item.MinPlayerLevel));
		}
		else
		{
			// The league lock applies only with a positive score limit, and then the player needs
			// both that score and qualification. Example: limit 500, score 600 but not qualified
			// gives the locked state with 500, and the return skips the price state.
			if (item.LeagueScoreLimit > 0)
			{
				if (MenuContext.LeagueManager.PlayerScore < item.LeagueScoreLimit || !MenuContext.LeagueManager.PlayerIsQualified)
				{
					BuyButton.SetToLockedState(string.Format(Localization.GetText(LockedByLeagueLocKey), item.LeagueScoreLimit));
					return;
				}
			}
		
			BuyButton.SetToPriceState(Localization.GetText(BuyKey), shardsCost);
		}
	}

	/// <summary>
	/// Shows only the equip group, for items that are neither new nor upgradable nor upgrading.
	/// </summary>
	private void SetupSingleBuy(IUpgradableItem item)
	{
		ChangeButtonsMode(ButtonsMode.SingleSetup);
	}

	/// <summary>
	/// While an upgrade runs, the button shows a countdown with the hard-currency skip cost. If the
	/// item is neither upgrading nor upgradable, the button keeps whatever state it had before.
	/// </summary>
	private void SetupUpgradeInProgressButtons(IUpgradableItem item)
	{
		ChangeButtonsMode(ButtonsMode.SetAndUpgrade);
		
		if (UpgradeButton != null)
		{
			if (MenuContext.UpgradeController.IsUpgrading(item))
			{
				UpgradeButton.SetToTimerState(item.GetUpgradeSkipHCCost(),
				                              Price.CurrencyType.HARD,
				                              item.UpgradeRestTimeSec);
			}
			else if (item.IsUpgradable)
			{
				var nextUpgradedLevel = item.CloneNextLevel();
				// The level requirement comes from the next level's copy, not from the current
				// item. Example: the current level needs 5 and the next needs 12, so a player at
				// level 9 sees the locked message with 12.
				if (nextUpgradedLevel.MinPlayerLevel > Player.level)
				{
                    UpgradeButton.SetToLockedState(string.Format(Localization.GetText(NeedLevelKey), nextUpgradedLevel.MinPlayerLevel));
                }
				else
				{
					UpgradeButton.SetToSimpleState(Localization.GetText(UpgradeKey));
				}
			}
		}
	}

	private void SetupUpgradeButtons(IUpgradableItem item)
	{
		// Promote shows a timer during an upgrade and a plain label otherwise; unlike the upgrade
		// path, it has no player-level check.
		ChangeButtonsMode(ButtonsMode.SetAndPromote);
		if (MenuContext.UpgradeController.IsUpgrading(item))
		{
			PromoteButton.SetToTimerState(item.GetUpgradeSkipHCCost(), Price.CurrencyType.HARD, item.UpgradeRestTimeSec);
		}
		else
		{
			PromoteButton.SetToSimpleState(Localization.GetText(PromoteLocKey));
		}
	}

	public void SetupButtons(IUpgradableItem item, EquipmentStripViewMode stripViewMode)
	{
		var equipped = (item as IEquippableItem).May(x => x.IsEquipped);

		string toggleButtonLabelCode = equipped ? UnequipItemKey : EquipItemKey;
		string toggleButtonLabel = Localization.GetText(toggleButtonLabelCode);
		// Branch order matters. New items always get the buy layout, even when upgradable. The
		// promotion case is tested before the general upgrade case. An item that is still
		// upgrading but no longer upgradable falls into the upgrade branch, so its timer still
		// shows.
		if (item.IsNew)
		{
			SetupBuyButtons(item, stripViewMode);
		}
		else if (item.IsUpgradable && item.NextUpgradeRank)
		{
			UpgradeRushWidget.Setup(item);
			SetupUpgradeButtons(item);
		}
		else if (item.IsUpgradable || MenuContext.UpgradeController.IsUpgrading(item))
		{
			UpgradeRushWidget.Setup(item);
			SetupUpgradeInProgressButtons(item);
		}
		else
		{
			SetupSingleBuy(item);
		}
		
		// Runs for every branch whenever the item has a cost, passing the item's type id.
		if (item.Cost != null)
		{
			item.Cost.SendOptionalResourceMailMessage(item.TypeId);
		}
		
		ToggleEquipButton.SetToSimpleState(toggleButtonLabel);
		// The icon is chosen by the same Equip/Unequip key as the label, so icon and text always
		// agree.
		ChangeIconById.Change(toggleButtonLabelCode, ToggleEquipIcon);

		SingleEquipButton.SetToSimpleState(toggleButtonLabel);
		ChangeIconById.Change(toggleButtonLabelCode, SingleEquipIcon);
	}

	/// <summary>
	/// Example: SingleBuy leaves only the shards buy group active; the upgrade and promote buttons
	/// are also hidden, along with their group.
	/// </summary>
	private void ChangeButtonsMode(ButtonsMode mode)
	{
		GetGameObject("#upgradePromoteGroup")
			.TrySetActive(mode == ButtonsMode.SetAndUpgrade || mode == ButtonsMode.SetAndPromote);
		GetGameObject("#equipGroup").TrySetActive(mode == ButtonsMode.SingleSetup);
		GetGameObject("#shardsBuyGroup").TrySetActive(mode == ButtonsMode.SingleBuy);
		GetGameObject("#upgradePromoteGroup#upgradeButton").TrySetActive(mode == ButtonsMode.SetAndUpgrade);
		GetGameObject("#upgradePromoteGroup#promoteButton").TrySetActive(mode == ButtonsMode.SetAndPromote);
	}
}
}
