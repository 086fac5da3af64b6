/*
 * Drives the screen shown after a battle: it shows a loading state until MatchLogger.info holds a
 * complete match result, then fills the result header, both team tables, personal stats, medals
 * and an optional video-ad reward offer. On show it hooks into match-logger events, tab clicks,
 * player-parameter changes and three mail message types, and on hide it unhooks them all. Final
 * and intermediate results both pass through UpdateTabs, which also requests player profiles and
 * retries with growing delays on failure. The bottom panel stays in its loading state until both
 * bits of _bottomInitialization (squad rejoin and clan details) are set, each either at once or by
 * an async callback. Sharing builds snapshot settings from the same match data and hands them to a
 * SnapshotRequest.
 */
#define APPMETR_ENABLED

using System;
using System.Collections;
using System.Collections.Generic;
using BattleMechs.Client;
using BattleMechs.Client.Api.V1.Clans;
using BattleMechs.Client.Api.V1.Players;
using BattleMechs.Client.Message;
using BattleMechs.Client.Message.Battle;
using BattleMechs.Client.Message.Battle.Event;
using BattleMechs.Client.Message.Player;
using Game.Core;
using Game.Localization;
using Game.Logger;
using Game.Mail;
using Game.Match;
using Game.Snapshot;
using GameUI.Chat;
using Solvovel.App.Components.Links.Common;
using Solvovel.App.Utils.Extensions;
using Scripts.Utils;
using UnityEngine;
using UnityEngine.UI;

namespace GameUI
{
    /// <summary>
    /// Receives chat-open, logger-change and squad-change mail messages through the three
    /// MailReceived overloads, once Subscribe has registered it.
    /// </summary>
    public class PostCombatScreenPart : BaseUIScreenPart, IMailSubscriber<ChatUIOpenedMessage>, IMailSubscriber<LoggerChangedMailMessage>, IMailSubscriber<SquadInstanceChangedMessage>
    {
        [Header("ChatVariables")]
        [Space(5)]
        [SerializeField]
        private float _minOffsetBetweenChatAndButton = 15.0f;

        [SerializeField]
        private BaseTabController modeTabController;
        [SerializeField]
        private PostCombatPersonalStats personalStatsPanel;
        [SerializeField]
        private GameObject playerInfoGroup;
        [SerializeField]
        private GameObject rewardsInfoGroup;
        [SerializeField]
        private RectTransform rewardsScrollPanel;
        [SerializeField]
        private GameObject loadingSymbolObject;
        [Header("Team tab params")]
        [SerializeField]
        private GameObject teamInfoGroup;
        [SerializeField]
        private BaseInfoPanel friendlyTeamInfoPanel;
        [SerializeField]
        private BaseInfoPanel enemyTeamInfoPanel;
        [SerializeField]
        private Color playerLineTextColor;
        [SerializeField]
        private Color friendlyTeamTextColor;
        [SerializeField]
        private Color enemyTeamTextColor;

        /// <summary>
        /// Shown only when at least one friendly line has a non-void first money entry; FillFrags
        /// decides this.
        /// </summary>
        [SerializeField]
        private GameObject friendlyPumpkinsColumn;
        /// <summary>
        /// Enemy counterpart of friendlyPumpkinsColumn, toggled by FillFrags the same way.
        /// </summary>
        [SerializeField]
        private GameObject enemyPumpkinsColumn;

        [Space(5)]
        [SerializeField]
        private Text _enemyTDMScore;
        [SerializeField]
        private Text _allyTDMScore;

        [SerializeField]
        private Image winHeader;
        [SerializeField]
        private Image _drawHeader;
        [SerializeField]
        private Image loseHeader;

        [SerializeField]
        private Text winText;
        [SerializeField]
        private Text _battleResultText;
        [SerializeField]
        private Text premiumButtonText;

        [SerializeField]
        private Button skipAnimationButton;
        [SerializeField]
        private Button premiumButton;

        [SerializeField]
        private RewardsListElement medalPrefab;
        /// <summary>
        /// Each entry whose name matches a reward type, ignoring case, yields one medal in
        /// AddMedal.
        /// </summary>
        [SerializeField]
        private MedalInfo[] medals;

        [SerializeField]
        private Button shareButton;

        /// <summary>
        /// Inspector-editable medal description: name is matched against Reward.rewardType, nameKey
        /// is the localization key for the title, and nameKey plus "_desc" gives the description.
        /// </summary>
        [Serializable]
        public class MedalInfo
        {
            public string name;
            public string nameKey;
            public Sprite sprite;
        }

        [SerializeField]
        private VideoAdButton _videoAdButton;

        [SerializeField]
        private ButtonForPopup _backButton;
        [SerializeField]
        private Text _backButtonText;

        private const string PostCombatWinDetailsTag = "hangar/postcombat/victory_bonus_text";
        private const string PostCombatInviteClan = "hangar/postcombat/invite_to_clan_hint";
        private const string PostCombatJoinClan = "hangar/postcombat/join_clan_hint";
        private const string LeaguePostcombatTag = "league/postcombat_text";
        private const string PostCombatErrorServerUnavailable = "postcombat/error_server_unavailable";
        private const string PostCombatToHangar = "toHangar";
        private const string PostCombatToSquads = "squad/postcombat_back_button";
        private const string VideoAdErrorTag = "videoad/error_popup";

        [Header("Bottom panel")]
        [Space(5)]
        [SerializeField]
        private GameObject hintPanelWithButton;
        [SerializeField]
        private GameObject hintTextPanel;
        [SerializeField]
        private Text hintText;
        [SerializeField]
        private GameObject _bottomPanelLoading;

        [SerializeField]
        private GameObject _chatFadedPanel;

        [SerializeField]
        private PrecombatChatButtonScreenPart _chatButton;

        /// <summary>
        /// Number of medal elements created since the last ClearMedals; the Rewards tab is enabled
        /// only when it is above zero.
        /// </summary>
        private int _medalsCount = 0;

        private const string SNAPSHOT_PREFAB_NAME = "UI/Snapshot/PostCombatSnapshotUI";
        private const string TDM_SNAPSHOT_PREFAB_NAME = "UI/Snapshot/TDMPostCombatSnapshotUI";
        /// <summary>
        /// Set only by FillFrags, and only to true, when the local player's score line carries a
        /// squad id; OnSnapshotSuccess uses it to pick the SQUAD post type.
        /// </summary>
        bool IsSquadMatch = false;
        private const string WIN_BATTLE_RESULT_KEY = "WIN";
        private const string DRAW_BATTLE_RESULT_KEY = "DRAW";
        private const string LOSE_BATTLE_RESULT_KEY = "LOSE";

