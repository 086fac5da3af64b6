/*
 * Tracks a gacha festival's gold-chest count, wraps the festival chest and reward-history
 * requests, and runs a rare-drop winners feed. Activate hooks the player load and level-up events
 * and the hangar-client mail, and each of these can call TryFetchDropLog. That method requests the
 * rare-drop log only when festivals are available and the hangar client is connected. A non-empty
 * log restarts a coroutine that publishes one entry at a time, as RareDropItem and as a mail
 * message, every 10 to 14 seconds. Apply stores the server's gold-chest count, chest-opening
 * replies overwrite it when they carry chest settings, and Deactivate must undo everything
 * Activate set up.
 */
using System.Collections;
using System.Collections.Generic;
using BattleMechs.Client;
using BattleMechs.Client.Message;
using Game.Core;
using Game.Mail;
using Scripts.Utils;
using UnityEngine;

public abstract class AbstractGachaFestival : AbstractFestival, IMailSubscriber<HangarClientConnectionLost>, IMailSubscriber<HangarClientStateChanged>
{
    /// <summary>
    /// Entry last published by the winners coroutine; Activate resets it to null, and it keeps its
    /// value after the coroutine stops.
    /// </summary>
    public DropItem RareDropItem { get; private set; }

    /// <summary>
    /// Handle of the running winners coroutine, or null when none runs; OnPlayerLevelUp uses null
    /// to decide whether to refetch.
    /// </summary>
    private Coroutine _updateRareWinnerCoroutine;

    /// <summary>
    /// Set once the coroutine has walked to the last entry of the list; from then on entries are
    /// picked at random.
    /// </summary>
    private bool _winnersLogRandom;

    private List<DropItem> _rareDropList = new List<DropItem>();

    /// <summary>
    /// Bounds in seconds for the random pause between two published winners.
    /// </summary>
    private const float MIN_UPDATE_INTERVAL = 10.0f;
    private const float MAX_UPDATE_INTERVAL = 14.0f;

    /// <summary>
    /// Pending rare-drop-log request; released when its reply or error arrives, and in Deactivate.
    /// </summary>
    private Holder _winnersLogHolder;

    protected AbstractGachaFestival()
    {
    }

    public override void Activate()
    {
        RareDropItem = null;
        Player.playerLevelUpEvent += OnPlayerLevelUp;
        Player.playerLoadedEvent += OnPlayerLoaded;

        // A player loaded before activation will not raise the load event again, so the fetch runs
        // now.
        if (Player.isLoaded) { OnPlayerLoaded(); }

        MailMessenger.Subscribe<HangarClientConnectionLost>(this);
        MailMessenger.Subscribe<HangarClientStateChanged>(this);
    }

    public override void Deactivate()
    {
        // Everything subscribed or started in Activate is undone here; a missed unsubscribe would
        // keep this instance alive through the static events. The timers stop last: at the end
        // of the game the application context (its coroutine runner) may have ended first.
        Player.playerLevelUpEvent -= OnPlayerLevelUp;
        Player.playerLoadedEvent -= OnPlayerLoaded;
        StopUpdateRareWinnerCoroutine();
        Holder.SafeRelease(ref _winnersLogHolder);
        MailMessenger.Unsubscribe<HangarClientConnectionLost>(this);
        MailMessenger.Unsubscribe<HangarClientStateChanged>(this);
        StopCoroutines();
    }

    public override void Apply(FestivalParamsMessage serverFestivalInfo)
    {
        base.Apply(serverFestivalInfo);
        // This count alone drives IsSuperGameOpen until a chest reply updates it.
        _goldChestCount = serverFestivalInfo.goldChestsAvailable;
        StartCoroutines();
    }

    private void OnPlayerLoaded()
    {
        TryFetchDropLog();
    }

    private void OnPlayerLevelUp()
    {
        // A level-up refetches only while no feed is running, for example after an empty log or a
        // fetch skipped at a lower level.
        if (_updateRareWinnerCoroutine == null)
        {
            TryFetchDropLog();
        }
    }

