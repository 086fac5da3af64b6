/*
 * Runs the screen shown after a duel battle: the win, draw or lose header, the two team score
 * tables, TDM team totals, a share-screenshot button and a back button. On show it starts a duel
 * connection-lost resolver, subscribes to mail messages and match-logger events, and either fills
 * the tables at once or shows a loading symbol until a result event arrives. Each result event
 * rebuilds the header and rows and requests player profiles, retrying failed requests through a
 * coroutine timed by a Repeater. The duel rejoin outcome, kick and duel-change messages set
 * _rejoinedDuel, which decides where the back button leads. Hiding or destroying the part stops
 * coroutines and removes every subscription.
 */
#define SHOW_LOG

using System;
using System.Collections;
using System.Collections.Generic;
using Game;
using Game.Core;
using Game.Localization;
using Game.Logger;
using Game.Mail;
using Game.Mail.DuelMailMessages;
using Game.Match;
using Game.Snapshot;
using Solvovel.App.Components.Links.Common;
using Solvovel.App.Utils.Extensions;
using BattleMechs.Client;
using BattleMechs.Client.Api.V1.Clans;
using BattleMechs.Client.Api.V1.Players;
using BattleMechs.Client.Message;
using BattleMechs.Client.Message.Battle;
using BattleMechs.Client.Message.Battle.Event;
using UnityEngine;
using UnityEngine.UI;