        /// <summary>
        /// Pixel size of the shared battle snapshot, passed as w and h to the snapshot settings.
        /// </summary>
        private const int SNAPSHOT_SX = 1200;
        private const int SNAPSHOT_SY = 630;

        /// <summary>
        /// Profiles from friend-info responses, keyed by player id; later responses overwrite
        /// earlier entries with the same id.
        /// </summary>
        private readonly Dictionary<string, PlayerProfile> _loadedProfiles = new Dictionary<string, PlayerProfile>(12);
        /// <summary>
        /// Supplies the delay before each player-list retry; it is reset only after a success while
        /// a retry was pending or when there are no ids to ask for.
        /// </summary>
        private readonly Game.Repeater _playersListRepeater = new Game.Repeater();

        /// <summary>
        /// Non-null while a delayed retry is pending, so StartRetryCoroutine never runs two at
        /// once.
        /// </summary>
        private Coroutine _retryCoroutine;

        Holder _getFriendsInfo;
        SnapshotRequest _snapshotRequest;
        Game.Core.Holder _squadRejoinHolder;
        private Game.Core.Holder _rejoinHolder;
        private Game.Core.Holder _clanDetailsHolder;

        /// <summary>
        /// Rebuilt from scratch on every FillFrags call; GetPlayersListSuccess pushes each loaded
        /// profile to every line in it.
        /// </summary>
        private List<PostCombatTeamMemberElement> _teamMemberLines;

        /// <summary>
        /// Bit flags for the two async steps the bottom panel waits for; the panel leaves its
        /// loading state only when both bits are set.
        /// </summary>
        [Flags]
        private enum BottomInitialization
        {
            SquadRejoin = 1,
            ClanDetails = 2,
        }

        private enum ScreenMode
        {
            Team,
            Player,
            Rewards
        }

        private enum BottomPanelMode
        {
            Loading,
            Nobody,
            Member
        }

        private BottomInitialization _bottomInitialization;
        private bool _rejoinedSquad;

        /// <summary>
        /// True only while the bottom panel is in Nobody mode; SetMode checks it before showing the
        /// clan hint on the Team tab.
        /// </summary>
        private bool _isAllowedToShowTeamTabHintPanel;
        
        /// <summary>
        /// Back button position captured in InitializeBottom before any chat shift, restored when
        /// the chat closes.
        /// </summary>
        private Vector3 _backButtonDefaultPosition;

        /// <summary>
        /// Recreated on every show while a squad is active; its OnCancel leads to OnResetSquad.
        /// </summary>
        private ConnectionLostResolver _connectionLostResolver;

        private bool _videoAdAvailable;

        /// <summary>
        /// Holders for the ad display and the follow-up reward upgrade request; both are released
        /// in OnDestroy.
        /// </summary>
        private Holder _upgradeRewardHolder, _showAdHolder;
        private const VideoAdInGame VideoAdPlacement = VideoAdInGame.PostcombatDoubleReward, VideoAdPopupPlacement = VideoAdInGame.PostcombatPopupIncreaseReward;
        /// <summary>
        /// Static, so they keep their value across instances of this screen; each stores the battle
        /// id for which the ad reward was granted or the ad popup was shown.
        /// </summary>
        private static string _increasedByAdBattleId, _showedAdPopupBattleId;
        /// <summary>
        /// True once the reward for the current battle id has been upgraded by an ad.
        /// </summary>
        public bool IsAdShowedInThisBattle { get { return string.Equals(_increasedByAdBattleId, MatchLogger.info.battleId); } }

        /// <summary>
        /// The premium-change handler is attached only when the player lacks premium or it is about
        /// to run out, since only then can buying premium here change the screen.
        /// </summary>
        private void Subscribe()
        {
            SubscribeToLogger();
            modeTabController.onTabClicked += OnTabChanged;
            MailMessenger.Subscribe<LoggerChangedMailMessage>(this);
            personalStatsPanel.animationFinishedEvent += AnimationFinished;

            if (!Player.isPremium || Player.premiumRestTime <= Player.premiumProlongateThreshold)
            {
                Player.playerParamsChangedEvent += OnPlayerParamsChangedEvent;
            }
            MailMessenger.Subscribe<ChatUIOpenedMessage>(this);
            MailMessenger.Subscribe<SquadInstanceChangedMessage>(this);
        }

        /// <summary>
        /// Removes handlers unconditionally; removing a delegate that was never added is a no-op in
        /// C#, so the premium-handler condition in Subscribe needs no mirror here.
        /// </summary>
        private void Unsubscribe()
        {
            UnSubscribeFromLogger();

            modeTabController.onTabClicked -= OnTabChanged;
            MailMessenger.Unsubscribe<LoggerChangedMailMessage>(this);
            personalStatsPanel.animationFinishedEvent -= AnimationFinished;
            Player.playerParamsChangedEvent -= OnPlayerParamsChangedEvent;
            MailMessenger.Unsubscribe<ChatUIOpenedMessage>(this);
            MailMessenger.Unsubscribe<SquadInstanceChangedMessage>(this);
        }

        public void MailReceived(LoggerChangedMailMessage message)
        {
            OnLoggerChanged(message.MatchInfo);
        }

        /// <summary>
        /// Squad gone means the rejoin is abandoned through OnResetSquad; otherwise the player
        /// counts as back in a squad and the back button leads to the squad screen.
        /// </summary>
        public void MailReceived(SquadInstanceChangedMessage message)
        {
            if (!SquadManager.HasActiveSquad)
            {
                OnResetSquad();
            }
            else
            {
                _rejoinedSquad = true;
                _backButtonText.text = Localization.GetText(PostCombatToSquads);
            }
        }

        /// <summary>
        /// Rebinds result handlers to whatever MatchLogger.info is now; removing first keeps them
        /// from being attached twice when the info object has not changed.
        /// </summary>
        private void OnLoggerChanged(IMatchInfo obj)
        {
            UnSubscribeFromLogger();
            SubscribeToLogger();
        }

        private void SubscribeToLogger()
        {
            if (MatchLogger.info != null)
            {
                MatchLogger.info.battleResultRecievedEvent += OnBattleResultRecieved;
                MatchLogger.info.intermediateBattleResultRecievedEvent += OnIntermediateResultRecieved;
                MatchLogger.info.battleResultErrorEvent += OnBattleResultError;
            }
        }

