/*
 * Tracks the player's running upgrades of mechs, equipment and modules, and starts, skips or
 * speeds them up through the wallet and REST client. CheckUpgrades picks the upgrade with the
 * smallest positive remaining time and schedules one coroutine that refetches the item Delay
 * seconds after that time runs out. The fetch callback rechecks and opens an "upgrade finished"
 * popup. Pausing stops the coroutine, and resuming reschedules it from _current. Start, skip and
 * fast actions pay through Wallet.TryBuy first, then call the type-specific endpoint, update the
 * local upgrade list, recheck, and reload the item before reporting success.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BattleMechs.Client;
using BattleMechs.Client.Message;
using BuffShop;
using Game.Core;
using GameUI;
using MVCS.View.Upgrade;
using Scripts.Utils;
using UnityEngine;

public class UpgradeController : PausableController
{
	/// <summary>
	/// The pending delayed fetch. ScheduleFetch stops the previous coroutine before starting a new
	/// one, so at most one runs.
	/// </summary>
	private Coroutine _currentCoroutine;
    /// <summary>
    /// Seconds added after the remaining time before refetching. For example, a rest time of 120
    /// gives a wait of 123 seconds.
    /// </summary>
    private const float Delay = 3;

    /// <summary>
    /// Filled with the item kind and its type id, e.g. upgrade/mech/{typeId}, and passed to the
    /// wallet as the conversion reason.
    /// </summary>
    private const string ReasonTag = "upgrade/{0}/{1}";

    /// <summary>
    /// The running upgrade that ends soonest, or null when none has time left; CheckUpgrades
    /// reassigns it on every call.
    /// </summary>
    private UpgradeResponse _current;
    /// <summary>
    /// The open upgrade popup. While it is set, OnFetchSuccess opens no new "finished" popup;
    /// OnPopupClosed clears it.
    /// </summary>
    private IUpgradePopupDescriptor _upgradePopup;

    /// <summary>
    /// Stops the pending fetch so it cannot fire after the controller has ended.
    /// </summary>
    public override void End()
    {
        base.End();
        if (_currentCoroutine != null)
        {
            ApplicationContext.CoroutineRunner.Stop(_currentCoroutine);
        }
    }

    public override void MailReceived(AppPauseMessage message)
    {
        OnAppPause(message.Pause);
    }

    private void OnAppPause(bool pause)
    {
        if (pause)
        {
            if (_currentCoroutine != null)
            {
                ApplicationContext.CoroutineRunner.Stop(_currentCoroutine);
                _currentCoroutine = null;
            }
        }
        else
        {
			// A stopped coroutine cannot resume, so the wait is recomputed from _current's
			// remaining time instead.
			if (_current != null)
			{
				ScheduleFetchFor(_current);
			}
        }
    }

	private void ScheduleFetchFor(UpgradeResponse upgrade)
	{
		// With no upgrade there is nothing to wait for; only the pending fetch is stopped.
		if (upgrade == null)
		{
			if (_currentCoroutine != null)
			{
				ApplicationContext.CoroutineRunner.Stop(_currentCoroutine);
			}
			return;
		}

		// The fetch is timed to land Delay seconds after the upgrade should end.
		float restTime = ServerTimeUtils.GetUpgradeRestTime(upgrade);
		ScheduleFetch(restTime + Delay, upgrade.type, upgrade.itemId);
	}

	private void ScheduleFetch(float delay, UpgradeType type, string itemId)
	{
		if (_currentCoroutine != null)
		{
			ApplicationContext.CoroutineRunner.Stop(_currentCoroutine);
		}
		_currentCoroutine = ApplicationContext.CoroutineRunner.Start(FetchWithDelay(delay, type, itemId));
	}

    private IEnumerator FetchWithDelay(float delay, UpgradeType type, string id)
    {
        yield return new WaitForSeconds(delay);

        Fetch(type, id);
    }

    /// <summary>
    /// Reloads the item from the matching service and calls OnFetchSuccess; a type outside the
    /// three cases fetches nothing.
    /// </summary>
    private void Fetch(UpgradeType type, string id)
    {
        switch (type)
        {
            case UpgradeType.EQUIPMENT:
                Player.equipment.UpdateItemInfo(id, OnFetchSuccess);
                break;
            case UpgradeType.MECH:
                Player.garage.UpdateMechInfo(id, OnFetchSuccess);
                break;
            case UpgradeType.MODULE:
                MenuContext.ModulesService.Get(id, OnFetchSuccess);
                break;
        }
    }

    /// <summary>
    /// Rechecking first schedules the next running upgrade. The popup is then built from
    /// item.ClonePrevLevel() with animation, tagged upgrade_finished, but only if no upgrade popup
    /// is open.
    /// </summary>
    private void OnFetchSuccess(IUpgradableItem item)
    {
        CheckUpgrades();
        if (_upgradePopup == null)
        {
			CreateUpgradePopup(item.ClonePrevLevel(), "pop-up/upgrade_finished", true);
        }
    }

    /// <summary>
    /// True only when the current upgrade resolves to an item with the same id and the same level
    /// as efi.
    /// </summary>
    public bool IsUpgrading(IUpgradableItem efi)
    {
        if (_current == null)
        {
            return false;
        }

        IUpgradableItem current = CurrentUpgrade;
        return current.Id.Equals(efi.Id) && current.Level.Equals(efi.Level);
    }

    /// <summary>
    /// Reloads every upgrade the server reports as done, so each reload reaches OnFetchSuccess.
    /// Once one "finished" popup is open, later callbacks show none until it closes. The final
    /// recheck runs even when the done list is null.
    /// </summary>
    public void Apply(GarageMessage fullGarageInfo)
    {
        if (fullGarageInfo.fullPlayer.doneUpgrades != null)
        {
            foreach (var doneUpgrade in fullGarageInfo.fullPlayer.doneUpgrades)
            {
                switch (doneUpgrade.type)
                {
                    case UpgradeType.EQUIPMENT:
                        Player.equipment.UpdateItemInfo(doneUpgrade.itemId, OnFetchSuccess);
                        break;
                    case UpgradeType.MECH:
                        Player.garage.UpdateMechInfo(doneUpgrade.itemId, OnFetchSuccess);
                        break;
                    case UpgradeType.MODULE:
                        MenuContext.ModulesService.Get(doneUpgrade.itemId, OnFetchSuccess);
                        break;
                }
            }
        }        
        CheckUpgrades();
    }

	/// <summary>
	/// Choosing the soonest upgrade: finished ones (rest of zero or less) are skipped. Rest times
	/// 0, 40 and 15 make the 15 one current; if all are finished, _current becomes null and the
	/// pending fetch is stopped. A null list returns early and leaves _current unchanged.
	/// </summary>
	private void CheckUpgrades()
	{
		Collection<UpgradeResponse> upgrades = Player.serverPlayerData.upgrades;
		if (upgrades == null)
		{
			return;
		}
		UpgradeResponse minUpgrade = null;
		float minRest = float.MaxValue;
        foreach (UpgradeResponse upgrade in upgrades)
        {
			float rest = ServerTimeUtils.GetUpgradeRestTime(upgrade);
			if (rest > 0 && rest < minRest)
			{
				minUpgrade = upgrade;
				minRest = rest;
			}
		}

        _current = minUpgrade;
        // The ad state service receives every choice, including null.
        MenuContext.VideoAdStateService.Apply(_current);
		ScheduleFetchFor(_current);
    }

	/// <summary>
	/// The handler is removed before the reference is dropped, so the closed popup keeps no
	/// subscription to this controller.
	/// </summary>
	private void OnPopupClosed()
	{
		_upgradePopup.Closed -= OnPopupClosed;
		_upgradePopup = null;
	}

	/// <summary>
	/// Any open upgrade popup is closed first. Items whose next upgrade is a rank step get a
	/// promotion popup instead, which is not stored in _upgradePopup. Closed is subscribed only
	/// when Create returns a popup.
	/// </summary>
	private void CreateUpgradePopup(IUpgradableItem item, string source, bool startWithAnimation)
	{
		if (_upgradePopup != null)
		{
            _upgradePopup.Close();
		}
		if (item.NextUpgradeRank)
		{
			PromotionPopup.CreatePromotionPopup(item, source);
			return;
		}
		_upgradePopup = UpgradePopup.Create(item, source, startWithAnimation);
		if (_upgradePopup != null)
		{
			_upgradePopup.Closed += OnPopupClosed;
		}
	}

    /// <summary>
    /// Resolves _current to the local item on every read; it is null while _current is null.
    /// </summary>
    public IUpgradableItem CurrentUpgrade
    {
        get
        {
            return UpgradeController.ToUpgradable(_current);
        }
    }

    public static IUpgradableItem ToUpgradable(UpgradeResponse upgrade)
    {
        return upgrade == null ? null : FindUpgradable(upgrade.type, upgrade.itemId);
    }

    /// <summary>
    /// Looks the id up in the local store for its type; a type outside the three cases returns
    /// null.
    /// </summary>
    public static IUpgradableItem FindUpgradable(UpgradeType type, string itemId)
    {
        switch (type)
        {
            case UpgradeType.EQUIPMENT:
                return Player.equipment.GetEquipmentById(itemId);
            case UpgradeType.MECH:
                return Player.garage.GetMechInfoById(itemId);
            case UpgradeType.MODULE:
                return MenuContext.ModulesService.GetModuleInfoById(itemId);
        }
        return null;
    }

    /// <summary>
    /// True when an item with a different Id is still upgrading with time left; the item's own
    /// running upgrade gives false.
    /// </summary>
    public bool HasOtherUpgrade(IUpgradableItem item)
    {
        return CurrentUpgrade != null && CurrentUpgrade.UpgradeRestTimeSec > 0 && CurrentUpgrade.Id != item.Id;
    }

    /// <summary>
    /// Resolves the item locally, then opens the upgrade popup for it without the opening
    /// animation.
    /// </summary>
    public void Upgrade(UpgradeType type, string itemId, string source)
    {
        Upgrade(FindUpgradable(type, itemId), source);
    }

    public void Upgrade(IUpgradableItem candidate, string source, bool startWithAnimation = false)
    {
		CreateUpgradePopup(candidate, source, startWithAnimation);
    }

    /// <summary>
    /// Opens the fast-skip popup for the candidate, together with the currently running upgrade for
    /// comparison.
    /// </summary>
    public void UpgradeFast(IUpgradableItem candidate)
    {
        FastSkipUpgradePopup.Create(candidate, CurrentUpgrade);
    }

    /// <summary>
    /// The endpoint is chosen by the item's class. The module endpoint takes only the id, so a
    /// lambda adapts it and drops type id, level and source. Unsupported classes call onError with
    /// status 0 and WRONG_REQUEST before anything is charged.
    /// </summary>
    public void StartUpgrade(IUpgradableItem item, string source, Action<IUpgradableItem> onSuccess, ErrorCallback onError, Action onCancel)
    {
        UpgradeDelegate handler = null;
        if (item is MechFullInfo)
        {
            handler = RestApiClient.MechResource.Upgrade;
        }
        else if (item is EquipmentFullInfo)
        {
            handler = RestApiClient.EquipmentResource.Upgrade;
        }
        else if (item is ModuleFullInfo)
        {
            handler = (id, typeId, level, sourceUI, action, error) => RestApiClient.ModuleResource.Upgrade(id, action, error);
        }
        if (handler == null)
        {
            onError.Invoke(0, ResponseError.WRONG_REQUEST, null);
            return;
        }

		Price cost = item.GetUpgradeCost();

        // Payment comes first: the endpoint runs only from the wallet's success callback, with the
        // target level from GetUpgradeTo and "cash" as the source UI. onCancel is forwarded to the
        // wallet.
        MenuContext.Wallet.TryBuy(cost, GetConversionReason(item), source, () =>
        {
            handler.Invoke(item.Id, item.TypeId, item.Level.GetUpgradeTo(), "cash", res =>
            {
                // The ad state and the local upgrade bookkeeping are updated before the light
                // player info reload.
                MenuContext.VideoAdStateService.Apply(res);
				OnUpgradeStartSuccess(res, onSuccess, onError);
                Player.LoadLightInfo();
            }, onError);
        }, info =>
        {
			// For NONE and the network, timeout and social-net reasons, a no-connection popup
			// offers a player reload. Every wallet failure still reaches onError with -1 and
			// CLIENT_ERROR.
			if (info.reason == PlayerRequestFailReason.NONE
				|| info.reason == PlayerRequestFailReason.NetworkError
				|| info.reason == PlayerRequestFailReason.SubmissionTimeExceeded
				|| info.reason == PlayerRequestFailReason.SocialNetProblem)
			{
				ErrorPopup.CreateNoConnection(delegate { Player.Reload(); });
			}
			onError.SafeInvoke(-1, ResponseError.CLIENT_ERROR, new ErrorMessage()); }, onCancel);
    }

    /// <summary>
    /// Follows the same pay-then-call flow as StartUpgrade, but with the skip cost and skip
    /// endpoints. Success ends the upgrade locally via OnUpgradeEndSuccess, keyed by the response
    /// id. Wallet failures only report CLIENT_ERROR: no connection popup, no cancel callback.
    /// </summary>
    public void SkipUpgrade(IUpgradableItem item, string source, Action<IUpgradableItem> OnSuccess, ErrorCallback OnError)
    {
        UpgradeEndDelegate handler = null;
        if (item is MechFullInfo)
        {
            handler = RestApiClient.MechResource.SkipUpgrade;
        }
        else if (item is EquipmentFullInfo)
        {
            handler = RestApiClient.EquipmentResource.SkipUpgrade;
        }
        else if (item is ModuleFullInfo)
        {
            handler = (id, typeId, level, sourceUI, action, error) => RestApiClient.ModuleResource.SkipUpgrade(id, action, error);
        }
        if (handler == null)
        {
            OnError.Invoke(0, ResponseError.WRONG_REQUEST, null);
            return;
        }
        Price cost = item.GetUpgradeSkipCost();

        MenuContext.Wallet.TryBuy(cost, GetConversionReason(item), source, () =>
        {
            handler.Invoke(item.Id, item.TypeId, item.Level.GetUpgradeTo(), "cash", res =>
            {                
                OnUpgradeEndSuccess(item, res.id, OnSuccess, OnError);
                Player.LoadLightInfo();
            }, OnError);
        }, info => { OnError.SafeInvoke(-1, ResponseError.CLIENT_ERROR, new ErrorMessage()); });
    }

    /// <summary>
    /// Identical to SkipUpgrade apart from the fast cost and the fast endpoints.
    /// </summary>
    public void FastUpgrade(IUpgradableItem item, string source, Action<IUpgradableItem> OnSuccess, ErrorCallback OnError)
    {
        UpgradeEndDelegate handler = null;
        if (item is MechFullInfo)
        {
            handler = RestApiClient.MechResource.FastUpgrade;
        }
        else if (item is EquipmentFullInfo)
        {
            handler = RestApiClient.EquipmentResource.FastUpgrade;
        }
        else if (item is ModuleFullInfo)
        {
            handler = (id, typeId, level, sourceUI, action, error) => RestApiClient.ModuleResource.FastUpgrade(id, action, error);
        }
        if (handler == null)
        {
            OnError.Invoke(0, ResponseError.WRONG_REQUEST, null);
            return;
        }
        Price cost = item.GetUpgradeFastCost();

        MenuContext.Wallet.TryBuy(cost, GetConversionReason(item), source, () =>
        {
            handler.Invoke(item.Id, item.TypeId, item.Level.GetUpgradeTo(), "cash", res =>
            {
                OnUpgradeEndSuccess(item, res.id, OnSuccess, OnError);
                Player.LoadLightInfo();
            }, OnError);
        }, info => { OnError.SafeInvoke(-1, ResponseError.CLIENT_ERROR, new ErrorMessage()); });
    }

    /// <summary>
    /// One shape for the mech, equipment and module start endpoints, so a single variable can hold
    /// whichever applies.
    /// </summary>
    protected delegate Holder UpgradeDelegate(string mechId, string typeId, int level, string sourceUI, Action<UpgradeResponse> action, ErrorCallback onError);

    protected delegate Holder UpgradeByVideoDelegate(string itemId, VideoAdInGame placement, Action<UpgradeResponse> action, ErrorCallback onError);

    /// <summary>
    /// Same shape as UpgradeDelegate, but the callback receives an UpgradeEndResponse for skip and
    /// fast completion.
    /// </summary>
    protected delegate Holder UpgradeEndDelegate(string mechId, string typeId, int level, string sourceUI, Action<UpgradeEndResponse> action, ErrorCallback onError);

	/// <summary>
	/// Clears _current and the pending fetch, records the new upgrade, and lets CheckUpgrades pick
	/// and schedule the soonest one. Then it reloads the item and hands it to onSuccess.
	/// </summary>
	private void OnUpgradeStartSuccess(UpgradeResponse what, Action<IUpgradableItem> onSuccess, ErrorCallback onError, bool isStarted = true)
    {
        _current = null;
		if (isStarted)
		{
			// Server time is set from the response's startTime before CheckUpgrades computes rest
			// times.
			ServerTimeUtils.SetServerTime(what.startTime);
		}
		if (_currentCoroutine != null)
		{
			ApplicationContext.CoroutineRunner.Stop(_currentCoroutine);
			_currentCoroutine = null;
		}

		if (Player.serverPlayerData.upgrades == null)
		{
			Player.serverPlayerData.upgrades = new Collection<UpgradeResponse>();
		}
		else
		{
			// Removing by item id keeps one entry per item, so a repeat start for the same mech
			// replaces its old record.
			Player.serverPlayerData.upgrades.RemoveAll(ur => ur.itemId == what.itemId);
		}
        Player.serverPlayerData.upgrades.Add(what);
		CheckUpgrades();
		// The typed reload callbacks are wrapped so onSuccess receives the item as
		// IUpgradableItem.
		switch (what.type)
		{
			case UpgradeType.MECH:
				Player.garage.UpdateMechInfo(what.itemId, delegate(MechFullInfo item) { onSuccess.Invoke(item); }, onError);
				break;
			case UpgradeType.EQUIPMENT:
				Player.equipment.UpdateItemInfo(what.itemId, delegate(EquipmentFullInfo item) { onSuccess.Invoke(item); }, onError);
				break;
			case UpgradeType.MODULE:
				MenuContext.ModulesService.Get(what.itemId, delegate(ModuleFullInfo item) { onSuccess.Invoke(item); }, onError);
				break;
		}
    }

    /// <summary>
    /// Drops the finished item's entry by response id and rechecks so the next running upgrade is
    /// scheduled, then reloads the item by class and forwards it.
    /// </summary>
    protected void OnUpgradeEndSuccess(IUpgradableItem what, string responceId, Action<IUpgradableItem> OnSuccess, ErrorCallback OnError)
    {
        if (Player.serverPlayerData.upgrades != null)
        {
            Player.serverPlayerData.upgrades.RemoveAll(ur => ur.itemId == responceId);
        }
        CheckUpgrades();

        // Mechs return early; the equipment and module checks follow in turn. An item of none of
        // these classes reloads nothing and never reaches OnSuccess.
        if (what is MechFullInfo)
        {
            Player.garage.UpdateMechInfo(responceId, delegate(MechFullInfo item) { OnSuccess.Invoke(item); }, OnError);
            return;
        }
        if (what is EquipmentFullInfo)
        {
            Player.equipment.UpdateItemInfo(responceId, delegate(EquipmentFullInfo item) { OnSuccess.Invoke(item); }, OnError);
        }       
        if (what is ModuleFullInfo)
        {
            MenuContext.ModulesService.Get(responceId, delegate(ModuleFullInfo item) { OnSuccess.SafeInvoke<IUpgradableItem>(item); }, OnError);
        }        
    }
	
	/// <summary>
	/// Any class other than mech or module is labelled equipment; a module gives
	/// upgrade/module/{typeId}.
	/// </summary>
	private static string GetConversionReason(IUpgradableItem item)
	{
		if (item is MechFullInfo)
		{
			return string.Format(ReasonTag, "mech", item.TypeId);
		}
		if (item is ModuleFullInfo)
		{
			return string.Format(ReasonTag, "module", item.TypeId);
		}
		return string.Format(ReasonTag, "equipment", item.TypeId);
	}
}
