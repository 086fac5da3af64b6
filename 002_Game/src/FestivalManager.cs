/*
 * Service that fetches festival settings when the player loads or levels up, and keeps one
 * festival object per server festival id. Apply updates existing festivals by id and creates,
 * applies and activates new ones; only the PERMA_GACHA type is built, and other types are skipped.
 * Lookups find festivals by type, id, currency, activity or expiry. End unhooks the events,
 * deactivates and clears all festivals, and releases the pending requests.
 */
using System.Collections.Generic;
using BattleMechs.Client;
using BattleMechs.Client.Message;
using Festivals;
using Game;
using Game.Core;
using Game.Inbox;

public class FestivalManager : Service
{
    public bool IsReady
    {
        // Settings stay null until the first successful fetch; the properties built on them treat
        // that as off or zero.
        get { return _settings != null; }
    }

    public bool IsPreloaderEnabled
    {
        get { return IsReady && _settings.preLoaderEnabled; }
    }

    public bool IsPreloaderIconsAndTextEnabled
    {
        get { return IsReady && _settings.preLoaderIconsAndTextEnabled; }
    }

    private FestivalClientSettings _settings;
    private Holder _settingsHolder;

    private List<AbstractFestival> _festivals = new List<AbstractFestival>();

    /// <summary>
    /// Zero when settings or the chest price are missing.
    /// </summary>
    public long OpenChestPrice
    {
        get
        {
            if (!IsReady || _settings.festivalChestPrice == null)
            {
                return 0;
            }
            return _settings.festivalChestPrice.value;
        }
    }

    public FestivalManager()
    {
    }

    public override void Begin()
    {
        Player.playerLoadedEvent += FetchServerSettings;
        Player.playerLevelUpEvent += FetchServerSettings;

        // Covers a player loaded before Begin, whose load event has already fired.
        if (Player.isLoaded) { FetchServerSettings(); }
    }

    public override void End()
    {
        Player.playerLoadedEvent -= FetchServerSettings;
        Player.playerLevelUpEvent -= FetchServerSettings;

        foreach (var festival in _festivals)
        {
            festival.Deactivate();
        }
        _festivals.Clear();

        Holder.SafeRelease(ref _settingsHolder);
        Holder.SafeRelease(ref _compensationHolder);
    }

    public bool IsAvailable
    {
        get
        {
            // Without settings nothing is available; otherwise the player's level must reach the
            // configured starting level.
            if (_settings == null)
                return false;

            return _settings.festivalFromLevel <= Player.level;
        }
    }

    public bool IsCurrencyActive(Price.CurrencyType currencyId)
    {
        var festival = _festivals.Find(f => f.CurrencyId == currencyId && f.IsActive());
        return festival != null;
    }

    public T GetFestival<T>() where T : AbstractFestival
    {
        // Returns the first festival of type T in insertion order, active or not, or null when
        // there is none.
        var festival = _festivals.Find(f => f is T);
        return festival as T;
    }

    public T GetActiveFestival<T>() where T : AbstractFestival
    {
        var festival = _festivals.Find(f => f is T && f.IsActive());
        // The cast cannot fail, because Find returns either null or an instance of T.
        return (T)festival;
    }

    public T GetLastExpiredFestival<T>() where T : AbstractFestival
    {
        // FindLast picks the most recently added expired festival of type T.
        var festival = _festivals.FindLast(f => f is T && f.IsExpired());
        return (T)festival;
    }

    public bool IsFestivalActive<T>() where T : AbstractFestival
    {
        var festival = GetFestival<T>();
        return festival != null && festival.IsActive();
    }


    public void FetchServerSettings()
    {
        // No error callback is given, so a failed fetch never reaches Apply and the previous
        // settings stay in place.
        _settingsHolder = RestApiClient.FestivalResource.GetSettings(settings =>
            {
                Apply(settings);
            }, null);
    }

    private void Apply(FestivalClientSettings settings)
    {
        // A null reply also keeps the previous settings.
        if (settings == null) { return; }

        _settings = settings;

        foreach (var info in _settings.festivals)
        {
            // Matching by id makes a repeated id update the existing object instead of adding a
            // duplicate.
            AbstractFestival festival = FindById(info.id);
            if (festival != null)
            {
                festival.Apply(info);
                continue;
            }

            festival = CreateByInfo(info);
            if (festival == null) { continue; }

            _festivals.Add(festival);
        }

        // Runs after every applied settings reply, including replies that only update existing
        // festivals.
        MenuContext.FestivalPopupsNotificationService.TryShowPopups();
    }

    public AbstractFestival FindById(string id)
    {
        // Null or empty ids never match.
        if (string.IsNullOrEmpty(id)) { return null; }

        AbstractFestival festival = _festivals.Find(f => id.Equals(f.Id));
        return festival;
    }

    private AbstractFestival CreateByInfo(FestivalParamsMessage info)
    {
        AbstractFestival festival;

        if ("PERMA_GACHA".Equals(info.type))
        {
            festival = new GachaFestival();
        }
        else
        {
            return null;
        }

        // The server data is applied before Activate hooks the events, so a fetch triggered during
        // activation already has the festival's settings.
        festival.Apply(info);
        festival.Activate();
        return festival;
    }

    public void SilentlyLoadCompensationAndShowPopup(FestivalPopupBeforeCompensationNotification notification)
    {
        // The stored holder lets End release the request; the popup gets the fetched items
        // together with the notification's currency value and id.
        _compensationHolder = FetchFestivalEndCompensasion(notification.HistoryId, history =>
            {
                GameUI.FestivalCompensationPopup.Create(history.items, notification.CurrencyValue, notification.Id);
            }, null);
    }

    private Holder _compensationHolder;
    public Holder FetchFestivalEndCompensasion(string id, System.Action<AllRewardMessage> onSuccess, ErrorCallback onFail)
    {
		return RestApiClient.FestivalResource.GetFestivalEndCompensation(id, onSuccess, onFail);
    }

    /// <summary>
    /// The same per-language defaults as the gacha festival's, used when the server sends no
    /// festival link.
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
        var link = _defaultLinkEn;

        // Only a null server link falls back; an empty one is returned as is.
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