        private void UnSubscribeFromLogger()
        {
            if (MatchLogger.info != null)
            {
                MatchLogger.info.battleResultRecievedEvent -= OnBattleResultRecieved;
                MatchLogger.info.intermediateBattleResultRecievedEvent -= OnIntermediateResultRecieved;
                MatchLogger.info.battleResultErrorEvent -= OnBattleResultError;
            }
        }

        /// <summary>
        /// Order matters: the old connection resolver is dropped, handlers are attached, tabs are
        /// locked to Player, results or the loading spinner are shown, and only then does the
        /// bottom panel start its async steps.
        /// </summary>
        protected override void OnShowActions()
        {
            base.OnShowActions();

            // Detach and stop any resolver from a previous showing so only one resolver can fire
            // OnResetSquad.
            if (_connectionLostResolver != null)
            {
                _connectionLostResolver.OnCancel -= OnResetSquad;
                _connectionLostResolver.Stop();
                _connectionLostResolver = null;
            }
            if (SquadManager.HasActiveSquad)
            {
                _connectionLostResolver = new SquadConnectionLostResolver();
                _connectionLostResolver.OnCancel += OnResetSquad;
                _connectionLostResolver.Start();
                
            }
                Subscribe();

            

            // Premium that is about to expire gets a running countdown on the premium button.
            if (Player.isPremium && Player.premiumRestTime <= Player.premiumProlongateThreshold)
            {
                premiumButtonText.GetComponent<TimerPostCombat>().enabled = true;
            }

            // All tabs start disabled; UpdateTabs(true) enables Player and Team once results are
            // complete, and FillMedals enables Rewards when medals exist.
            modeTabController.DisableAllTabs();
            modeTabController.SelectTab((int)ScreenMode.Player);

            SetMode(ScreenMode.Player);

            // Results may already be complete when the screen opens; otherwise the spinner stays
            // until OnBattleResultRecieved or OnBattleResultError.
            if (CheckResultsCompleted())
            {
                HandleBattleResults();
            }
            else
            {
                ShowLoadingAnim(true);
            }
            InitializeBottom();
        }

        /// <summary>
        /// Early returns (placement hidden, squad active, ad already used for this battle) leave
        /// _videoAdAvailable as it was. Otherwise availability depends on a VIDEO_AD_REWARD entry
        /// among the rewards, and the bonus popup appears at most once per battle id.
        /// </summary>
        private void CheckVideoAdReward()
        {
            if (!MenuContext.VideoAdStateService.IsVisible(VideoAdInGame.PostcombatDoubleReward) || SquadManager.HasActiveSquad || IsAdShowedInThisBattle)
                return;

            var rewards = MatchLogger.info.matchResult.rewards;
            var adReward = rewards != null ? rewards.Find(r => r.rewardType == "VIDEO_AD_REWARD") : null;
            if (adReward == null)
            {
                _videoAdAvailable = false;
                return;
            }

            _videoAdAvailable = true;
            if (MenuContext.VideoAdStateService.IsVisible(VideoAdInGame.PostcombatPopupIncreaseReward) && !string.Equals(MatchLogger.info.battleId, _showedAdPopupBattleId))
            {
                var repair = MatchLogger.info.matchResult.repair;
                // Total XP and SC bonuses come from the stats panel with the repair cost applied,
                // so the popup shows the same totals the panel displays.
                int xpBonus = personalStatsPanel.GetRewardForType(PostCombatPersonalStats.PersonalRewardCurrency.XP, "TOTAL", repair);
                int scBonus = personalStatsPanel.GetRewardForType(PostCombatPersonalStats.PersonalRewardCurrency.SC, "TOTAL", repair);

                var adProcent = rewards.Find(r => r.rewardType == "VIDEO_AD_PERCENTAGE");
                // A missing VIDEO_AD_PERCENTAGE reward gives 0; for example, a count of 50 passes
                // 50 to the popup.
                int adProcentModifier = adProcent == null ? 0 : adProcent.count;

                VideoBonusPopup.Create(scBonus, xpBonus, adProcentModifier, ShowAd);
                _showedAdPopupBattleId = MatchLogger.info.battleId;
            }
        }

        /// <summary>
        /// Null-safe chain: false while the logger info, the match result or its complete flag is
        /// missing.
        /// </summary>
        private bool CheckResultsCompleted()
        {
            return MatchLogger.info != null && MatchLogger.info.matchResult != null && MatchLogger.info.matchResult.complete;
        }

        /// <summary>
        /// The ad check runs before UpdateTabs so _videoAdAvailable is already set when UpdateTabs
        /// toggles the ad button; the division popup comes last, above the filled screen.
        /// </summary>
        private void HandleBattleResults()
        {
            CheckVideoAdReward();

            UpdateTabs(true);

            CheckDivisionChangeAndShowPopup(MatchLogger.info.battleResult);
        }

        /// <summary>
        /// Each of the two bottom steps either counts as done at once or starts a request whose
        /// callbacks set its flag; the closing call shows the loading state while either is
        /// pending.
        /// </summary>
        private void InitializeBottom()
        {
            _backButtonText.text = Localization.GetText(PostCombatToHangar);
            // Captured here, before any chat message can shift the button.
            _backButtonDefaultPosition = _backButton.GetComponent<RectTransform>().localPosition;

            if (SquadManager.HasActiveSquad)
            {
                // The chat button stays hidden until the rejoin attempt ends; OnRejoinAttemptDone
                // decides whether it comes back.
                _chatButton.gameObject.SetActive(false);
                
                _squadRejoinHolder = PlayerContext.SquadManager.RejoinAfterBattle(OnRejoinSquadSuccess, OnRejoinSquadFailed);
            }
            else
            {
                // With no squad there is nothing to rejoin, so that step counts as done.
                _bottomInitialization |= BottomInitialization.SquadRejoin;
            }

            if (MenuContext.ClanController.IsInited)
            {
                _bottomInitialization |= BottomInitialization.ClanDetails;
            }
            else
            {
                _clanDetailsHolder = MenuContext.ClanController.UpdateMyClanDetails(OnClanDetailsLoadingSuccess, OnClanDetailsLoadingFailed);
            }

            OnBottomInitializationParticallyDone();
        }

