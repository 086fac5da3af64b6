/*
 * Tracks whether the birthday event is running and turns its mail into popups. On Start, or once
 * the player loads, it compares server time with the event window from server custom params. It
 * stores the result in PlayerPrefs, and backgrounds and logos read it through Active. It listens
 * for app life-cycle mail and subscribes to birthday and reward mail only while the app is in the
 * menu. Social-network data and match-reward data are built lazily and kept in static fields.
 */
using BattleMechs.Client.Message;

using Game.Mail;

using UnityEngine;

using Game;

public class BirthdayController : MonoBehaviour,
    IMailSubscriber<AppLifeCycleStateChanged>,
    IMailSubscriber<BirthdayMailMessage>,
    IMailSubscriber<RewardMailMessage> {
    /// <summary>
    /// PlayerPrefs key whose int value keeps the event flag between sessions.
    /// </summary>
    private const string PPKey = "IS_BIRTHDAY";

    /// <summary>
    /// Built on first access through the static properties below and then reused, so later changes
    /// to server params are not read again.
    /// </summary>
    private static BirthdaySocialNetworkData _socialNetwork;
    private static BirthdayMatchReward _matchReward;

    /// <summary>
    /// Server-time difference to the event end, divided by 1000. For example, end 1,000,000 and now
    /// 910,000 gives 90. Returns 0 when server params are missing. The popup countdown closes once
    /// this is not above 0.
    /// </summary>
    public static float TimeToEnd {
        get { return Player.serverCustomParamsData == null ? 0 : (Player.serverCustomParamsData.birthdayEventEnd - ServerTimeUtils.currentServerTime) / 1000; }
    }

    /// <summary>
    /// Same calculation against the event start, used by the announcement countdown.
    /// </summary>
    public static float TimeToStart {
        get { return Player.serverCustomParamsData == null ? 0 : (Player.serverCustomParamsData.birthdayEventStart - ServerTimeUtils.currentServerTime) / 1000; }
    }

    /// <summary>
    /// CheckBirthdayState reads serverCustomParamsData, so it runs now only if the player is
    /// loaded; otherwise it waits for playerLoadedEvent.
    /// </summary>
    private void Start() {
        MailMessenger.Subscribe<AppLifeCycleStateChanged>(this);

        if (Player.isLoaded) {
            CheckBirthdayState();
        }
        else {
            Player.playerLoadedEvent += CheckBirthdayState;
        }
    }

    /// <summary>
    /// The load handler is removed too, since it stays attached if the player never finished
    /// loading.
    /// </summary>
    private void OnDestroy() {
        MailMessenger.Unsubscribe<AppLifeCycleStateChanged>(this);
        UnsubscribeBirthday();
        Player.playerLoadedEvent -= CheckBirthdayState;
    }

    /// <summary>
    /// Birthday and reward mail are handled only in the Menu state. Any other state drops those
    /// subscriptions, so no birthday popup opens during gameplay or reloading.
    /// </summary>
    public void MailReceived(AppLifeCycleStateChanged mail) {
        if (mail.NewState == ApplicationState.Menu) {
            SubscribeBirthday();
        }
        else {
            UnsubscribeBirthday();
        }
    }

    private void SubscribeBirthday() {
        MailMessenger.Subscribe<BirthdayMailMessage>(this);
        MailMessenger.Subscribe<RewardMailMessage>(this);
    }

    private void UnsubscribeBirthday() {
        MailMessenger.Unsubscribe<BirthdayMailMessage>(this);
        MailMessenger.Unsubscribe<RewardMailMessage>(this);
    }

    /// <summary>
    /// A stored value of 0 or less counts as inactive, and the key is deleted, so later reads
    /// return false without reading a value. The private setter stores 1 or 0.
    /// </summary>
    public static bool Active {
        get {
            if (PlayerPrefs.HasKey(PPKey)) {
                int isBirthday = PlayerPrefs.GetInt(PPKey);
                if (isBirthday > 0) {
                    return true;
                }
                PlayerPrefs.DeleteKey(PPKey);
            }
            return false;
        }
        private set { PlayerPrefs.SetInt(PPKey, value ? 1 : 0); }
    }

    public static BirthdaySocialNetworkData SocialNetwork {
        get {
            if (_socialNetwork == null) {
                _socialNetwork = new BirthdaySocialNetworkData();
            }
            return _socialNetwork;
        }
    }

    public static BirthdayMatchReward MatchReward {
        get {
            if (_matchReward == null) {
                _matchReward = new BirthdayMatchReward();
            }
            return _matchReward;
        }
    }

    /// <summary>
    /// True only when a start time is set above 0, the start is at or before the current server
    /// time, and the current time is still before the end. For example, with start 100 and end 200,
    /// it is true at 100 and 199 and false at 200.
    /// </summary>
    public void CheckBirthdayState() {
        Active =
            Player.serverCustomParamsData.birthdayEventStart > 0
            && Player.serverCustomParamsData.birthdayEventStart <= ServerTimeUtils.currentServerTime
            && ServerTimeUtils.currentServerTime < Player.serverCustomParamsData.birthdayEventEnd;
    }

    /// <summary>
    /// Opens a popup of the type and gold reward already parsed into the mail.
    /// </summary>
    public void MailReceived(BirthdayMailMessage message) {
        BirthdayPopup.Create(message, message.PopupType, message.RewardGold);
    }

    /// <summary>
    /// Only reward mail presented as "clan_war_reward" is handled. It opens the Ended popup with
    /// place, gold and silver taken from its parameters. A missing key leaves an empty string,
    /// which hides that currency in the reward panel.
    /// </summary>
    public void MailReceived(RewardMailMessage message) {
        if (message.Presentation == "clan_war_reward") {
            string place = string.Empty;
            string gold = string.Empty;
            string silver = string.Empty;

            foreach (var entry in message.Parameters) {
                switch (entry.key) {
                case "clanRating":
                    place = entry.value;
                    break;
                case "rewardHard":
                    gold = entry.value;
                    break;
                case "rewardSoft":
                    silver = entry.value;
                    break;
                }
            }

            BirthdayPopup.Create(message, BirthdayPopup.HappyBirthdayPopupType.Ended, gold, silver, place);
        }
    }
}
