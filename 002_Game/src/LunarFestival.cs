/*
 * Client-side behaviour of a festival variant with currency "LUNAR_NY_COIN", normal and gold
 * chests, and a rotating rare-drop winner feed. Activate runs Init and subscribes to the player
 * level-up and load events; if the player is already loaded, it handles the load at once.
 * Deactivate undoes those subscriptions, stops the feed coroutine and releases the log request.
 * While the festival manager reports availability, FetchRareDropLog loads the rare-drop list and
 * restarts UpdateRareWinner, which sets RareDropItem and posts a mail message every 10 to 14
 * seconds. The REST wrappers refetch the festival server settings on FESTIVAL_ERROR before passing
 * the error on.
 */
using System;
using BattleMechs.Client;
using BattleMechs.Client.Api.V1.Festival;
using BattleMechs.Client.Message;
using BattleMechs.Utils;
using Game.Core;
using Game.Localization;
using Game.Mail;
using GameUI;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class LunarFestival : AbstractFestival
{
    /// <summary>
    /// Entry currently shown by the winner feed; it is null after Init until UpdateRareWinner sets
    /// one.
    /// </summary>
    public DropItem RareDropItem { get; private set; }

    /// <summary>
    /// Bounds in seconds for the random wait between winner-feed updates; each wait is a random
    /// float between them.
    /// </summary>
    const float MIN_UPDATE_INTERVAL = 10f;
    const float MAX_UPDATE_INTERVAL = 14f;

    const string _defaultLinkRu = "https://social.example/festival-ru";
    const string _defaultLinkJa = "https://social.example/festival-ja";
    const string _defaultLinkEn = "https://social.example/festival-en";

    Coroutine _updateRareWinnerCoroutine;
    /// <summary>
    /// False while UpdateRareWinner walks the list in order; true once the last entry has been
    /// shown, after which entries are picked at random.
    /// </summary>
    bool _winnersLogRandom;
    /// <summary>
    /// Rare-drop list from the latest successful GetRareDropLog response; each response replaces it
    /// as a whole instead of merging.
    /// </summary>
    List<DropItem> _rareDropList = new List<DropItem>();
    /// <summary>
    /// Handle of the pending rare-drop request; it is released in both callbacks and in Deactivate.
    /// </summary>
    Holder _winnersLogHolder;

    public override void Activate()
    {
        Init();
        Player.playerLevelUpEvent += OnPlayerLevelUp;
        Player.playerLoadedEvent += OnPlayerLoaded;
        // Activate can run after the player has finished loading, when the event has already
        // fired; calling the handler directly covers that case.
        if (Player.isLoaded)
        {
            OnPlayerLoaded();
        }
    }

    public override void Deactivate()
    {
        StopCoroutines();

        Player.playerLevelUpEvent -= OnPlayerLevelUp;
        Player.playerLoadedEvent -= OnPlayerLoaded;

        // The feed runs on ApplicationContext.CoroutineRunner, so it is stopped here through its
        // own handle.
        StopUpdateRareWinnerCoroutine();
        Holder.SafeRelease(ref _winnersLogHolder);
    }

    void Init()
    {
        CurrencyId = "LUNAR_NY_COIN";
        // Clears any winner left over from a previous activation.
        RareDropItem = null;
    }

    public override void Apply(FestivalParamsMessage serverFestivalInfo)
    {
        base.Apply(serverFestivalInfo);
        StartCoroutines();
    }

    void OnPlayerLoaded()
    {
        if (MenuContext.FestivalManager.IsAvailable)
        {
            FetchRareDropLog();
        }
    }

    void OnPlayerLevelUp()
    {
        // A level-up refetches only when no feed is running, so a running feed is not restarted on
        // every level.
        if (MenuContext.FestivalManager.IsAvailable && _updateRareWinnerCoroutine == null)
        {
            FetchRareDropLog();
        }
    }

    protected override void ShowAnnounce()
    {
        // Popups here also need FestivalManager.IsAvailable. While the festival is unavailable the
        // viewed flag stays unset, so the popup can still appear later.
        if (!IsAnnounceViewed && MenuContext.FestivalManager.IsAvailable)
        {
            FestivalInfoPopup.Create(FestivalInfoPopup.Mode.Announce);
            IsAnnounceViewed = true;
        }
    }

    protected override void ShowBegin()
    {
        if (!IsBeginViewed && MenuContext.FestivalManager.IsAvailable)
        {
            FestivalInfoPopup.Create(FestivalInfoPopup.Mode.Start);
            IsBeginViewed = true;
        }
    }

    protected override void ShowEndWarning()
    {
        if (!IsEndWarningViewed && IsActive() && MenuContext.FestivalManager.IsAvailable)
        {
            FestivalInfoPopup.Create(FestivalInfoPopup.Mode.Finish);
            IsEndWarningViewed = true;
        }
    }

    /// <summary>
    /// Opens count normal chests of the given type. The reward is applied to Player before
    /// OnSuccess runs, and either callback may be null.
    /// </summary>
    public Holder OpenChest(Action<PlayerRewardMessage> OnSuccess, ErrorCallback OnError, string type, int count = 1)
    {
        return RestApiClient.FestivalResource.OpenNormalChest(type, count,
            rewardMessage =>
            {
                Player.ApplyRewardMessage(rewardMessage);
                if (OnSuccess != null)
                {
                    OnSuccess(rewardMessage);
                }
            },
            (int status, ResponseError code, ErrorMessage message) =>
            {
                if (code == ResponseError.FESTIVAL_ERROR)
                {
                    MenuContext.FestivalManager.FetchServerSettings();
                }

                if (OnError != null)
                {
                    OnError(status, code, message);
                }
            });
    }

    /// <summary>
    /// Same flow as OpenChest but for the gold chest, which takes no type.
    /// </summary>
    public Holder OpenGoldChest(Action<PlayerRewardMessage> OnSuccess, ErrorCallback OnError, int count = 1)
    {
        return RestApiClient.FestivalResource.OpenGoldChest(count,
            rewardMessage =>
            {
                Player.ApplyRewardMessage(rewardMessage);
                if (OnSuccess != null)
                {
                    OnSuccess(rewardMessage);
                }
            },
            (int status, ResponseError code, ErrorMessage message) =>
            {
                if (code == ResponseError.FESTIVAL_ERROR)
                {
                    MenuContext.FestivalManager.FetchServerSettings();
                }

                if (OnError != null)
                {
                    OnError(status, code, message);
                }
            });
    }

    public Holder GetAllChestsSettings(Action<ChestSettingsWithTypeList> OnSuccess, ErrorCallback OnError)
    {
        // Chest settings are passed to the caller without caching.
        return RestApiClient.FestivalResource.GetAllChestsSettings(
            allRewardMessage =>
            {
                if (OnSuccess != null)
                {
                    OnSuccess(allRewardMessage);
                }
            },
            (int status, ResponseError code, ErrorMessage message) =>
            {
                if (code == ResponseError.FESTIVAL_ERROR)
                {
                    MenuContext.FestivalManager.FetchServerSettings();
                }

                if (OnError != null)
                {
                    OnError(status, code, message);
                }
            });
    }

    public Holder GetRewardHistory(Action<AllRewardMessage> OnSuccess, ErrorCallback OnError)
    {
        return RestApiClient.FestivalResource.GetRewardHistory(
            rewardHistoryMessage =>
            {
                if (OnSuccess != null)
                {
                    OnSuccess(rewardHistoryMessage);
                }
            },
            (int status, ResponseError code, ErrorMessage message) =>
            {
                if (code == ResponseError.FESTIVAL_ERROR)
                {
                    MenuContext.FestivalManager.FetchServerSettings();
                }

                if (OnError != null)
                {
                    OnError(status, code, message);
                }
            });
    }

    /// <summary>
    /// Reloads the garage, then the equipment once that succeeds; any failure shows the
    /// no-connection popup.
    /// </summary>
    public void UpdateEquipment()
    {
        Player.garage.Load(
            () =>
            {
                Player.equipment.LoadEquipment(null, info => ErrorPopup.CreateNoConnection());
            },
            info => ErrorPopup.CreateNoConnection()
        );
    }

    public Holder GetClanFestivalInfo(Action<FestivalInfo> onSuccess, ErrorCallback onError)
    {
        return RestApiClient.ClanResource.GetFestivalInfo(Id, info =>
        {
            if (onSuccess != null)
            {
                onSuccess(info);
            }
        }, (int status, ResponseError code, ErrorMessage message) =>
        {
            if (code == ResponseError.FESTIVAL_ERROR)
            {
                MenuContext.FestivalManager.FetchServerSettings();
            }

            if (onError != null)
            {
                onError(status, code, message);
            }
        });
    }

    public Holder ClanDonateFunds(int count, Action<FestivalInfo> onSuccess, ErrorCallback onError)
    {
        // Donates count units of CurrencyId to the clan for festival Id and refreshes light player
        // info before onSuccess runs.
        return RestApiClient.ClanResource.DonateFunds(Id, CurrencyId, count,
            info =>
            {
                Player.LoadLightInfo();
                if (onSuccess != null)
                {
                    onSuccess(info);
                }
            },
            (int status, ResponseError code, ErrorMessage message) =>
            {
                if (code == ResponseError.FESTIVAL_ERROR)
                {
                    MenuContext.FestivalManager.FetchServerSettings();
                }

                if (onError != null)
                {
                    onError(status, code, message);
                }
            });
    }

    void FetchRareDropLog()
    {
        // The holder is stored so Deactivate can release a request that is still in flight.
        _winnersLogHolder = RestApiClient.FestivalResource.GetRareDropLog(
            rareDropMessage =>
            {
                // The new list replaces the old one. Any running feed is then stopped, and a new
                // one starts again from the first entry. An empty list leaves no feed running, and
                // RareDropItem keeps its last value.
                _rareDropList = rareDropMessage.list;
                StopUpdateRareWinnerCoroutine();
                if (_rareDropList.Count > 0)
                {
                    _updateRareWinnerCoroutine = ApplicationContext.CoroutineRunner.Start(UpdateRareWinner());
                }
                // Released after use, so _winnersLogHolder is null whenever no request is pending.
                Holder.SafeRelease(ref _winnersLogHolder);
            },
            (status, code, msg) =>
            {
                // On failure, the old list and any running feed stay unchanged.
                Holder.SafeRelease(ref _winnersLogHolder);
            }
        );
    }

    void StopUpdateRareWinnerCoroutine()
    {
        // The handle is reset to null because OnPlayerLevelUp checks for null to know that no feed
        // is running.
        if (_updateRareWinnerCoroutine != null)
        {
            ApplicationContext.CoroutineRunner.Stop(_updateRareWinnerCoroutine);
            _updateRareWinnerCoroutine = null;
        }
    }

    IEnumerator UpdateRareWinner()
    {
        // Starts at -1 so the first increment shows index 0.
        var ind = -1;
        _winnersLogRandom = false;
        while (true)
        {
            if (_winnersLogRandom)
            {
                ind = UnityEngine.Random.Range(0, _rareDropList.Count);
            }
            else
            {
                ind++;
            }

            // With 3 entries, indexes 0, 1 and 2 are shown in order. After index 2 the random flag
            // is set, and later picks come from Random.Range(0, 3), which excludes 3. The list
            // must be non-empty, which FetchRareDropLog checks before starting the feed.
            RareDropItem = _rareDropList[ind];
            // Each update posts a mail message carrying the entry, so the change reaches listeners
            // through the mail inbox.
            MailMessenger.AddMessageToInbox(new FestivalRareWinnerUpdatedMailMessage(RareDropItem));
            if (ind >= _rareDropList.Count - 1)
            {
                _winnersLogRandom = true;
            }

            // Waits 10 to 14 seconds before the next entry; the loop runs until the coroutine is
            // stopped.
            var second = UnityEngine.Random.Range(MIN_UPDATE_INTERVAL, MAX_UPDATE_INTERVAL);
            yield return new WaitForSeconds(second);
        }
    }

    /// <summary>
    /// A server-provided link takes priority. Otherwise "ru" and "ja" get their own defaults, and
    /// any other language gets the English one.
    /// </summary>
    public string GetSocialLink()
    {
        if (Player.serverCustomParamsData.externalLinks != null && Player.serverCustomParamsData.externalLinks.festivalLink != null)
        {
            return Player.serverCustomParamsData.externalLinks.festivalLink;
        }

        switch (Localization.language)
        {
            case "ru": return _defaultLinkRu;
            case "ja": return _defaultLinkJa;
            default: return _defaultLinkEn;
        }
    }
}
