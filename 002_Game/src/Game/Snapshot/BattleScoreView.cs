/*
 * Rebuilds the post-battle score table whenever a SnapshotSettingsChanged message arrives. The
 * view subscribes to MailMessenger in Awake and unsubscribes in OnDestroy. Each message destroys
 * the rows left by the previous one. It then creates one row per team member: the player's own
 * team goes in the left list and every other team in the right list. Each row gets a squad number
 * and a festival reward. Once all rows exist, the view decides which reward columns and headers to
 * show and passes the column state back to each row.
 */
using BattleMechs.Client.Api.V2.Matches;
using BattleMechs.Client.Message.Battle;
using BattleMechs.Client.Message.Battle.Event;
using Solvovel.App.Components.Links.Common;
using Game.Localization;
using Game.Mail;
using Game.Snapshot;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Snapshot
{
    public class BattleScoreView : MonoBehaviour, IMailSubscriber<SnapshotSettingsChanged>
    {
        [SerializeField] Transform _lftList;
        [SerializeField] Transform _rhtList;

        [SerializeField] GameObject _lftFestivalRewardColumn;
        [SerializeField] GameObject _rhtFestivalRewardColumn;

        [SerializeField] GameObject _lftGoldRewardColumn;
        [SerializeField] GameObject _rhtGoldRewardColumn;

        [SerializeField] GameObject _winHeader;
        [SerializeField] GameObject _drawHeader;
        [SerializeField] GameObject _loseHeader;

        [SerializeField] Text _duelTitle;

        /// <summary>
        /// Rows built by the last applied message. They are destroyed and this list is cleared
        /// before new rows are made, so repeated messages replace the lists instead of adding to
        /// them.
        /// </summary>
        readonly List<BattleScoreTeammateView> _createdViews = new List<BattleScoreTeammateView>();

        /// <summary>
        /// CreateListItem loads the row prefab from this resource path. It is virtual so a subclass
        /// can supply a different row prefab.
        /// </summary>
        protected virtual string TeammateViewPrefabPath
        {
            get { return "UI/Snapshot/BattleScoreTeammateView"; }
        }

        /// <summary>
        /// Messages only reach this view while its object exists, because the subscription runs
        /// from Awake to OnDestroy.
        /// </summary>
        void Awake()
        {
            MailMessenger.Subscribe(this);
        }

        void OnDestroy()
        {
            MailMessenger.Unsubscribe(this);
        }

        public void MailReceived(SnapshotSettingsChanged message)
        {
            OnApplySnapshotSettings(message.Settings as BattleScoreSnapshotSettings);
        }

        protected virtual void OnApplySnapshotSettings(BattleScoreSnapshotSettings settings)
        {
            // Returning here skips the clearing step below, so the headers and rows from the
            // previous message stay on screen.
            if (settings.Info == null || settings.Info.matchResult == null)
            {
                return;
            }

         

            // Squad numbers are handed out in the order squads first appear across all teams in
            // this call. For example, if an ally in squad "A" is met first, "A" gets 1; an enemy
            // squad "B" met next gets 2, which is stored for the row as -2.
            var squadNumbers = new Dictionary<string, int>();

            _winHeader.SetActive(settings.Info.battleResult.Result == BattleResult.WIN);
            _drawHeader.SetActive(settings.Info.battleResult.Result == BattleResult.DRAW);
            _loseHeader.SetActive(settings.Info.battleResult.Result == BattleResult.LOSE);
            // In a duel the duel title is shown and both gold columns are hidden; the festival
            // columns are also forced off for duels further down.
            var duel = settings.Type == BattleScoreSnapshotSettings.BattleType.Duel;
            _duelTitle.gameObject.SetActive(duel);
            var hasFefiendHappening = false;
            var hasEnemyHappeining = false;
            
            _lftGoldRewardColumn.SetActive(!duel);
            _rhtGoldRewardColumn.SetActive(!duel);

            foreach (var oldView in _createdViews)
            {
                // Unity objects that were already destroyed compare equal to null, so this check
                // skips rows removed by other means.
                if (oldView != null)
                {
                    Destroy(oldView.gameObject);
                }
            }
            _createdViews.Clear();

            var teammateViews = new List<BattleScoreTeammateView>();
            foreach (var team in UIUtils.GetTeamMemberScoreLines().Keys)
            {
                var teamMembers = (UIUtils.GetTeamMemberScoreLines())[team];
                // Members are sorted in place by UIUtils.BattleResultSortRules, so the row index i
                // is the member's position after sorting.
                teamMembers.Sort(UIUtils.BattleResultSortRules);
                var isMyTeam = team == settings.Info.playerTeamId;
                var parent = isMyTeam ? _lftList : _rhtList;

                for (int i = 0; i < teamMembers.Count; i++)
                {
                    var playerStats = new TeammateInfo();
                    var memberMessage = teamMembers[i];
                    playerStats.PlayerId = memberMessage.playerId;
                    playerStats.FragCount = memberMessage.kills;
                    playerStats.CapturedPointCount = memberMessage.capturedPoints;
                    playerStats.Damage = memberMessage.damage;
                    playerStats.Reward = memberMessage.hard;

                    // When the id is missing from either dictionary, TryGetValue leaves the
                    // profile or name at null.
                    settings.LoadedProfiles.TryGetValue(memberMessage.playerId, out playerStats.PlayerProfile);
                    settings.Info.actorsNames.TryGetValue(memberMessage.playerId, out playerStats.PlayerName);
                    // #2972 [CustomMatch/Control1] Не отображается номер отряда
                    int squadNumber = 0;
                    // A member without a squad id keeps squad number 0, which marks the row as
                    // having no squad.
                    if (!string.IsNullOrEmpty(memberMessage.SquadId))
                    {
                        if (squadNumbers.ContainsKey(memberMessage.SquadId))
                        {
                            squadNumber = squadNumbers[memberMessage.SquadId];
                        }
                        else
                        {
                            // A new squad takes the next number after those already assigned in
                            // this call, so squad numbers start at 1.
                            squadNumber = squadNumbers.Count + 1;
                            squadNumbers.Add(memberMessage.SquadId, squadNumber);
                        }
                        if (!team.Equals(settings.Info.playerTeamId))
                        {
                            // The sign marks the side: positive means the player's team and
                            // negative means an opposing team. The stored value in the dictionary
                            // stays positive.
                            squadNumber *= -1;
                        }
                    }
                    playerStats.SquadNumber = squadNumber;
                    // --- #2972

                    CurrencyCount reward = CurrencyCount.Void;
                    // Only the first money entry counts as the festival reward. A member with no
                    // entries keeps CurrencyCount.Void.
                    var moneyEntriesCount = memberMessage.money.Count;
                    if (moneyEntriesCount > 0)
                    {
                        reward = memberMessage.money[0];
                    }
                    // hasEnemyHappeining collects non-void rewards from the player's own team, and
                    // hasFefiendHappening collects them from the other teams.
                    hasEnemyHappeining |= isMyTeam && !reward.IsVoid;
                    hasFefiendHappening |= !isMyTeam && !reward.IsVoid;

                    playerStats.festivalReward = reward;
                    var item = CreateListItem(parent, i, playerStats, isMyTeam, settings.Type);
                    teammateViews.Add(item);
                    _createdViews.Add(item);
                }
            }

            // The two flags are crossed back here, so the left column follows own-team rewards and
            // the right column follows other-team rewards; both stay off in a duel.
            var hasFefiendHappeningValues = hasEnemyHappeining && !duel;
            var hasEnemyHappeningValues = hasFefiendHappening && !duel;

            _lftFestivalRewardColumn.SetActive(hasFefiendHappeningValues);
            _rhtFestivalRewardColumn.SetActive(hasEnemyHappeningValues);

            // This runs only after every row exists, so each row receives the final flags for both
            // sides.
            teammateViews.ForEach(x => {
                x.SetHappeningState(hasFefiendHappeningValues, hasEnemyHappeningValues);
            });

        }

        BattleScoreTeammateView CreateListItem(Transform parent, int index, TeammateInfo teammateInfo, bool myTeam, BattleScoreSnapshotSettings.BattleType battleType)
        {
            var obj = UIUtils.InstantinateElement(TeammateViewPrefabPath);
            var element = obj.GetComponent<BattleScoreTeammateView>();
            // Passing false keeps the prefab's local layout instead of preserving its world
            // position under the new parent.
            element.transform.SetParent(parent, false);
            element.Index = index;
            element.MyTeam = myTeam;
            element.BattleType = battleType;
            element.TeammateInfo = teammateInfo;
            return element;
        }
    }
}