        /// <summary>
        /// Cancels the snapshot, stops the resolver and coroutines, unhooks handlers through
        /// OnHideActions and releases every holder so pending request callbacks are dropped.
        /// </summary>
        protected override void OnDestroy()
        {
            if (_snapshotRequest != null)
            {
                _snapshotRequest.Cancel();
            }

            if (_connectionLostResolver != null)
            {
                _connectionLostResolver.OnCancel -= OnResetSquad;
                _connectionLostResolver.Stop();
            }
            
            StopAllCoroutines();

            OnHideActions();

            Game.Core.Holder.SafeRelease(ref _getFriendsInfo);
            Game.Core.Holder.SafeRelease(ref _squadRejoinHolder);
            Game.Core.Holder.SafeRelease(ref _clanDetailsHolder);
            Game.Core.Holder.SafeRelease(ref _upgradeRewardHolder);
            Game.Core.Holder.SafeRelease(ref _showAdHolder);

            base.OnDestroy();
        }

        protected override void OnHideActions()
        {
            // Stopping coroutines here also ends a pending player-list retry while the screen is
            // hidden.
            StopAllCoroutines();
            Unsubscribe();
            base.OnHideActions();
        }

        /// <summary>
        /// Nothing happens unless the remaining premium time is at or under the prolong threshold;
        /// players without premium also get their current SC and XP bonuses passed to the popup.
        /// </summary>
        public void OnGetPremiumButtonClicked()
        {
            if (Player.premiumRestTime <= Player.premiumProlongateThreshold)
            {
                if (Player.isPremium)
                {
                    PremiumPopup.Create("PostCombat", MatchLogger.info.battleId);
                }
                else
                {
                    PremiumPopup.Create("PostCombat", MatchLogger.info.battleId, personalStatsPanel.ScBonus, personalStatsPanel.XpBonus);
                }
            }
        }

        public void OnBackButtonClicked()
        {
            // Logger data is cleared first, whichever screen is opened next.
            MatchLogger.Clear();
            if (_rejoinedSquad)
            {
                if (SquadManager.HasActiveSquad)
                {
                    MenuContext.CoreGameUI.UIRoot.ScreensManager.ShowScreen(ScreensManager.Screens.Squad);    
                    return;
                }
                else
                {
                    // Uses the squad manager's disband reason as a localization key, or a default
                    // key when it is null or empty, then falls through to the garage.
                    var disbandReason = string.IsNullOrEmpty(PlayerContext.SquadManager.ReasonOfDisband) ? "squad/dialogs_squaddead" : PlayerContext.SquadManager.ReasonOfDisband;
                    ErrorPopup.Create(Localization.GetText(disbandReason, false), null);
                }
            }

            MenuContext.CoreGameUI.UIRoot.ScreensManager.ShowScreen(ScreensManager.Screens.Garage);
        }

        public void OnVideoAdButtonClick()
        {
            ShowAd(VideoAdInGame.PostcombatDoubleReward);
        }

        /// <summary>
        /// The ad itself is always shown with the PostcombatDoubleReward placement; the placement
        /// argument is what goes to the reward upgrade request.
        /// </summary>
        private void ShowAd(VideoAdInGame placement)
        {
            _showAdHolder = PlayerContext.AdsService.ShowAd(VideoAdInGame.PostcombatDoubleReward, 
                ()=>
                {
                    // Battle id is read when the ad completes and captured, so the success
                    // callback records the battle the request was made for.
                    var battleId = MatchLogger.info.battleId;
                    _upgradeRewardHolder = RestApiClient.BattleResource.UpgradeRewardByAd(battleId, placement, walletState =>
                    {
                        // A released holder, for example after OnDestroy, makes SafeCheck fail and
                        // the response is ignored.
                        if (!_upgradeRewardHolder.SafeCheck()) return;
                        Holder.SafeRelease(ref _upgradeRewardHolder);
                        _videoAdButton.SetActive(false);

                        _increasedByAdBattleId = battleId;

                        // The wallet is applied before the stats refill so the replayed animation
                        // runs with VideoAdShowed already true.
                        MenuContext.Wallet.Apply(walletState);
                        personalStatsPanel.VideoAdShowed = IsAdShowedInThisBattle;
                        personalStatsPanel.FillPersonalStats();
                        personalStatsPanel.PlayNewAnimation();

                    },
                        (status, code, message) =>
                        {
                            if (!_upgradeRewardHolder.SafeCheck()) return;
                            Holder.SafeRelease(ref _upgradeRewardHolder);
                            ErrorPopup.Create(Localization.GetText("Loading error"), null);
                        });
                }, 
                result => { UniversalPopup.CreateSimple(Localization.GetText(VideoAdErrorTag, false), (Action)null); });
        }
        
        /// <summary>
        /// Shifts the back button right when the open chat leaves too little room. Example:
        /// Screen.width 1920, ChatWidth 900, scale 1, button width 200 gives space 960 - 900 = 60,
        /// which is at most 100, so x becomes -60 + 100 + 15 = 55. With ChatWidth 800 the space is
        /// 160 and the button stays put.
        /// </summary>
        public void MailReceived(ChatUIOpenedMessage message)
        {
            _chatFadedPanel.SetActive(message.IsOpened);

            var rect = _backButton.GetComponent<RectTransform>();
            
            if (message.IsOpened)
            {
                float halfWidth = rect.sizeDelta.x / 2;
                float scale = MenuContext.CoreGameUI.UIRoot.ScaleFactor;
                float spaceForButton = Screen.width * 0.5f - message.ChatWidth * scale;

                if (spaceForButton <= halfWidth * scale)
                {
                    var position = _backButtonDefaultPosition;
                    // The result replaces x outright rather than adding to the default x.
                    float moveRight = -1 * spaceForButton + halfWidth * scale + _minOffsetBetweenChatAndButton * scale;
                    position.x = moveRight;
                    rect.localPosition = position;
                }
            }
            else
            {
                rect.localPosition = _backButtonDefaultPosition;
            }
        }

        public void OnSkipAnimationButtonClicked()
        {
            personalStatsPanel.SpeedUpAnimation();
            skipAnimationButton.gameObject.SetActive(false);
        }

        private void OnTabChanged(int index)
        {
            SetMode((ScreenMode) index);
        }

