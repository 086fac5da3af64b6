/*
 * Provides shared behaviour for chest-opening festivals. It wraps festival and clan REST calls so
 * that each error callback first asks the festival manager to refetch server settings when the
 * server reports mismatched settings, then forwards the error to the caller. Activate hooks player
 * load and level-up events and hangar connection mail, and each of these can fetch the rare drop
 * log. A non-empty log starts a coroutine that publishes one rare winner every 10 to 14 seconds as
 * an inbox message. Deactivate undoes the subscriptions and stops both the rotation and any
 * pending log request.
 */
using System.Collections;
using System.Collections.Generic;
using BattleMechs.Client;
using BattleMechs.Client.Api.V1.Festival;
using BattleMechs.Client.ConfigData;
using BattleMechs.Client.Message;
using Game.Core;
using Game.Core.CoroutineRunning;
using Game.Inbox;
using Game.Localization;
using Game.Mail;
using GameUI;
using Scripts.Utils;
using UnityEngine;
using Game.Components.ClanWars;

public abstract class AbstractGatchaFestival : AbstractFestival, IMailSubscriber<HangarClientConnectionLost>, IMailSubscriber<HangarClientStateChanged>
{
    /// <summary>
    /// Current rare winner read by listeners; set only by UpdateRareWinner and cleared on Activate.
    /// </summary>
    public DropItem RareDropItem { get; private set; }
    
    private Coroutine _updateRareWinnerCoroutine;
    /// <summary>
    /// Becomes true once the in-order pass reaches the last list entry; after that, entries are
    /// picked by Random.Range.
    /// </summary>
    private bool _winnersLogRandom;
    /// <summary>
    /// Bounds in seconds for the random pause between two winner updates.
    /// </summary>
    private const float MIN_UPDATE_INTERVAL = 10;
    private const float MAX_UPDATE_INTERVAL = 14;
    /// <summary>
    /// Handle of the in-flight drop-log request; released on success, on failure or in Deactivate.
    /// </summary>
    private Holder _winnersLogHolder;
    private List<DropItem> _rareDropList = new List<DropItem>();
    
    /// <summary>
    /// Fallback links used by GetSocialLink when the server parameters carry no festival link.
    /// </summary>
    private const string _defaultLinkRu = @"http://vk.com/examplegame";
    private const string _defaultLinkJa = @"https://line.me/R/ti/p/%40example";
    private const string _defaultLinkEn = @"https://facebook.com/example.game/";

    protected AbstractGatchaFestival()
    {}
    
    public override void Activate()
    {
        // Drops a winner left over from an earlier activation.
        RareDropItem = null;
        Player.playerLevelUpEvent += OnPlayerLevelUp;
        Player.playerLoadedEvent += OnPlayerLoaded;
        // If the player loaded before the subscription above, the event will not fire again, so
        // the fetch runs now.
        if (Player.isLoaded)
        {
            OnPlayerLoaded();
        }
        MailMessenger.Subscribe<HangarClientConnectionLost>(this);
        MailMessenger.Subscribe<HangarClientStateChanged>(this);
    }

    public override void Deactivate()
    {
        StopCoroutines();
        Player.playerLevelUpEvent -= OnPlayerLevelUp;
        Player.playerLoadedEvent -= OnPlayerLoaded;
        StopUpdateRareWinnerCoroutine();
        // Releases a drop-log request still in flight so its callbacks no longer touch this
        // festival.
        Holder.SafeRelease(ref _winnersLogHolder);
        MailMessenger.Unsubscribe<HangarClientConnectionLost>(this);
        MailMessenger.Unsubscribe<HangarClientStateChanged>(this);
    }

    public override void Apply(FestivalParamsMessage serverFestivalInfo)
    {
        // Base state is applied before the coroutines restart, so they see the new server
        // parameters.
        base.Apply(serverFestivalInfo);
        StartCoroutines();
    }

    private void OnPlayerLoaded()
    {
        TryFetchDropLog();
    }
    
    private void OnPlayerLevelUp()
    {
        // A level-up only retries while no rotation runs, for example after an empty log or a
        // failed fetch.
        if (_updateRareWinnerCoroutine == null)
        {
            TryFetchDropLog();
        }
    }

    private void TryFetchDropLog()
    {
        // Both conditions must hold; otherwise nothing is fetched until the next load, level-up or
        // READY state.
        if (MenuContext.FestivalManager.IsAvailable && ApplicationContext.HangarClient.Connected)
        {
            FetchRareDropLog();    
        }
    }
    