    private void TryFetchDropLog()
    {
        // When either check fails nothing is requested; a later level-up or a READY hangar state
        // tries again.
        if (MenuContext.FestivalManager.IsAvailable && ApplicationContext.HangarClient.Connected)
        {
            FetchRareDropLog();
        }
    }

    private int _goldChestCount;

    public bool IsSuperGameOpen()
    {
        // Any positive last known gold-chest count counts as open; zero or a negative value counts
        // as closed.
        return _goldChestCount > 0;
    }

    /// <summary>
    /// Opens count normal chests of the given type; the returned holder tracks the request.
    /// </summary>
    public Holder OpenChest(System.Action<PlayerRewardMessage> OnSuccess, ErrorCallback OnError, string type, int count = 1)
    {
        var holder =  RestApiClient.FestivalResource.OpenNormalChest(type, count, rewardMessage =>
        {
            // The reward reaches the wallet before OnSuccess runs, so the caller's callback runs
            // after the wallet update.
            MenuContext.Wallet.Apply(rewardMessage);
            var chestSettingsList = rewardMessage.chestSettingsMessage;
            if(null != chestSettingsList)
            {
                // A reply without chest settings leaves the gold-chest count unchanged.
                _goldChestCount = chestSettingsList.goldChests;
            }
            if(null != OnSuccess)
            {
                OnSuccess(rewardMessage);
            }
        }, (status, code, message) =>
        {

            // On this error code the festival settings are refetched from the server, and the
            // error is still passed to the caller.
            if (code == ResponseError.FESTIVAL_WRONG_STATUS)
            {
                MenuContext.FestivalManager.FetchServerSettings();
            }

            if (null != OnError)
            {
                OnError(status, code, message);
            }
        });

        return holder;
    }

    /// <summary>
    /// Success passes the settings through unchanged; only the error path adds the settings
    /// refetch.
    /// </summary>
    public Holder GetAllChestsSettings(System.Action<ChestSettingsWithTypeList> OnSuccess, ErrorCallback OnError)
    {
        var holder =  RestApiClient.FestivalResource.GetAllChestsSettings(allRewardMessage =>
        {
            if(null != OnSuccess)
            {
                OnSuccess(allRewardMessage);
            }
        }, (status, code, message) =>
        {
            if (code == ResponseError.FESTIVAL_WRONG_STATUS)
            {
                MenuContext.FestivalManager.FetchServerSettings();
            }

            if (null != OnError)
            {
                OnError(status, code, message);
            }
        });

        return holder;
    }

    public Holder OpenGoldChest(System.Action<PlayerRewardMessage> OnSuccess, ErrorCallback OnError, int count = 1)
    {
        // Same flow as OpenChest but for gold chests, with SafeInvoke in place of the explicit
        // null checks.
        var holder =  RestApiClient.FestivalResource.OpenGoldChest(count, rewardMessage =>
            {
                MenuContext.Wallet.Apply(rewardMessage);
                var chestSettingsList = rewardMessage.chestSettingsMessage;
                if(null != chestSettingsList)
                {
                    _goldChestCount = chestSettingsList.goldChests;
                }
                OnSuccess.SafeInvoke(rewardMessage);
            }, (status, code, message) =>
            {
                if (code == ResponseError.FESTIVAL_WRONG_STATUS)
                {
                    MenuContext.FestivalManager.FetchServerSettings();
                }

                OnError.SafeInvoke(status, code, message);
            });

        return holder;
    }

    public Holder GetRewardHistory(System.Action<AllRewardMessage> OnSuccess, ErrorCallback OnError)
    {
        var holder = RestApiClient.FestivalResource.GetRewardHistory(rewardHistoryMessage =>
            {
                OnSuccess.SafeInvoke(rewardHistoryMessage);
            }, (status, code, message) =>
            {
                if (code == ResponseError.FESTIVAL_WRONG_STATUS)
                {
                    MenuContext.FestivalManager.FetchServerSettings();
                }

                OnError.SafeInvoke(status, code, message);
            });

        return holder;
    }