        /// <summary>
        /// Every optional element is hidden first, so a panel or hint shows only in the mode that
        /// turns it on; the league hint is therefore visible only on the Player tab.
        /// </summary>
        private void SetMode(ScreenMode mode)
        {
            teamInfoGroup.SetActive(false);
            playerInfoGroup.SetActive(false);
            rewardsInfoGroup.SetActive(false);
            hintTextPanel.SetActive(false);
            premiumButton.gameObject.SetActive(false);
            shareButton.gameObject.SetActive(false);
            _videoAdButton.SetActive(false);
            switch (mode)
            {
                case ScreenMode.Team:
                    teamInfoGroup.SetActive(true);
                    // The clan hint needs Nobody bottom mode and a level at or above the clan's
                    // minimum participant level.
                    if (_isAllowedToShowTeamTabHintPanel && (Player.level >= ClanController.ClanSettings.MinClanParticipantLevel))
                    {
                        hintText.text = Localization.GetText(PostCombatJoinClan, false);
                        hintTextPanel.SetActive(true);
                    }
                    shareButton.gameObject.SetActive(Player.ShareIsEnabled);
                    break;
                case ScreenMode.Player:
                    playerInfoGroup.SetActive(true);
                    if (CheckResultsCompleted())
                    {
                        TryShowLeagueChallengeHint();
                    }
                    // The ad button shows only when a reward is available, not yet used for this
                    // battle and no squad is active.
                    _videoAdButton.SetActive(_videoAdAvailable && !IsAdShowedInThisBattle && !SquadManager.HasActiveSquad);
                    personalStatsPanel.VideoAdShowed = IsAdShowedInThisBattle;
                    break;
                case ScreenMode.Rewards:
                    rewardsInfoGroup.SetActive(true);
                    if (!Player.isPremium || Player.premiumRestTime <= Player.premiumProlongateThreshold)
                    {
                        premiumButton.gameObject.SetActive(true);
                    }
                    break;
            }
        }

        /// <summary>
        /// Shows the games-to-change hint only when personal leagues are available and the result
        /// carries both ChangeDivision and a target division in Transition.To.
        /// </summary>
        private void TryShowLeagueChallengeHint()
        {
            if ((!CheckResultsCompleted()) || (MatchLogger.info.matchResult.League == null))
            {
                return;
            }

            var isCurrentLeagueActive = MatchLogger.info.matchResult.League.ChangeDivision != null;
            var isNextLeagueActive = MatchLogger.info.matchResult.League.Transition.To.Division != null;

            if (!MenuContext.LeagueManager.IsPersonalLeagueAvailable() || !isNextLeagueActive || !isCurrentLeagueActive)
            {
                return;
            }

            hintText.text = Localization.GetFormattedText(LeaguePostcombatTag, false, MatchLogger.info.matchResult.League.ChangeDivision.GamesToChange);
            hintTextPanel.SetActive(true);
        }

        private void OnRejoinSquadSuccess()
        {
            _rejoinedSquad = true;
            OnRejoinAttemptDone();
        }

        /// <summary>
        /// A failed rejoin leaves the squad, so the player is not left in a half-joined state, and
        /// still finishes the rejoin step.
        /// </summary>
        private void OnRejoinSquadFailed(int status, ResponseError code, ErrorMessage message)
        {
            PlayerContext.SquadManager.Leave();
            OnRejoinAttemptDone();
        }

        /// <summary>
        /// Marks the rejoin step done and refreshes the panel first; the chat button line runs
        /// afterwards, so its choice wins over the one SetBottomPanelState just made.
        /// </summary>
        private void OnRejoinAttemptDone()
        {
            _bottomInitialization |= BottomInitialization.SquadRejoin;
            OnBottomInitializationParticallyDone();

            var rejoinButtonText = Localization.GetText(_rejoinedSquad ? PostCombatToSquads : PostCombatToHangar);

            _chatButton.gameObject.SetActive(MenuContext.ClanController.IsClanMember || _rejoinedSquad);
            _backButtonText.text = rejoinButtonText;
        }

        /// <summary>
        /// The reward popup opens only when personal leagues are available and the league manager
        /// reports a move to a new division.
        /// </summary>
        private void CheckDivisionChangeAndShowPopup(BattleResultInfo battleResultInfo)
        {
            LeagueResultMessage leagueResult = battleResultInfo.leagueResult;
            if (MenuContext.LeagueManager.IsPersonalLeagueAvailable() && MenuContext.LeagueManager.CheckTransitionToNewDivision(leagueResult))
            {
                LeagueRewardPopup.Create(leagueResult);
            }
        }

        /// <summary>
        /// Final result: profiles reload and the full HandleBattleResults path runs, including tab
        /// unlocking, the ad check and the division popup.
        /// </summary>
        private void OnBattleResultRecieved(BattleResultInfo info)
        {
            Player.LoadLightInfo();

            HandleBattleResults();
        }

        /// <summary>
        /// Intermediate result: the displayed data refreshes but tabs stay locked and the spinner
        /// keeps running.
        /// </summary>
        private void OnIntermediateResultRecieved(BattleResultInfo info)
        {
            Player.LoadLightInfo();

            UpdateTabs();
        }

        /// <summary>
        /// The spinner is hidden and a system popup offers only the return button, which runs the
        /// same path as the back button.
        /// </summary>
        private void OnBattleResultError()
        {
            ShowLoadingAnim(false);
            UniversalPopupParameters popupParameters = new UniversalPopupParameters() {
                MainText = Localization.GetText(PostCombatErrorServerUnavailable, false),
                DialogType = UniversalPopupParameters.PopupType.SystemPopup,
                Buttons = new ButtonForPopupParameters[] { new ButtonForPopupParameters() {
                        Text = Localization.GetText(PostCombatToHangar),
                        OnClick = OnBackButtonClicked
                    }}
            };
            UniversalPopup.Create(popupParameters);
        }

