/*
 * Client-side behaviour of a festival variant whose currency is "PUMPKIN". It shows one-time
 * announce, start and finish popups, wraps the festival and clan REST calls, and picks a social
 * link. Activate runs Init, which starts the reward-list and reward-history fetches only while the
 * festival is active and keeps their holders; Deactivate stops coroutines and releases those
 * holders. Apply hands the server parameters to the base class, reads the ghost flag and only then
 * starts coroutines. Every REST wrapper handles errors the same way: a FESTIVAL_ERROR code
 * triggers a refetch of the festival server settings before the caller's error callback runs.
 */
using System;
using BattleMechs.Client;
using UnityEngine;
using Game.Core;
using GameUI;
using Game.Localization;
using BattleMechs.Utils;
using BattleMechs.Client.Api.V1.Festival;
using BattleMechs.Client.Message;

public class HalloweenFestival : AbstractFestival
{
    /// <summary>
    /// Last reward list received by GetAllReward; it stays null until that request succeeds.
    /// </summary>
    public AllRewardMessage _allReward;
    public PlayerRewardHistoryMessage _rewardHistory;

    public bool IsGhostEnabled { get; private set; }
    public bool IsNightSkyEnabled { get; private set; }

    private const string _defaultLinkRu = "https://social.example/festival-ru";
    private const string _defaultLinkJa = "https://social.example/festival-ja";
    private const string _defaultLinkEn = "https://social.example/festival-en";

    /// <summary>
    /// Holders for the requests Init starts, kept so Deactivate can hand them to
    /// Holder.SafeRelease.
    /// </summary>
    Game.Core.Holder _historyHolder;
    Game.Core.Holder _allRewardHolder;

    public override void Activate()
    {
        Init();
    }

    public override void Deactivate()
    {
        StopCoroutines();

        Holder.SafeRelease(ref _allRewardHolder);
        Holder.SafeRelease(ref _historyHolder);
    }
    public override void Apply(FestivalParamsMessage serverFestivalInfo)
    {
        base.Apply(serverFestivalInfo);
        // The ghost flag is read after base.Apply, and StartCoroutines runs last, once the base
        // parameters and this flag are both set.
        IsGhostEnabled = serverFestivalInfo.ghostsEnabled;
        StartCoroutines();
    }

    protected override void ShowAnnounce()
    {
        // Each popup shows at most once: the viewed flag is set right after the popup is created,
        // so later calls do nothing.
        if (!IsAnnounceViewed)
        {
            FestivalInfoPopup.Create(FestivalInfoPopup.Mode.Announce);
            IsAnnounceViewed = true;
        }
    }

    protected override void ShowBegin()
    {
        if (!IsBeginViewed)
        {
            FestivalInfoPopup.Create(FestivalInfoPopup.Mode.Start);
            IsBeginViewed = true;
        }
    }

    protected override void ShowEndWarning()
    {
        // The finish warning also needs IsActive(), so it is skipped once the festival is no
        // longer active.
        if (!IsEndWarningViewed && IsActive())
        {
            FestivalInfoPopup.Create(FestivalInfoPopup.Mode.Finish);
            IsEndWarningViewed = true;
        }
    }

    /// <summary>
    /// Opens count chests, one by default. On success the reward is applied to Player before
    /// OnSuccess runs, so the caller already sees the updated player state. Either callback may be
    /// null, and the returned Holder is the request handle.
    /// </summary>
    public Holder OpenChest(Action<PlayerRewardMessage> OnSuccess, ErrorCallback OnError, int count = 1)
    {
        return RestApiClient.FestivalResource.OpenChest(count,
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
                // A festival-specific error means the local festival settings may be stale, so
                // they are refetched first; the caller's OnError still runs afterwards.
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

    public Holder GetAllReward(Action<AllRewardMessage> OnSuccess, ErrorCallback OnError)
    {
        return RestApiClient.FestivalResource.GetAllReward(
            allRewardMessage =>
            {
                // The result is cached before the callback runs, so GetAllReward(null, null) in
                // Init still fills _allReward.
                _allReward = allRewardMessage;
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
        // Unlike GetAllReward, this result is passed on without being cached.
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
    /// Reloads the garage and, only after that succeeds, the equipment; a failure in either step
    /// shows the no-connection popup. No holder is returned, so the caller cannot release these
    /// requests.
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
        // Queries clan festival data for this festival's Id.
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
        // Donates count units of CurrencyId, which Init sets to "PUMPKIN", to the clan. On success
        // Player.LoadLightInfo runs before onSuccess.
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

    /// <summary>
    /// A festivalLink from the server custom params takes priority over the built-in defaults.
    /// Without it the language code decides: "ru" and "ja" each have their own link, and any other
    /// language, unknown ones included, falls back to the English link.
    /// </summary>
    public string GetSocialLink()
    {
        if (Player.serverCustomParamsData.externalLinks != null && Player.serverCustomParamsData.externalLinks.festivalLink != null)
        {
            return Player.serverCustomParamsData.externalLinks.festivalLink;
        }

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

    void Init()
    {
        // The currency is set on every activation, even when the festival is not active, so
        // ClanDonateFunds has a currency after Activate.
        CurrencyId = "PUMPKIN";

        // Both fetches pass null callbacks; GetAllReward still caches the reward list itself.
        if (IsActive())
        {
            _allRewardHolder = GetAllReward(null, null);
            _historyHolder = GetRewardHistory(null, null);
        }
    }
}
