/*
 * Debug panel for a king-of-the-hill match that shows the beacon pool state and each side's score
 * against the target score. Start turns the object off for any other match type. Otherwise it
 * subscribes to two mail messages and the model's score event and records the friendly team index.
 * OnDestroy removes these subscriptions.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Game.Mail;
using Game.Match;
using Game.Team;
using Solvovel.App.Utils.Extensions;

public class KothDebugInfo : MonoBehaviour
    , IMailSubscriber<ZonePoolStateChangedMessage>
    , IMailSubscriber<KingOfTheHillMatchConnectedMessage>
{
    [SerializeField]
    private GameObject _statPanel;
    [SerializeField]
    private Text _friendScores;
    [SerializeField]
    private Text _enemyScores;
    [SerializeField]
    private Text _beaconState;

    private KingOfTheHillMatch _match;
    private int _friendlyTeamId;
    private int _maxScore;
    
    private const string FriendScorePattern = "Friend score: {0}/{1}";
    private const string EnemyScorePattern = "Enemy score: {0}/{1}";
    /// <summary>
    /// Two decimals: a pool state of 0.5 shows as 0.50.
    /// </summary>
    private const string BeaconStatePattern = "Beacon state: {0:0.00}";

    public void MailReceived(ZonePoolStateChangedMessage message)
    {
        _beaconState.text = string.Format(BeaconStatePattern, message.ZoneController.PoolState);
    }

    public void MailReceived(KingOfTheHillMatchConnectedMessage message)
    {
        // Until this message arrives, the target is 0, so a score of 3 shows as 3/0.
        _maxScore = _match.KingOfTheHillTargetScores;
    }

    public void ShowHideStats()
    {
        _statPanel.SetActive(!_statPanel.IsActive());
    }

    private void Start()
    {
        _match = Match.instance as KingOfTheHillMatch;
        if (_match == null)
        {
            gameObject.SetActive(false);
            return;
        }

        MailMessenger.Subscribe<ZonePoolStateChangedMessage>(this);
        MailMessenger.Subscribe<KingOfTheHillMatchConnectedMessage>(this);

        // If the model is null here, no score updates are ever received.
        if (_match.KingOfTheHillModel != null)
        {
            _match.KingOfTheHillModel.TeamScoreChangedEvent += TeamScoreChanged;
        }

        _friendlyTeamId = ((ITeamMatch)_match).team.index;
    }

    private void TeamScoreChanged(int teamIdx, int score)
    {
        // Every non-friendly team writes to the same enemy text, so with several opponents the
        // last update wins.
        if (teamIdx == _friendlyTeamId)
        {
            _friendScores.text = string.Format(FriendScorePattern, score, _maxScore);
        }
        else
        {
            _enemyScores.text = string.Format(EnemyScorePattern, score, _maxScore);
        }
    }

    private void OnDestroy()
    {
        MailMessenger.Unsubscribe<ZonePoolStateChangedMessage>(this);
        MailMessenger.Unsubscribe<KingOfTheHillMatchConnectedMessage>(this);

        // _match is null when Start returned early or never ran.
        if (_match != null && _match.KingOfTheHillModel != null)
        {
            _match.KingOfTheHillModel.TeamScoreChangedEvent -= TeamScoreChanged;
        }
    }
}