    /// <summary>
    /// Reloads the garage and, once it has loaded, the equipment; a critical error in either step
    /// shows the no-connection popup.
    /// </summary>
    public void UpdateEquipment()
    {
        Player.garage.Load(() =>
            {
                Player.equipment.LoadEquipment(null, criticalError =>
                {
                    GameUI.ErrorPopup.CreateNoConnection(null);
                });
            },
            criticalError =>
            {
                GameUI.ErrorPopup.CreateNoConnection(null);
            });
    }

    private void FetchRareDropLog()
    {
        _winnersLogHolder = RestApiClient.FestivalResource.GetRareDropLog(rareDropMessage =>
            {
                _rareDropList = rareDropMessage.list;

                // Stopping before restarting keeps at most one feed running and makes the new one
                // begin at the first entry in order.
                StopUpdateRareWinnerCoroutine();

                // An empty log leaves the feed stopped, because the coroutine indexes into the
                // list.
                if (_rareDropList.Count > 0)
                {
                    StartUpdateRareWinnerCoroutine();
                }

                Holder.SafeRelease(ref _winnersLogHolder);
            },
            (status, code, message) =>
            {
                Holder.SafeRelease(ref _winnersLogHolder);
            });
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
        // Starts at -1 so the first increment gives index 0. With 3 entries, indices 0, 1 and 2
        // are published in order; after index 2 random mode is set, and each later pick falls in
        // [0, 3).
        int ind = -1;
        _winnersLogRandom = false;

        while (true)
        {
            if (_winnersLogRandom)
            {
                // The int overload of Random.Range excludes the upper bound, so the index stays
                // inside the list.
                ind = UnityEngine.Random.Range(0, _rareDropList.Count);
            }
            else
            {
                ind++;
            }

            RareDropItem = _rareDropList[ind];

            // Each published entry is also posted as a mail message for subscribers.
            MailMessenger.AddMessageToInbox(new FestivalRareWinnerUpdatedMailMessage(RareDropItem));

            // Checked after publishing, so the last entry is shown once in order before random
            // picking begins.
            if (ind >= _rareDropList.Count - 1)
            {
                _winnersLogRandom = true;
            }

            // The float overload includes both bounds, giving a pause of 10 to 14 seconds.
            float second = UnityEngine.Random.Range(MIN_UPDATE_INTERVAL, MAX_UPDATE_INTERVAL);
            yield return new WaitForSeconds(second);
        }
    }

    public void MailReceived(HangarClientConnectionLost message)
    {
        // A lost connection only stops the feed; the list and RareDropItem are kept until the next
        // fetch.
        StopUpdateRareWinnerCoroutine();
    }

    public void MailReceived(HangarClientStateChanged message)
    {
        // Reaching READY refetches the log, which restarts the feed if the log has entries.
        if (message.State == HangarClientState.READY)
        {
            TryFetchDropLog();
        }
    }

    /// <summary>
    /// Per-language default community links, used only when the server sends no festival link.
    /// </summary>
    private const string _defaultLinkRu = "http://vk.com/festival_community";
    private const string _defaultLinkJa = "https://line.me/R/ti/p/%40festival_community";
    private const string _defaultLinkEn = "https://facebook.com/festival.community/";

    /// <summary>
    /// Приоритет ССЫЛКИ:
    /// 1). serverCustomParamsData > externalLinks > festivalLink
    /// 2). язык локализации + хардкод
    /// </summary>
    public string GetSocialLink()
    {
        // The English default covers every language other than ru and ja.
        var link = _defaultLinkEn;

        // Only a null server link falls back to the language default; an empty string is returned
        // as is.
        if (Player.serverCustomParamsData.externalLinks != null &&
            Player.serverCustomParamsData.externalLinks.festivalLink != null)
        {
            link = Player.serverCustomParamsData.externalLinks.festivalLink;
        }
        else
        {
            switch (Game.Localization.Localization.language)
            {
                case "ru":
                    link = _defaultLinkRu;
                    break;
                case "ja":
                    link = _defaultLinkJa;
                    break;
            }
        }

        return link;
    }
}