namespace GameUI
{
    /// <summary>
    /// Receives three mail message types through MailMessenger; subscriptions exist only between
    /// OnShowActions and OnHideActions.
    /// </summary>
    public class PostCombatDuelScreenPart : BaseUIScreenPart, 
        IMailSubscriber<LoggerChangedMailMessage>,
        IMailSubscriber<DuelKickedMessage>,
        IMailSubscriber<DuelChangedLocalMessage>
    {
        #region Editor accessable variables
        [Header("Header")]
        [SerializeField]
        private Image _winHeader;
        [SerializeField]
        private Image _drawHeader;
        [SerializeField]
        private Image _loseHeader;
        [SerializeField]
        private Text _scoreText;
        [SerializeField]
        private GameObject _scoreAnimation;

        [Header("Table")]
        [SerializeField]
        private BaseInfoPanel _friendlyTeamInfoPanel;
        [SerializeField]
        private BaseInfoPanel _enemyTeamInfoPanel;
        [SerializeField]
        private Color _playerLineTextColor;
        [SerializeField]
        private Color _friendlyTeamTextColor;
        [SerializeField]
        private Color _enemyTeamTextColor;

        [Header("Bottom block")]
        [SerializeField]
        private GameObject _bottomLoading;
        [SerializeField]
        private Button _shareButton;
        [SerializeField]
        private Button _backButton;
        [SerializeField]
        private Text _backButtonText;

        [Space(10.0f)]
        [SerializeField]
        private GameObject _loadingSymbolObject;
        [SerializeField]
        private Text _battleResultText;

        [Header("TDM")]
        [SerializeField]
        private Text _alliesScoreResulText;
        [SerializeField]
        private Text _enemyScoreResulText;
        [SerializeField]
        private GameObject _alliesScore;
        [SerializeField]
        private GameObject _enemyScore;

        
        #endregion

        #region Variables
        /// <summary>
        /// Profiles keyed by player id, filled by GetPlayersListSuccess and read by FillFrags rows
        /// and the share snapshot; later responses overwrite earlier entries, and nothing clears
        /// the dictionary between refreshes.
        /// </summary>
        private Dictionary<string, PlayerProfile> _loadedProfiles = new Dictionary<string, PlayerProfile>(12);
        /// <summary>
        /// Gives the delay for each profile retry through NextTimeout; StopRetryCoroutine resets it
        /// only when asked to and only if a retry was running.
        /// </summary>
        private Repeater _playersListRepeater = new Repeater();
        /// <summary>
        /// Non-null while a delayed retry is pending or has run without being stopped, which keeps
        /// StartRetryCoroutine from starting a second one.
        /// </summary>
        private Coroutine _retryCoroutine;

        /// <summary>
        /// Holders for the pending profile and duel rejoin requests, released through
        /// Holder.SafeRelease when the request ends or the part is destroyed.
        /// </summary>
        private Holder _getFriendsInfo;
        private Holder _duelRejoinHolder;
        /// <summary>
        /// Rows built by the most recent FillFrags; every call replaces the list, so profile
        /// updates reach only the current rows.
        /// </summary>
        private List<PostCombatTeamMemberElement> _teamMemberLines;
        /// <summary>
        /// True after a successful rejoin or a change to a valid duel; it selects both the back
        /// button label and its destination.
        /// </summary>
        private bool _rejoinedDuel;

    	private SnapshotRequest _snapshotRequest;
        private ConnectionLostResolver _connectionLostResolver;
        
        private const string PostCombatDetailsTag = "duel/postcombat_score";
        private const string PostCombatErrorServerUnavailable = "postcombat/error_server_unavailable";
        private const string PostCombatToHangar = "toHangar";
        private const string PostCombatToDuel = "duel/postcombat_toduel_button";
        private const string SnapshotPrefabName = "UI/Snapshot/PostCombatSnapshotUI";
        private const string TDM_SNAPSHOT_PREFAB_NAME = "UI/Snapshot/TDMPostCombatSnapshotUI";
    	/// <summary>
    	/// Width and height, in pixels, passed as w and h to the snapshot settings.
    	/// </summary>
    	private const int SnapshotSx = 1200;
    	private const int SnapshotSy = 630;
        
        private const string WIN_BATTLE_RESULT_KEY = "WIN";
        private const string DRAW_BATTLE_RESULT_KEY = "DRAW";
        private const string LOSE_BATTLE_RESULT_KEY = "LOSE";
        #endregion

        #region Implement IMailSubscriber

        /// <summary>
        /// Called on every show, and paired with Unsubscribe in OnHideActions so handlers are never
        /// added twice across show and hide cycles.
        /// </summary>
        private void Subscribe()
        {
            SubscribeToLogger();
            MailMessenger.Subscribe<LoggerChangedMailMessage>(this);
            MailMessenger.Subscribe<DuelKickedMessage>(this);
            MailMessenger.Subscribe<DuelChangedLocalMessage>(this);
        }

        private void Unsubscribe()
        {
            UnSubscribeFromLogger();
            MailMessenger.Unsubscribe<LoggerChangedMailMessage>(this);
            MailMessenger.Unsubscribe<DuelKickedMessage>(this);
            MailMessenger.Unsubscribe<DuelChangedLocalMessage>(this);
        }

        public void MailReceived(LoggerChangedMailMessage message)
        {
            OnLoggerChanged(message.MatchInfo);
        }

        /// <summary>
        /// After a kick, the flag is cleared and any pending rejoin holder is released before the
        /// button is set up, so the back button reads and leads to the hangar.
        /// </summary>
        public void MailReceived(DuelKickedMessage message)
        {
            DuelErrorPopup.CreateKicked(message);
            _rejoinedDuel = false;
            Holder.SafeRelease(ref _duelRejoinHolder);
            SetupBackButton();
        }

        /// <summary>
        /// An invalid duel is handled like a connection-lost cancel; a valid one marks the duel as
        /// rejoined and reveals the button with the duel label.
        /// </summary>
        public void MailReceived(DuelChangedLocalMessage message)
        {
            if (!DuelManager.HasValidDuel)
            {
                OnResetDuel();
            }
            else
            {
                _rejoinedDuel = true;
                SetupBackButton();
            }
        }

        #endregion

        #region Snapshot
        /// <summary>
        /// The button stays disabled until OnSnapshotFinished, which blocks overlapping snapshot
        /// requests; TDM matches use a prefab and settings that also carry the team totals.
        /// </summary>
        public void OnShareButtonClick()
        {
            _shareButton.enabled = false;
            
            SnapshotSettings settings;
            string prefabName;
            if (MatchLogger.info.MatchType == MatchType.TDM)
            {
                TDMScore score = GetTDMScore();
                settings = new TDMBattleScoreSnapshotSettings
                {
                    w = SnapshotSx, h = SnapshotSy,
                    Info = MatchLogger.info,
                    LoadedProfiles = _loadedProfiles,
                    Type = BattleScoreSnapshotSettings.BattleType.Duel,
                    AllyScore = score.Allies,
                    EnemyScore = score.Enemies
                };
                prefabName = TDM_SNAPSHOT_PREFAB_NAME;
            }
            else
            {
                settings = new BattleScoreSnapshotSettings
                {
                    w = SnapshotSx, h = SnapshotSy,
                    Info = MatchLogger.info,
                    LoadedProfiles = _loadedProfiles,
                    Type = BattleScoreSnapshotSettings.BattleType.Duel
                };

                prefabName = SnapshotPrefabName;
            }

            // Success and failure both end in OnSnapshotFinished, which drops the request and
            // re-enables the button.
            _snapshotRequest = new SnapshotRequest(
                prefabName,
                OnSnapshotSuccess,
                OnSnapshotFailure,
                settings,
                gameObject,
                "SnapshotAgent"
            );

            _snapshotRequest.Launch();
        }

        private void OnSnapshotSuccess(SnapshotRequest sender)
        {
            PostInfo.PostType postType = PostInfo.PostType.PostcombatDuel;
            MenuContext.ShareService.ShareScreenshot(postType, sender.Snapshot);
            OnSnapshotFinished();
        }

        private void OnSnapshotFailure(SnapshotRequest sender)
        {
            OnSnapshotFinished();
        }

        private void OnSnapshotFinished()
        {
            _snapshotRequest = null;
            _shareButton.enabled = true;
        }
        #endregion

        #region Logger

        /// <summary>
        /// Re-binds the three result handlers to whatever MatchLogger.info holds now; removing them
        /// first keeps a handler from being attached twice to the same object.
        /// </summary>
        private void OnLoggerChanged(IMatchInfo obj)
        {
            UnSubscribeFromLogger();
            SubscribeToLogger();
        }

        /// <summary>
        /// With no match info nothing is attached; a later LoggerChangedMailMessage gives another
        /// chance to subscribe.
        /// </summary>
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

        #endregion

        #region Base UI

        /// <summary>
        /// The previous resolver is detached and stopped before it is replaced, so only one
        /// resolver can call OnResetDuel. The back button stays hidden until the rejoin outcome is
        /// known, with the bottom loading shown meanwhile; without a valid duel the button appears
        /// at once.
        /// </summary>
        protected override void OnShowActions()
        {
            base.OnShowActions();

            if (_connectionLostResolver != null)
            {
                _connectionLostResolver.OnCancel -= OnResetDuel;
                _connectionLostResolver.Stop();
            }

            _connectionLostResolver = new DuelConnectionLostResolver();
            _connectionLostResolver.OnCancel += OnResetDuel;
            _connectionLostResolver.Start();
            
            
            Subscribe();

            // A complete result fills the tables immediately; otherwise the loading symbol stays
            // on until OnBattleResultRecieved calls UpdateTabs(true).
            if (MatchLogger.info != null && MatchLogger.info.matchResult != null && MatchLogger.info.matchResult.complete)
            {
                UpdateTabs(true);
            }
            else
            {
                ShowLoadingAnim(true);
            }

            _backButton.gameObject.SetActive(false);
            _shareButton.gameObject.SetActive(Player.ShareIsEnabled);

            if (DuelManager.HasValidDuel)
            {
                _duelRejoinHolder = PlayerContext.DuelManager.RejoinAfterBattle(OnRejoinDuelSuccess, OnRejoinDuelFailed);
                _bottomLoading.gameObject.SetActive(true);
            }
            else
            {
                SetupBackButton();
            }
        }

        /// <summary>
        /// Runs OnHideActions to remove subscriptions, then releases both request holders so their
        /// callbacks are not kept by this object.
        /// </summary>
        protected override void OnDestroy()
        {
            if (_connectionLostResolver != null)
            {
                _connectionLostResolver.OnCancel -= OnResetDuel;
                _connectionLostResolver.Stop();
            }
            
            StopAllCoroutines();
            OnHideActions();
            Holder.SafeRelease(ref _getFriendsInfo);
            Holder.SafeRelease(ref _duelRejoinHolder);
            base.OnDestroy();
        }

        protected override void OnHideActions()
        {
            StopAllCoroutines();
            Unsubscribe();
            base.OnHideActions();
        }

        /// <summary>
        /// Clears the match logger before leaving. A rejoined, still-valid duel opens the Duel
        /// screen; a rejoined duel that is no longer valid shows an error popup and falls through
        /// to the Garage; with no rejoin the Garage opens directly.
        /// </summary>
        public void OnBackButtonClicked()
        {
            MatchLogger.Clear();
            if (_rejoinedDuel)
            {
                if (DuelManager.HasValidDuel)
                {
                    MenuContext.CoreGameUI.UIRoot.ScreensManager.ShowScreen(ScreensManager.Screens.Duel, null);
                    return;
                }

                DuelErrorPopup.CreateCommon();
            }

            MenuContext.CoreGameUI.UIRoot.ScreensManager.ShowScreen(ScreensManager.Screens.Garage, null);
        }

        /// <summary>
        /// Swaps the bottom loading for the back button, labelled for the duel or the hangar
        /// depending on _rejoinedDuel.
        /// </summary>
        private void SetupBackButton()
        {
            _backButtonText.text = Localization.GetText(_rejoinedDuel ? PostCombatToDuel : PostCombatToHangar);
            _backButton.gameObject.SetActive(true);
            _bottomLoading.gameObject.SetActive(false);
        }

        /// <summary>
        /// A final result passes true, which hides the loading symbol; an intermediate result
        /// refreshes the tables but keeps the loading symbol visible.
        /// </summary>
        private void OnBattleResultRecieved(BattleResultInfo info)
        {
            Player.LoadLightInfo(null);
            UpdateTabs(true);
        }

        private void OnIntermediateResultRecieved(BattleResultInfo info)
        {
            Player.LoadLightInfo(null);
            UpdateTabs(false);
        }

        /// <summary>
        /// The popup's only button runs the same path as the back button, so it clears the logger
        /// and navigates.
        /// </summary>
        private void OnBattleResultError()
        {
            ShowLoadingAnim(false);
            UniversalPopupParameters parameter = new UniversalPopupParameters()
            {
                MainText = Localization.GetText(PostCombatErrorServerUnavailable),
                DialogType = UniversalPopupParameters.PopupType.SystemPopup,
                Buttons = new []{ new ButtonForPopupParameters()
                {
                    Text = Localization.GetText(PostCombatToHangar),
                    OnClick = OnBackButtonClicked
                }}
            };
            UniversalPopup.Create(parameter);
        }

        /// <summary>
        /// Profiles are requested only once the player's level reaches
        /// PostmatchDetailsAvailableFrom; with no player ids, a pending retry is stopped and the
        /// repeater reset. The header and rows are rebuilt at every level, and rows use whatever
        /// profiles are already cached.
        /// </summary>
        private void UpdateTabs(bool resultComplete = false)
        {
            if (Player.level >= ClanController.ClanSettings.PostmatchDetailsAvailableFrom)
            {
                List<GetPlayerInfoMultiStoreRequest.Player> ids = UIUtils.GetLastBattlePlayerIds();
                if (ids.Count > 0)
                {
                    _getFriendsInfo = FriendResource.GetFriendsInfoMultiStore(ids, GetPlayersListSuccess, GetPlayersListError);
                }
                else
                {
                    StopRetryCoroutine(true);
                }
            }

            if (resultComplete)
            {
                ShowLoadingAnim(false);
            }

            UpdateHeader();
            FillFrags();
        }

        private void UpdateHeader()
        {
            if (MatchLogger.info == null || MatchLogger.info.battleResult == null)
                return;

            // A result outside the three cases leaves the key empty, and every header image is
            // hidden.
            string battleResultKey = string.Empty;

            switch (MatchLogger.info.battleResult.Result)
            {
                case BattleResult.Win:
                    battleResultKey = WIN_BATTLE_RESULT_KEY;
                    break;
                case BattleResult.Draw:
                    battleResultKey = DRAW_BATTLE_RESULT_KEY;
                    break;
                case BattleResult.Lose:
                    battleResultKey = LOSE_BATTLE_RESULT_KEY;
                    break;
            }

            _winHeader.gameObject.SetActive(MatchLogger.info.battleResult.Result == BattleResult.Win);
            _drawHeader.gameObject.SetActive(MatchLogger.info.battleResult.Result == BattleResult.Draw);
            _loseHeader.gameObject.SetActive(MatchLogger.info.battleResult.Result == BattleResult.Lose);

            _battleResultText.TrySetText(Localization.GetText(battleResultKey));

            // The TDM score objects are shown only for TDM matches, so other match types hide them
            // here.
            _alliesScore.TrySetActive(MatchLogger.info.MatchType == MatchType.TDM);
            _enemyScore.TrySetActive(MatchLogger.info.MatchType == MatchType.TDM);

            if (MatchLogger.info.MatchType == MatchType.TDM)
            {
                TDMScore score = GetTDMScore();

                _alliesScoreResulText.TrySetText(score.Allies.ToString());
                _enemyScoreResulText.TrySetText(score.Enemies.ToString());
            }
        }

        /// <summary>
        /// Assumes exactly two teams with ids 0 and 1: team "0" gives Allies TeamScores[0] and
        /// Enemies TeamScores[1], and team "1" gives the reverse. An unparsable id or missing
        /// TeamScores leaves both fields at their defaults.
        /// </summary>
        private TDMScore GetTDMScore()
        {
            TDMScore score = new TDMScore();
            ScoreLineMessage playerScore = UIUtils.PlayerScoreLine();
            int playerTeamId;
            if (int.TryParse(playerScore.teamId, out playerTeamId) &&
                MatchLogger.info.matchResult.TeamScores != null)
            {
                score.Allies = MatchLogger.info.matchResult.TeamScores[playerTeamId];
                score.Enemies = MatchLogger.info.matchResult.TeamScores[1 - playerTeamId];
            }

            return score;
        }

        /// <summary>
        /// Success releases the holder and stops any pending retry, resetting the repeater. Each
        /// profile is cached and offered to every current row, and each row checks the id itself.
        /// </summary>
        private void GetPlayersListSuccess(GetPlayersResponse result)
        {
            Holder.SafeRelease(ref _getFriendsInfo);

            StopRetryCoroutine(true);

            if (result != null && result.Players != null)
            {
                foreach (PlayerProfile profile in result.Players)
                {
                    _loadedProfiles[profile.Player.Id] = profile;

                    foreach (PostCombatTeamMemberElement line in _teamMemberLines)
                    {
                        line.PlayerClanInfoGot(profile.Player.Id, profile);
                    }
                }
            }
        }

        /// <summary>
        /// Stops the pending retry without resetting the repeater, so the next NextTimeout
        /// continues the sequence. Stopping also clears _retryCoroutine, which lets
        /// StartRetryCoroutine schedule a new retry; no retry is scheduled while the part is
        /// inactive.
        /// </summary>
        private void GetPlayersListError(int status, ResponseError code, ErrorMessage message)
        {
            Holder.SafeRelease(ref _getFriendsInfo);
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
        /// Reads the player ids again after the wait, so the retry uses the current last-battle
        /// list.
        /// </summary>
        private IEnumerator GetPlayersListWithDelay(float delay)
        {
            yield return new WaitForSeconds(delay);
            _getFriendsInfo = FriendResource.GetFriendsInfoMultiStore(UIUtils.GetLastBattlePlayerIds(), GetPlayersListSuccess, GetPlayersListError);
        }

        /// <summary>
        /// Returns null for a player whose profile has not arrived yet; that row receives the
        /// profile later through PlayerClanInfoGot.
        /// </summary>
        private PlayerProfile GetPlayerInfo(string profileId)
        {
            if (_loadedProfiles.ContainsKey(profileId))
                return _loadedProfiles[profileId];

            return null;
        }

        /// <summary>
        /// The row list is recreated before the null check, so without a match result it stays
        /// empty and both panels keep their old contents.
        /// </summary>
        private void FillFrags()
        {
            _teamMemberLines = new List<PostCombatTeamMemberElement>();

            if (MatchLogger.info != null && MatchLogger.info.matchResult != null)
            {
                _friendlyTeamInfoPanel.Clear();
                _enemyTeamInfoPanel.Clear();

                foreach (string teamId in UIUtils.GetTeamMemberScoreLines().Keys)
                {
                    List<ScoreLineMessage> teammembers = UIUtils.GetTeamMemberScoreLines()[teamId];
                    // Sorts the list returned by GetTeamMemberScoreLines in place, then uses it to
                    // build that team's panel.
                    teammembers.Sort(UIUtils.BattleResultSortRules);

                    // A team goes to the friendly panel only when its id equals the logger's
                    // playerTeamId; every other team goes to the enemy panel.
                    bool friendlyTeam = string.Equals(teamId, MatchLogger.info.playerTeamId);
                    BaseInfoPanel panel = friendlyTeam ? _friendlyTeamInfoPanel : _enemyTeamInfoPanel;
                    Color teamTextColor = friendlyTeam ? _friendlyTeamTextColor : _enemyTeamTextColor;

                    for (int i = 0; i < teammembers.Count; i++)
                    {
                        ScoreLineMessage slm = teammembers[i];
                        string pilotName = string.Empty;

                        if (MatchLogger.info.actorsNames.ContainsKey(slm.playerId))
                        {
                            pilotName = MatchLogger.info.actorsNames[slm.playerId];
                        }

                        // An element that is not a PostCombatTeamMemberElement is skipped and not
                        // tracked, so it gets no profile updates.
                        PostCombatTeamMemberElement element = panel.AddElement() as PostCombatTeamMemberElement;

                        if (element == null)
                        {
                            continue;
                        }

                        // The local player's row uses _playerLineTextColor instead of the team
                        // colour, and i % 2 == 1 flags rows 1, 3 and 5 for alternate styling.
                        element.SetValues(slm.playerId, slm.store, pilotName,
                                          Player.id.Equals(slm.playerId) ? _playerLineTextColor : teamTextColor, 
                                          UIUtils.GetFormatedStringForBigValues(slm.damage),
                                          UIUtils.GetFormatedStringForBigValues(slm.kills),
                                          UIUtils.GetFormatedStringForBigValues(slm.capturedPoints),
                                          0, CurrencyCount.Void, i % 2 == 1, Player.id.Equals(slm.playerId),
                                          GetPlayerInfo(slm.playerId), 0, false, false);

                        _teamMemberLines.Add(element);
                    }
                }
            }
        }

        private void ShowLoadingAnim(bool show)
        {
            _loadingSymbolObject.SetActive(show);
        }

        /// <summary>
        /// Does nothing without a valid duel and hides the score text if either team is missing.
        /// Scores are ordered from the player's side: if Team1 is mine with 2 wins and Team2 has 1,
        /// the text is the localized label followed by " 2 : 1".
        /// </summary>
        private void RefreshDuelState()
        {
            if (!DuelManager.HasValidDuel)
            {
                return;
            }

            if (PlayerContext.DuelManager.Duel.Team1 == null || PlayerContext.DuelManager.Duel.Team2 == null)
            {
                _scoreText.gameObject.SetActive(false);
                return;
            }

            int enemyScore;
            int allyScore;

            if (PlayerContext.DuelManager.Duel.Team1.IsMine)
            {
                allyScore = PlayerContext.DuelManager.Duel.Team1.WinCount;
                enemyScore = PlayerContext.DuelManager.Duel.Team2.WinCount;
            }
            else
            {
                enemyScore = PlayerContext.DuelManager.Duel.Team1.WinCount;
                allyScore = PlayerContext.DuelManager.Duel.Team2.WinCount;
            }

            string result = string.Format(" {0} : {1}", allyScore, enemyScore);

            _scoreText.text = Localization.GetText(PostCombatDetailsTag) + result;
            _scoreAnimation.SetActive(false);
        }

        private void OnRejoinDuelSuccess()
        {
            Holder.SafeRelease(ref _duelRejoinHolder);
            _rejoinedDuel = true;
            SetupBackButton();
        }

        /// <summary>
        /// A failed rejoin leaves the duel before showing the button, so _rejoinedDuel stays false
        /// and the button leads to the hangar.
        /// </summary>
        private void OnRejoinDuelFailed(int status, ResponseError code, ErrorMessage message)
        {
            Holder.SafeRelease(ref _duelRejoinHolder);
            PlayerContext.DuelManager.LeaveDuel();

            SetupBackButton();
        }

        /// <summary>
        /// Used by the connection-lost resolver's cancel and by duel-change messages with no valid
        /// duel: it drops the rejoin state and pending request, then shows the hangar button.
        /// </summary>
        private void OnResetDuel()
        {
            _rejoinedDuel = false;
            Holder.SafeRelease(ref _duelRejoinHolder);
            SetupBackButton();
        }
        #endregion
    }
}