    protected override void ShowAnnounce()
    {
        // Each popup is shown at most once, tracked by its Viewed flag, and only while the manager
        // is available.
        if (!IsAnnounceViewed && MenuContext.FestivalManager.IsAvailable)
        {
            FestivalPopupFactory.Create(new FestivalPopupAnnouncementNotification(FestivalPopupMode.Announcement));
            IsAnnounceViewed = true;
        }
    }

    protected override void ShowBegin()
    {
        if (!IsBeginViewed && MenuContext.FestivalManager.IsAvailable)
        {
            FestivalPopupFactory.Create(new FestivalPopupStartNotification(FestivalPopupMode.Start));
            IsBeginViewed = true;
        }
    }

    protected override void ShowEndWarning()
    {
        if (!IsEndWarningViewed && IsActive() && MenuContext.FestivalManager.IsAvailable)
        {
            FestivalPopupFactory.Create(new FestivalPopupNotification(FestivalPopupMode.Finish));
            IsEndWarningViewed = true;
        }
    }

    /// <summary>
    /// Opens count chests of the given type. On success the reward is applied to the wallet before
    /// the caller's callback runs, so the caller already sees updated balances. The returned holder
    /// lets the caller release the request.
    /// </summary>
    public Holder OpenChest(
        System.Action<PlayerRewardMessage> OnSuccess
        , ErrorCallback OnError
        , string type
        , int count = 1)
    {
        var holder = RestApiClient.FestivalResource.OpenNormalChest(
            type
            , count
            , rewardMessage =>
            {
                MenuContext.Wallet.Apply(rewardMessage);
                OnSuccess?.Invoke(rewardMessage);
            }
            , (status, code, message) =>
            {
                // A settings mismatch triggers a refetch of server settings; the caller still
                // receives the error and decides whether to retry.
                if (code == ResponseError.MECHS_SERVERSETTINGS_NOT_EQUALS)
                {
                    MenuContext.FestivalManager.FetchServerSettings();
                }
                OnError?.Invoke(status, code, message);
            }
        );
        return holder;
    }
    
    /// <summary>
    /// Unlike the open calls, reading chest settings leaves the wallet untouched.
    /// </summary>
    public Holder GetAllChestsSettings(
        System.Action<ChestSettingsWithTypeList> OnSuccess
        , ErrorCallback OnError)
    {
        var holder = RestApiClient.FestivalResource.GetAllChestsSettings(
            allRewardMessage =>
            {
                OnSuccess?.Invoke(allRewardMessage);
            }
            , (status, code, message) =>
            {
                if (code == ResponseError.MECHS_SERVERSETTINGS_NOT_EQUALS)
                {
                    MenuContext.FestivalManager.FetchServerSettings();
                }
                OnError?.Invoke(status, code, message);
            }
        );
        return holder;
    }
    
    /// <summary>
    /// Same flow as OpenChest, but uses the gold-chest endpoint, which takes no chest type.
    /// </summary>
    public Holder OpenGoldChest(
        System.Action<PlayerRewardMessage> OnSuccess
        , ErrorCallback OnError
        , int count = 1)
    {
        var holder = RestApiClient.FestivalResource.OpenGoldChest(
            count
            , rewardMessage =>
            {
                MenuContext.Wallet.Apply(rewardMessage);
                OnSuccess?.Invoke(rewardMessage);
            }
            , (status, code, message) =>
            {
                if (code == ResponseError.MECHS_SERVERSETTINGS_NOT_EQUALS)
                {
                    MenuContext.FestivalManager.FetchServerSettings();
                }
                OnError?.Invoke(status, code, message);
            }
        );
        return holder;
    }
    
    public Holder GetRewardHistory(
        System.Action<AllRewardMessage> OnSuccess
        , ErrorCallback OnError )
    {
        var holder = RestApiClient.FestivalResource.GetRewardHistory(
            rewardHistoryMessage =>
            {
                OnSuccess?.Invoke(rewardHistoryMessage);
            }
            , (status, code, message) =>
            {
                if (code == ResponseError.MECHS_SERVERSETTINGS_NOT_EQUALS)
                {
                    MenuContext.FestivalManager.FetchServerSettings();
                }
                OnError?.Invoke(status, code, message);
            }
        );
        return holder;
    }

    public void UpdateEquipment()
    {
        // Equipment loads only after the garage load succeeds; a failure in either step shows the
        // no-connection popup.
        Player.garage.Load(() => {
            Player.equipment.LoadEquipment(null,  info => ErrorPopup.CreateNoConnection(null));
        }, info => ErrorPopup.CreateNoConnection(null));
    }
    
