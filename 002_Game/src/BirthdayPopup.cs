/*
 * Loads the birthday popup prefab and fills it for one of five types: announcement, start,
 * running, ended or squad helper. Create serves mail-driven popups and marks their mail read;
 * CreateFromSquadScreen opens the helper view with no message. OnShowActions adds a close button
 * and a social-network button and sets the texts. For timed types it starts a coroutine that
 * counts down to the event start or end and closes the popup at zero. OnDestroy stops that
 * coroutine.
 */
using Game;
using GameUI;

using System.Collections;

using UnityEngine;
using UnityEngine.UI;

using Game.Mail;
using Game.Localization;

public class BirthdayPopup : BasePopupWindow {
    /// <summary>
    /// The social button path is chosen from the network picked in BirthdaySocialNetworkData.
    /// </summary>
    private const string _prefabPath = "UI/Popups/BirthdayPopup";
    private const string _vkSocialButtonPath = "UI/Popups/Buttons/vkButton";
    private const string _fbSocialButtonPath = "UI/Popups/Buttons/facebookButton";
    private const string _lobiSocialButtonPath = "UI/Popups/Buttons/lobiButton";

    [SerializeField] private Text _captionText;
    [SerializeField] private Text _subCaptionText;
    [SerializeField] private BaseButtonsForPopup _buttons;

    [SerializeField] private Text _contentText;
    [SerializeField] private RectTransform _contentParent;
    [SerializeField] private BirthdayRewardPanel _reward;

    [SerializeField] private GameObject _squadHelper;
    [SerializeField] private Text _squadMatchReward;
    [SerializeField] private Text _clanMatchReward;

    /// <summary>
    /// Assigned by the factory methods before Show, so the show step can read them.
    /// </summary>
    private HappyBirthdayPopupType _type;
    private string _rewardGold;
    private string _rewardSilver;
    private string _clanPlace;
    private InboxMailMessage _message;
    /// <summary>
    /// Kept because the countdown runs on CoroutineRunner rather than on this object, so OnDestroy
    /// must stop it explicitly.
    /// </summary>
    private Coroutine _timerCoroutine;

    public enum HappyBirthdayPopupType {
        Announcement,
        Start,
        Running,
        Ended,
        SquadHelper,
    };

    /// <summary>
    /// Opens the helper as a non-popup screen. Fields are set and Show is called only when
    /// LoadUIScreenPart reports success. There is no message, so nothing is marked read.
    /// </summary>
    public static BirthdayPopup CreateFromSquadScreen() {
        BirthdayPopup popup = null;
        if (GameUI.CoreGameUI.LoadUIScreenPart(ref popup, _prefabPath)) {
            popup._type = HappyBirthdayPopupType.SquadHelper;
            popup.IsPopup = false;
            popup.Show();
        }

        return popup;
    }

    /// <summary>
    /// An empty gold or silver string hides that currency in the reward panel. All fields are
    /// assigned before Show.
    /// </summary>
    public static BirthdayPopup Create(InboxMailMessage message, HappyBirthdayPopupType type, string rewardGold = "", string rewardSilver = "", string clanPlace = "") {
        BirthdayPopup popup = null;
        if (GameUI.CoreGameUI.LoadUIScreenPart(ref popup, _prefabPath)) {
            popup._message = message;
            popup._type = type;
            popup.IsPopup = true;
            popup._rewardGold = rewardGold;
            popup._rewardSilver = rewardSilver;
            popup._clanPlace = clanPlace;
            popup.Show();
        }

        return popup;
    }