        /// <summary>
        /// Reacts only once the player has premium, for example after buying it from this screen.
        /// It records the battle id, switches to the Player tab, replays the stats animation and
        /// brings back the skip button.
        /// </summary>
        private void OnPlayerParamsChangedEvent()
        {
            if (Player.isPremium)
            {
                if (Player.premiumRestTime <= Player.premiumProlongateThreshold)
                {
                    premiumButtonText.GetComponent<TimerPostCombat>().enabled = true;
                }
                ApplicationContext.RuntimeStorageService.PremiumBoughtBattleId = MatchLogger.info.battleId;
                modeTabController.SelectTab((int)ScreenMode.Player);
                SetMode(ScreenMode.Player);
                personalStatsPanel.PlayNewAnimation();
                skipAnimationButton.enabled = true;
                skipAnimationButton.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// The share button stays disabled until OnSnapshotFinished; TDM matches get the team
        /// scores in their snapshot settings and a separate prefab.
        /// </summary>
        public void OnShareButtonClick()
        {
            shareButton.enabled = false;
            SnapshotSettings snapshotInitSettings;
            string prefab = string.Empty;
            if (MatchLogger.info.MatchType == MatchType.TDM)
            {
                var score = GetTDMScore();
                snapshotInitSettings = new TDMBattleScoreSnapshotSettings
                {
                    w = SNAPSHOT_SX,
                    h = SNAPSHOT_SY,
                    Info = MatchLogger.info,
                    LoadedProfiles = _loadedProfiles,
                    Type = BattleScoreSnapshotSettings.BattleType.Common,
                    AllyScore = score.Allies,
                    EnemyScore = score.Enemies
                };
                prefab = TDM_SNAPSHOT_PREFAB_NAME;
            }
            else
            {
                snapshotInitSettings = new BattleScoreSnapshotSettings
                {
                    w = SNAPSHOT_SX,
                    h = SNAPSHOT_SY,
                    Info = MatchLogger.info,
                    LoadedProfiles = _loadedProfiles,
                    Type = BattleScoreSnapshotSettings.BattleType.Common
                };
                prefab = SNAPSHOT_PREFAB_NAME;
            }


            _snapshotRequest = new SnapshotRequest(prefab, OnSnapshotSuccess, OnSnapshotFailure, snapshotInitSettings, gameObject, "SnapshotAgent");
            _snapshotRequest.Launch();
        }

        /// <summary>
        /// Both outcomes end in OnSnapshotFinished, which drops the request and re-enables the
        /// share button.
        /// </summary>
        private void OnSnapshotSuccess(SnapshotRequest sender)
        {
            PostInfo.PostType t = IsSquadMatch ? PostInfo.PostType.SQUAD : PostInfo.PostType.COMMON;

            MenuContext.ShareService.ShareScreenshot(t, sender.Snapshot, null, null, null);
            OnSnapshotFinished();
        }

        private void OnSnapshotFailure(SnapshotRequest sender)
        {
            OnSnapshotFinished();
        }

        private void OnSnapshotFinished()
        {
            _snapshotRequest = null;
            shareButton.enabled = true;
        }

        /// <summary>
        /// Called for intermediate and final results. Profiles are requested only at or above the
        /// required level, and an empty id list just stops any retry. The ad button also needs the
        /// Player tab to be the current one.
        /// </summary>
        private void UpdateTabs(bool resultComplete = false)
        {
            if (Player.level >= ClanController.ClanSettings.PostmatchDetailsAvailableFrom)
            {
                var playersIdsList = UIUtils.GetLastBattlePlayerIds();
                if (playersIdsList.Count > 0)
                {
                    _getFriendsInfo = RestApiClient.FriendResource.GetFriendsInfoMultiStore(playersIdsList, GetPlayersListSuccess, GetPlayersListError);
                }
                else
                {
                    StopRetryCoroutine(true);
                }
            }

            if (resultComplete)
            {
                modeTabController.EnableTab((int)ScreenMode.Player);
                modeTabController.EnableTab((int)ScreenMode.Team);
                ShowLoadingAnim(false);
            }

            UpdateHeader();
            FillFrags();
            personalStatsPanel.FillPersonalStats();
            personalStatsPanel.PlayNewAnimation();
            personalStatsPanel.VideoAdShowed = IsAdShowedInThisBattle;
            _videoAdButton.SetActive(_videoAdAvailable
                && modeTabController.CurrentTabIndex == (int)ScreenMode.Player
                && !IsAdShowedInThisBattle
                && !SquadManager.HasActiveSquad);
            FillMedals();
        }

        /// <summary>
        /// Maps the result to a localization key and header image; an unmatched result leaves the
        /// key empty and all three headers hidden.
        /// </summary>
        private void UpdateHeader()
        {
            if (MatchLogger.info == null || MatchLogger.info.battleResult == null)
            {
                return;
            }
            string battleResultKey = string.Empty;
            switch (MatchLogger.info.battleResult.Result)
            {
                case BattleResult.Victory:
                    battleResultKey = WIN_BATTLE_RESULT_KEY;
                    break;
                case BattleResult.Draw:
                    battleResultKey = DRAW_BATTLE_RESULT_KEY;
                    break;
                case BattleResult.Defeat:
                    battleResultKey = LOSE_BATTLE_RESULT_KEY;
                    break;
            }

            winHeader.gameObject.SetActive(MatchLogger.info.battleResult.Result == BattleResult.Victory);
            _drawHeader.gameObject.SetActive(MatchLogger.info.battleResult.Result == BattleResult.Draw);
            loseHeader.gameObject.SetActive(MatchLogger.info.battleResult.Result == BattleResult.Defeat);

            _battleResultText.TrySetText(Localization.GetText(battleResultKey, false));

            if (MatchLogger.info.matchResult != null)
            {
                winText.TrySetActive(MatchLogger.info.battleResult.Result == BattleResult.Victory);
                // Bonus percentage from the stats panel, rounded up for display.
                winText.text = string.Format(Localization.GetText(PostCombatWinDetailsTag, false),
                    UIUtils.GetStringForBigValues(personalStatsPanel.GetRewardForType(PostCombatPersonalStats.PersonalRewardCurrency.Percents, "PERCENTAGE"), UIUtils.RoundRule.Ceiling));
            }

            UpdateTdmScores();
        }

        private void UpdateTdmScores()
        {
            _allyTDMScore.TrySetActive(MatchLogger.info.MatchType == MatchType.TDM);
            _enemyTDMScore.TrySetActive(MatchLogger.info.MatchType == MatchType.TDM);
            if (MatchLogger.info.MatchType == MatchType.TDM)
            {
                var score = GetTDMScore();
                _allyTDMScore.TrySetText(score.Allies.ToString());
                _enemyTDMScore.TrySetText(score.Enemies.ToString());
            }
        }

        /// <summary>
        /// Team ids are parsed from the score line and the enemy index is 1 minus the player's. For
        /// example, team "1" reads allies from TeamScores[1] and enemies from TeamScores[0]. A
        /// missing line or an unparsable id leaves the score as newly constructed.
        /// </summary>
        private TDMScore GetTDMScore()
        {
            TDMScore result = new TDMScore();
            var playerScore = UIUtils.PlayerScoreLine();
            int playerTeamId;
            if (playerScore != null && int.TryParse(playerScore.teamId, out playerTeamId) && MatchLogger.info.matchResult.TeamScores != null)
            {
                result.Allies = MatchLogger.info.matchResult.TeamScores[playerTeamId];
                result.Enemies = MatchLogger.info.matchResult.TeamScores[1 - playerTeamId];
            }
            return result;
        }

        /// <summary>
        /// Stops the finished retry and resets the delay sequence. Each profile is cached and
        /// offered to every line, and each line gets every id to match against.
        /// </summary>
        private void GetPlayersListSuccess(GetPlayersResponse result)
        {
            _getFriendsInfo = null;
            StopRetryCoroutine(true);

            if (result != null && result.Players != null)
            {
                foreach (PlayerProfile player in result.Players)
                {
                    _loadedProfiles[player.Player.Id] = player;

                    foreach (PostCombatTeamMemberElement postCombatLine in _teamMemberLines)
                    {
                        postCombatLine.PlayerClanInfoGot(player.Player.Id, player);
                    }
                }
            }
        }

        /// <summary>
        /// The pending retry is cleared without resetting delays, so the next timeout continues the
        /// sequence. A new retry starts only while the component is active, since Unity cannot
        /// start coroutines on inactive objects.
        /// </summary>
        private void GetPlayersListError(int status, ResponseError code, ErrorMessage message)
        {
            _getFriendsInfo = null;
            StopRetryCoroutine(false);
            if (isActiveAndEnabled)
            {
                StartRetryCoroutine();
            }
        }

        private void StartRetryCoroutine()
        {
            if (_retryCoroutine == null)
            {
                _retryCoroutine = StartCoroutine(GetPlayersListWithDelay(_playersListRepeater.NextTimeout()));
            }
        }

        /// <summary>
        /// The delay sequence resets only when a retry was pending; clearing the field is what lets
        /// StartRetryCoroutine schedule again.
        /// </summary>
        private void StopRetryCoroutine(bool resetPlayerListRepiter)
        {
            if (_retryCoroutine != null)
            {
                StopCoroutine(_retryCoroutine);
                _retryCoroutine = null;
                if (resetPlayerListRepiter)
                {
                    _playersListRepeater.Reset();
                }
            }
        }

        /// <summary>
        /// Player ids are read again when the delay ends, not when the retry was scheduled.
        /// </summary>
        private IEnumerator GetPlayersListWithDelay(float delay)
        {
            yield return new WaitForSeconds(delay);
            _getFriendsInfo = RestApiClient.FriendResource.GetFriendsInfoMultiStore(UIUtils.GetLastBattlePlayerIds(), GetPlayersListSuccess, GetPlayersListError);
        }

        /// <summary>
        /// Returns null for profiles not yet loaded; those lines receive them later through
        /// PlayerClanInfoGot.
        /// </summary>
        private PlayerProfile GetPlayerInfo(string profileId)
        {
            return _loadedProfiles.ContainsKey(profileId) ? _loadedProfiles[profileId] : null;
        }

        /// <summary>
        /// Rebuilds both team tables from the match result: lines are sorted per team, colored by
        /// side, and given squad labels and the first money entry. Profiles already cached go in
        /// directly, and the local player's line gets its own color.
        /// </summary>
        private void FillFrags()
        {
            _teamMemberLines = new List<PostCombatTeamMemberElement>();
            bool hasEnemyHappeningValues = false;
            bool hasFriendHappeningValues = false;

            if (MatchLogger.info != null && MatchLogger.info.matchResult != null)
            {
                friendlyTeamInfoPanel.Clear();
                enemyTeamInfoPanel.Clear();

                Dictionary<string, int> squadsIds = new Dictionary<string, int>();

                var teamMemberScoreLines = UIUtils.GetTeamMemberScoreLines();

                var playerScoreLine = UIUtils.PlayerScoreLine();
                string playerTeamId;

                if (playerScoreLine != null)
                {
                    playerTeamId = playerScoreLine.teamId;
                }
                else
                {
                    // Without the player's own score line, the logger's team id is used, or "0" if
                    // that is empty, and a diagnostic event is sent.
                    playerTeamId = !string.IsNullOrEmpty(MatchLogger.info.playerTeamId) ? MatchLogger.info.playerTeamId : "0";
                    AnalyticsUtils.DiagnosticPostCombatNoPlayerScoreInMatchResults(MatchLogger.info.battleId);
                }

                foreach (string teamId in teamMemberScoreLines.Keys)
                {
                    var scoreLines = teamMemberScoreLines[teamId];
                    scoreLines.Sort(UIUtils.BattleResultSortRules);
                    // Any team id other than the player's goes to the enemy panel.
                    var infoPanel = teamId == playerTeamId ? friendlyTeamInfoPanel : enemyTeamInfoPanel;
                    var teamColor = teamId == playerTeamId ? friendlyTeamTextColor : enemyTeamTextColor;
                    for (int i = 0; i < scoreLines.Count; i++)
                    {
                        var playerScore = scoreLines[i];

                        var playerName = string.Empty;
                        if (MatchLogger.info.actorsNames.ContainsKey(playerScore.playerId))
                        {
                            playerName = MatchLogger.info.actorsNames[playerScore.playerId];
                        }

                        var element = infoPanel.AddElement() as PostCombatTeamMemberElement;
                        // An element of another type is skipped and never joins _teamMemberLines.
                        if (element == null)
                        {
                            continue;
                        }

                        var squadLabelLocId = 0;
                        if (!string.IsNullOrEmpty(playerScore.SquadId))
                        {
                            if (Player.id.Equals(playerScore.playerId))
                            {
                                IsSquadMatch = true;
                            }

                            if (squadsIds.ContainsKey(playerScore.SquadId))
                            {
                                squadLabelLocId = squadsIds[playerScore.SquadId];
                            }
                            else
                            {
                                // Squads are numbered 1, 2, … in first-seen order across both
                                // teams, since squadsIds is shared. For example, a second squad on
                                // the enemy side gets 2 and is shown as -2.
                                squadLabelLocId = squadsIds.Count + 1;
                                squadsIds.Add(playerScore.SquadId, squadLabelLocId);
                            }

                            if (!teamId.Equals(playerTeamId))
                            {
                                squadLabelLocId *= -1;
                            }
                        }

                        CurrencyCount happening = CurrencyCount.Void;
                        var happeningsAmounts = playerScore.money.Count;
                        if (happeningsAmounts > 0)
                        {
                            // Only the first money entry is shown; a score line with none stays
                            // Void.
                            happening = (CurrencyCount)playerScore.money[0];
                        }
                        hasFriendHappeningValues |= teamId == playerTeamId && !happening.IsVoid;
                        hasEnemyHappeningValues |= teamId != playerTeamId && !happening.IsVoid;
                        element.IsAlly = (teamId == playerTeamId);

                        element.SetValues(
                            playerScore.playerId,
                            playerScore.store,
                            playerName,
                            Player.id.Equals(playerScore.playerId) ? playerLineTextColor : teamColor,
                            UIUtils.GetFormatedStringForBigValues(playerScore.damage),
                            UIUtils.GetFormatedStringForBigValues(playerScore.kills),
                            UIUtils.GetFormatedStringForBigValues(playerScore.capturedPoints),
                            playerScore.hard,
                            happening,
                            i % 2 == 1,
                            Player.id.Equals(playerScore.playerId),
                            GetPlayerInfo(playerScore.playerId),
                            squadLabelLocId);
                        _teamMemberLines.Add(element);
                    }
                }
            }

            // Applied after all lines exist, so every row knows whether either side has the
            // pumpkin column.
            _teamMemberLines.ForEach(x => x.SetHappeningState(hasFriendHappeningValues, hasEnemyHappeningValues));
            friendlyPumpkinsColumn.SetActive(hasFriendHappeningValues);
            enemyPumpkinsColumn.SetActive(hasEnemyHappeningValues);
        }

        private void FillMedals()
        {
            // Cleared first, so repeated UpdateTabs calls do not stack duplicate medals.
            ClearMedals();
            if (MatchLogger.info != null && MatchLogger.info.matchResult.rewards != null)
            {
                foreach (Reward reward in MatchLogger.info.matchResult.rewards)
                {
                    AddMedal(reward);
                }
                if (_medalsCount > 0)
                {
                    modeTabController.EnableTab((int)ScreenMode.Rewards);
                }
            }
        }

        /// <summary>
        /// Every MedalInfo whose name matches the reward type produces one medal, so one reward can
        /// yield several. The count grows only when the element is found and filled.
        /// </summary>
        private void AddMedal(Reward reward)
        {
            if (medals != null)
            {
                foreach (MedalInfo medal in medals)
                {
                    if (string.Equals(reward.rewardType, medal.name, StringComparison.OrdinalIgnoreCase))
                    {
                        RewardsListElement newMedal = Instantiate(medalPrefab);

                        if (newMedal != null)
                        {
                            RectTransform rect = newMedal.GetComponent<RectTransform>();
                            rect.SetParent(rewardsScrollPanel, false);

                            RewardsListElement element = newMedal.GetComponent<RewardsListElement>();
                            if (element != null)
                            {
                                element.SetValues(medal.nameKey, medal.sprite, Localization.GetText(medal.nameKey + "_desc", false), reward);
                                _medalsCount++;
                            }
                        }
                    }
                }
            }
        }

        private void ClearMedals()
        {
            foreach (RectTransform medal in rewardsScrollPanel)
            {
                // Unity's Destroy takes effect at the end of the frame, so removing children while
                // enumerating the panel does not disturb the loop.
                Destroy(medal.gameObject);
            }
            _medalsCount = 0;
        }

        private void ShowLoadingAnim(bool show)
        {
            loadingSymbolObject.SetActive(show);
        }

        private void AnimationFinished()
        {
            skipAnimationButton.gameObject.SetActive(false);
        }

        private void OnClanDetailsLoadingSuccess()
        {
            _bottomInitialization |= BottomInitialization.ClanDetails;
            OnBottomInitializationParticallyDone();
        }

        private void OnClanDetailsLoadingFailed(int code, ResponseError error, ErrorMessage message)
        {
            _bottomInitialization |= BottomInitialization.ClanDetails;
            OnBottomInitializationParticallyDone();
        }

        /// <summary>
        /// Example: only SquadRejoin set keeps Loading; once ClanDetails is also set, clan members
        /// and rejoined squad players get Member mode, everyone else Nobody.
        /// </summary>
        private void OnBottomInitializationParticallyDone()
        {
            if ((_bottomInitialization & BottomInitialization.ClanDetails) != 0 && (_bottomInitialization & BottomInitialization.SquadRejoin) != 0)
            {
                if (MenuContext.ClanController.IsClanMember || _rejoinedSquad)
                {
                    SetBottomPanelState(BottomPanelMode.Member);
                }
                else
                {
                    SetBottomPanelState(BottomPanelMode.Nobody);
                }
            }
            else
            {
                SetBottomPanelState(BottomPanelMode.Loading);
            }
        }

        /// <summary>
        /// Loading hides every control. Member shows the chat and back buttons. Nobody hides both
        /// and shows the hint panel, which is what enables the Team-tab clan hint.
        /// </summary>
        private void SetBottomPanelState(BottomPanelMode bottomPanelMode)
        {
            switch (bottomPanelMode)
            {
                case BottomPanelMode.Loading:
                    _backButton.gameObject.SetActive(false);
                    hintPanelWithButton.SetActive(false);
                    _chatButton.gameObject.SetActive(false);
                    _bottomPanelLoading.SetActive(true);
                    _isAllowedToShowTeamTabHintPanel = false;
                    break;
                case BottomPanelMode.Member:
                    hintPanelWithButton.SetActive(false);
                    _bottomPanelLoading.SetActive(false);
                    _chatButton.gameObject.SetActive(true);
                    _backButton.gameObject.SetActive(true);
                    _isAllowedToShowTeamTabHintPanel = false;
                    break;
                case BottomPanelMode.Nobody:
                    _bottomPanelLoading.SetActive(false);
                    hintPanelWithButton.SetActive(true);
                    _isAllowedToShowTeamTabHintPanel = true;
                    _chatButton.gameObject.SetActive(false);
                    _backButton.gameObject.SetActive(false);
                    break;
            }
        }
        /// <summary>
        /// This drops the pending rejoin so its callbacks are ignored, marks the rejoin step done,
        /// and points the back button to the hangar.
        /// </summary>
        private void OnResetSquad()
        {
            // Reached from the connection resolver's OnCancel and from squad-change mail when no
            // squad remains.
            Holder.SafeRelease(ref _squadRejoinHolder);
            _rejoinedSquad = false;
            OnRejoinAttemptDone();
            _backButtonText.text = Localization.GetText(PostCombatToHangar);
        }
    }
}