    public Holder GetClanFestivalInfo(System.Action<FestivalInfo> onSuccess, ErrorCallback onError)
    {
        // The request is keyed by this festival's Id.
        var holder = RestApiClient.ClanResource.GetFestivalInfo(
            Id
            , info =>
            {
                onSuccess?.Invoke(info);
            }
            , (status, code, message) =>
            {
                if (code == ResponseError.MECHS_SERVERSETTINGS_NOT_EQUALS)
                {
                    MenuContext.FestivalManager.FetchServerSettings();
                }

                onError?.Invoke(status, code, message);
            }
        );
        return holder;
    }

    public Holder ClanDonateFunds(int count, System.Action<FestivalInfo> onSuccess, ErrorCallback onError)
    {
        // Sends this festival's currency type as a string, together with the donated amount.
        var holder = RestApiClient.ClanResource.DonateFunds(
            Id
            , CurrencyId.ToString()
            , count
            , info =>
            {
                // Refreshes the player's light info so the spent currency is reflected before the
                // caller is notified.
                Player.LoadLightInfo();
                onSuccess?.Invoke(info);
            }
            , (status, code, message) =>
            {
                if (code == ResponseError.MECHS_SERVERSETTINGS_NOT_EQUALS)
                {
                    MenuContext.FestivalManager.FetchServerSettings();
                }

                onError?.Invoke(status, code, message);
            }
        );
        return holder;
    }
    
    private void FetchRareDropLog()
    {
        // The response replaces the whole list; the old rotation is stopped before a new one
        // starts, so at most one runs, and an empty list leaves the rotation stopped.
        _winnersLogHolder = RestApiClient.FestivalResource.GetRareDropLog(
            rareDropMessage =>
            {
                _rareDropList = rareDropMessage.list;
                StopUpdateRareWinnerCoroutine();
                if (_rareDropList.Count > 0)
                {
                    StartUpdateRareWinnerCoroutine();
                }
                Holder.SafeRelease(ref _winnersLogHolder);
            }
            , (status, code, message) =>
            {
                Holder.SafeRelease(ref _winnersLogHolder);
            }
            );
    }
    
    private void StartUpdateRareWinnerCoroutine()
    {
        _updateRareWinnerCoroutine = ApplicationContext.CoroutineRunner.Start(UpdateRareWinner());
    }

    private void StopUpdateRareWinnerCoroutine()
    {
        if (_updateRareWinnerCoroutine != null)
        {
            ApplicationContext.CoroutineRunner.Stop(_updateRareWinnerCoroutine);
            _updateRareWinnerCoroutine = null;
        }
    }

    private IEnumerator UpdateRareWinner()
    {
        // Starts at -1 so the first increment yields index 0.
        int ind = -1;
        // Reset on each start so a fresh list is first walked in order.
        _winnersLogRandom = false;
        while (true)
        {
            if (_winnersLogRandom)
            {
                // Once the in-order pass has finished, each update takes an index from
                // Random.Range instead.
                ind = Random.Range(0, _rareDropList.Count - 1);
            }
            else
            {
                ind++;
            }
            RareDropItem = _rareDropList[ind];
            MailMessenger.AddMessageToInbox(new FestivalRareWinnerUpdatedMailMessage(RareDropItem));
            // With three entries, the indexes run 0, 1, 2, then the flag is set and later picks
            // come from Random.Range.
            if (ind >= _rareDropList.Count - 1)
            {
                _winnersLogRandom = true;
            }
            // Float overload of Random.Range, so the pause is any value such as 11.3 seconds.
            var second = Random.Range(MIN_UPDATE_INTERVAL, MAX_UPDATE_INTERVAL);
            yield return new WaitForSeconds(second);
        }

    }

    public void MailReceived(HangarClientConnectionLost message)
    {
        // Only the rotation stops; the list and the current RareDropItem are kept.
        StopUpdateRareWinnerCoroutine();
    }

    public void MailReceived(HangarClientStateChanged message)
    {
        // Reaching READY refetches the log, which restarts the rotation if the log is non-empty.
        if (message.State == HangarClientState.READY)
        {
            TryFetchDropLog();
        }
    }

    public string GetSocialLink()
    {
        // A server-provided festival link wins; otherwise the link is chosen by language code,
        // with the third link as the default.
        if (Player.serverCustomParamsData.externalLinks != null &&
            Player.serverCustomParamsData.externalLinks.festivalLink != null)
        {
            return Player.serverCustomParamsData.externalLinks.festivalLink;            
        }
        else
        {
            switch (Localization.language)
            {
                case "ru":
                    return _defaultLinkRu;
                case "ja":
                    return _defaultLinkJa;
                default:
                    return _defaultLinkEn;
            }
        }
    }
}