    protected override void OnShowActions() {
        _buttons.AddButton(new ButtonForPopupParameters {
            Text = Localization.GetText("Close"),
            OnClick = () => {
                Close();
            },
            PropagateBehaviorOnHideClick = true
        });

        // Vk and Lobi have their own buttons; Facebook and any other value use the Facebook
        // button.
        string socialButtonPath;
        switch (BirthdayController.SocialNetwork.SocialNetwork) {
        case BirthdaySocialNetwork.Vk:
            socialButtonPath = _vkSocialButtonPath;
            break;
        case BirthdaySocialNetwork.Lobi:
            socialButtonPath = _lobiSocialButtonPath;
            break;
        default:
            socialButtonPath = _fbSocialButtonPath;
            break;
        }
        _buttons.AddSpecialButton(socialButtonPath);

        // Start and Ended mark the mail read with callbacks: light player info reloads on success,
        // and a no-connection error appears on failure. Announcement and Running mark it read
        // without callbacks, and SquadHelper has no mail.
        switch (_type) {
        case HappyBirthdayPopupType.Announcement:
            MarkMessageAsRead();
            _captionText.text = Localization.GetText("special/hb_2016_header_preview");
            _contentText.text = Localization.GetFormattedText("special/hb_2016_text_preview", Player.name, BirthdayController.SocialNetwork.SocialNetworkName);
            // Announcement counts down to the start (isStarted false), while Start and Running
            // count down to the end.
            _timerCoroutine = CoroutineRunner.Start(Timer("special/hb_2016_start_timer"));
            break;
        case HappyBirthdayPopupType.Start:
            MarkMessageAsRead(true);
            _captionText.text = Localization.GetText("special/hb_2016_header_start");
            _contentText.text = Localization.GetFormattedText("special/hb_2016_text_start", Player.name, BirthdayController.SocialNetwork.SocialNetworkName);
            _reward.Set(Localization.GetText("special/hb_2016_reward_start"), _rewardGold, _rewardSilver);
            _timerCoroutine = CoroutineRunner.Start(Timer("special/hb_2016_ending_timer", true));
            break;
        case HappyBirthdayPopupType.Running:
            MarkMessageAsRead();
            _captionText.text = Localization.GetText("special/hb_2016_header_notice");
            _contentText.text = Localization.GetText("special/hb_2016_text_notice");
            _timerCoroutine = CoroutineRunner.Start(Timer("special/hb_2016_ending_timer", true));
            break;
        case HappyBirthdayPopupType.Ended:
            MarkMessageAsRead(true);
            _captionText.text = Localization.GetText("special/hb_2016_header_finish");
            // The ended view has no countdown, so its subcaption line is hidden.
            _subCaptionText.gameObject.SetActive(false);
            _contentText.text = Localization.GetFormattedText("special/hb_2016_text_finish", _clanPlace);
            _reward.Set(Localization.GetText("special/hb_2016_reward"), _rewardGold, _rewardSilver);
            break;
        case HappyBirthdayPopupType.SquadHelper:
            _captionText.text = Localization.GetText("special/hb_2016_header_plat");
            _contentText.text = Localization.GetText("special/hb_2016_text_plat");
            _squadMatchReward.text = string.Format("+{0}", BirthdayController.MatchReward.SquadReward);
            _clanMatchReward.text = string.Format("+{0}", BirthdayController.MatchReward.ClanReward);
            _squadHelper.SetActive(true);
            break;
        }

        // A non-empty reward means the player's currency changed, so light player info is
        // reloaded.
        if (!string.IsNullOrEmpty(_rewardGold) || !string.IsNullOrEmpty(_rewardSilver)) {
            Player.LoadLightInfo();
        }

        base.OnShowActions();
    }

    /// <summary>
    /// Stops the countdown so it no longer updates texts or calls Close after this popup is
    /// destroyed.
    /// </summary>
    private void OnDestroy() {
        if (_timerCoroutine != null) {
            CoroutineRunner.Stop(_timerCoroutine);
            _timerCoroutine = null;
        }

        base.OnDestroy();
    }

    /// <summary>
    /// Each frame it picks the time to start or to end and writes it into the subcaption. Once that
    /// time is 0 or below, it clears the text, closes the popup and ends.
    /// </summary>
    private IEnumerator Timer(string timerKey, bool isStarted = false) {
        // The argument itself contains "{0}", so the localized result keeps a white-colored
        // placeholder that string.Format fills each frame below.
        string timerFormat = Localization.GetFormattedText(timerKey, "<color=#FFFFFF>{0}</color>");
        while (true) {
            float time = isStarted ? BirthdayController.TimeToEnd : BirthdayController.TimeToStart;
            if (time <= 0) {
                _subCaptionText.text = string.Empty;
                Close();
                yield break;
            }

            _subCaptionText.text = string.Format(timerFormat, time.GetStringForSeconds());
            yield return new WaitForEndOfFrame();
        }
    }

    private void ShowNoConnection() {
        ErrorPopup.CreateNoConnection(delegate { Player.Reload(); });
    }

    private void UpdateCurrency() {
        Player.LoadLightInfo();
    }

    /// <summary>
    /// Does nothing when there is no message, which is the case for the squad helper.
    /// </summary>
    private void MarkMessageAsRead(bool needCallback = false) {
        if (_message != null) {
            if (needCallback) {
                MailMessenger.MarkMessageAsRead(_message, UpdateCurrency, ShowNoConnection);
            }
            else {
                MailMessenger.MarkMessageAsRead(_message);
            }
        }
    }
}
