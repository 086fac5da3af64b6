/*
 * Tracks league state for the menu: division definitions, cached division scoreboards,
 * end-of-season and clan level-up rewards, and the league transition from the last battle. Begin
 * hooks reward fetching to player load and level-up, and End unhooks it, releases pending requests
 * and clears the caches. A successful rewards request stores the reward sets and shows popups
 * whose confirmation registers signed transactions and applies them to the wallet. It also starts
 * a coroutine that fetches rewards again when the season countdown runs out. Division lookups
 * index into the config loaded by GetDivisions, so they need that call to have succeeded first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BattleMechs.Client;
using BattleMechs.Client.Api.V1.Leagues;
using BattleMechs.Client.Message;
using BattleMechs.Client.Message.Battle;
using Game.Core;
using Game.Core.ApplicationProfiles;
using Game.Mail;
using Game.Requests;
using Scripts.Utils;
using TinyFSM;
using UnityEngine;
using Object = System.Object;

public class LeagueManager : Service
{
    public enum LeagueType
    {
        Personal,
        Clan
    }

    public enum PlayerSeasonState
    {
        Qualification,
        Normal,
        ChallengeDecrease,
        ChallengeIncrease,
        Error
    }

    /// <summary>
    /// DateTime.MinValue means no season end is known yet, and SeasonCountdown then reports -1.
    /// </summary>
    private DateTime              _seasonEnd                = DateTime.MinValue;
    private LeagueRewardsResponseEntry _personalSeasonRewards;
    private List<LeagueRewardsResponseEntry> _clanSeasonRewards;
    private List<LeagueRewardsResponseEntry> _clanLevelUpRewards;
    /// <summary>
    /// Division already rewarded for a promotion; CheckTransitionToNewDivision returns false for it
    /// so the same promotion is not reported twice.
    /// </summary>
    private DivisionInfo          _gotRewardForDivisionChange;
    private Coroutine             _endSeasonCoroutine;
    /// <summary>
    /// Set by CheckTransitionToNewDivision, even to null; while it carries a transition target,
    /// PlayerIsQualified and PlayerScore read from that target instead of the player data.
    /// </summary>
    private LeagueResultMessage    _leagueResultMessage;

    private LeagueRewardsRequest _leagueRewardsRequest;
    private Holder               _currentDivisionRequest;
    private Holder               _divisionsRequest;
    private Holder               _topDivisionRequest;
    private DivisionsConfig      Divisions { get; set; }
    /// <summary>
    /// One list per league type, each holding only the first division of every league name (see
    /// FillLeagueList); null until ApplyDivisions runs.
    /// </summary>
    public Dictionary<LeagueType, List<DivisionInfo>> Leagues { get; private set; }

    public bool PlayerIsQualified
    {
        // A player counts as qualified after a battle when the transition target has any division.
        get { return ResultTarget == null ? Player.serverPlayerData.leagueSeasonQualified : ResultTarget.Division != null; }
    }

    public int PlayerScore
    {
        get { return ResultTarget == null ? Player.leagueScore : ResultTarget.Scores; }
    }

    /// <summary>
    /// The stored battle result's target side; null without a result or its transition.
    /// </summary>
    private BattleMechs.Client.Message.battle.League.TransitionEntryMessage ResultTarget
    {
        get { return _leagueResultMessage == null || _leagueResultMessage.Transition == null ? null : _leagueResultMessage.Transition.To; }
    }

    public Holder GetTopDivisionScoreboard(Action<DivisionScoreboard> onSuccess, ErrorCallback onFail)
    {
        // A cached scoreboard younger than CacheLifetime is returned at once and the method gives
        // back null, so callers must accept a null holder.
        if (_cachedTopDivisionScoreboard != null && ServerTimeUtils.NowTimestamp() - _lastCacheTimestampTop < CacheLifetime)
        {
            onSuccess.SafeInvoke(_cachedTopDivisionScoreboard);
            return null;
        }

        var outerHolder = new SimpleHolder();

        // The response is cached even if the caller has released the outer holder; only the
        // callbacks are skipped in that case.
        _topDivisionRequest = RestApiClient.LeagueResource.GetTopPlayersScoreboard(response =>
        {
            _cachedTopDivisionScoreboard   = response;
            _lastCacheTimestampTop = ServerTimeUtils.NowTimestamp();
            if (outerHolder.SafeCheck())
                onSuccess.SafeInvoke(_cachedTopDivisionScoreboard);
        }, (s, c, m) =>
        {
            if (outerHolder.SafeCheck())
                onFail.SafeInvoke(s, c, m);
        });

        return outerHolder;
    }

    public Holder GetDivisions(Action<DivisionsConfig> onSuccess, ErrorCallback onFail)
    {
        // Once the config is loaded it is never fetched again while this service lives; End does
        // not clear it.
        if (Divisions != null)
        {
            onSuccess.SafeInvoke(Divisions);
            return null;
        }

        Holder outerHolder = new SimpleHolder();

        _divisionsRequest = RestApiClient.LeagueResource.GetDivisions(response =>
        {
            // Divisions are applied before the holder check, so a released caller still leaves the
            // config loaded for later lookups.
            ApplyDivisions(response);
            if (outerHolder.SafeCheck())
            {
                outerHolder.SafeRelease();
                onSuccess.SafeInvoke(response);
            }
        }, (s, c, m) =>
        {
            if (outerHolder.SafeCheck())
            {
                outerHolder.SafeRelease();
                onFail.SafeInvoke(s, c, m);
            }
        });

        return outerHolder;
    }

    public Holder GetCurrentDivisionScoreboard(Action<DivisionScoreboard> onSuccess, ErrorCallback onFail, int tryCount = 0)
    {
        if (_cachedCurrentDivisionScoreboard != null && ServerTimeUtils.NowTimestamp() - _lastCacheTimestampCurrent < CacheLifetime)
        {
            onSuccess.SafeInvoke(_cachedCurrentDivisionScoreboard);
            return null;
        }

        Holder outerHolder = new SimpleHolder();

        _currentDivisionRequest = RestApiClient.LeagueResource.GetCurrentDivisionScoreboard(response =>
        {
            _cachedCurrentDivisionScoreboard     = response;
            // Sorts the cached list in place by score, highest first: scores 10, 40, 25 become 40,
            // 25, 10.
            _cachedCurrentDivisionScoreboard.Scoreboard.Sort((a, b) => b.Scores.CompareTo(a.Scores));
            _lastCacheTimestampCurrent = ServerTimeUtils.NowTimestamp();
            if (outerHolder.SafeCheck())
                onSuccess.SafeInvoke(_cachedCurrentDivisionScoreboard);
        }, (status, code, message) =>
        {
            if (outerHolder.SafeCheck())
            {
                outerHolder.SafeRelease();
                onFail.SafeInvoke(status, code, message);
            }
        });

        return outerHolder;
    }

    public override void Begin()
    {
        // Rewards are fetched now if the player is already loaded, otherwise when loading
        // finishes.
        if (Player.isLoaded)
        {
            GetSeasonReward();
        }
        else
        {
            Player.playerLoadedEvent += GetSeasonReward;
        }

        // Level-up retries the fetch because personal league availability depends on the player
        // level.
        Player.playerLevelUpEvent += GetSeasonReward;
    }

    public override void End()
    {
        Player.playerLoadedEvent  -= GetSeasonReward;
        Player.playerLevelUpEvent -= GetSeasonReward;

        _divisionsRequest.SafeRelease();
        _topDivisionRequest.SafeRelease();
        _currentDivisionRequest.SafeRelease();

        // Stops an in-flight rewards request so its callbacks cannot run after the service has
        // ended.
        Request.Stop(ref _leagueRewardsRequest);

        ResetCache();
        StopEndSeasonCoroutine();
    }

    public bool IsPersonalLeagueAvailable()
    {
        // Needs custom params, a UI not disabled by them, and level at least
        // LeagueAvailableSinceLevel: with that set to 5, level 4 gives false and level 5 gives
        // true.
        return Player.serverCustomParamsData != null && !Player.serverCustomParamsData.leaguesUIDisabled && !(Player.level < Player.serverCustomParamsData.LeagueAvailableSinceLevel);
    }
    
    public bool IsClanLeagueAvailable
    {
        get { return Player.serverCustomParamsData != null && Player.serverCustomParamsData.ClanLeagueEnabled; }
    }

    /// <summary>
    /// True while a reward set is held; the personal set clears after its transaction registers,
    /// the clan set as soon as any of its popups is confirmed.
    /// </summary>
    public bool HasEndSeasonReward(LeagueType leagueType)
    {
        switch (leagueType)
        {
            case LeagueType.Personal:
                return _personalSeasonRewards != null;
            case LeagueType.Clan:
                return _clanSeasonRewards != null;
            default:
                return false;
        }
    }

    private void GetSeasonReward()
    {
        // Clearing the scoreboard caches here makes the next scoreboard calls go to the server.
        ResetCache();
        // Allows only one rewards request at a time; the field is cleared again by both the
        // success and the failure handler.
        if (!IsPersonalLeagueAvailable() || _leagueRewardsRequest != null)
        {
            return;
        }

        if (_leagueRewardsRequest == null)
        {
            _leagueRewardsRequest = new LeagueRewardsRequest(LeaguesRewardRequestSuccess, OnLeaguesRewardsRequestFailed);
            _leagueRewardsRequest.Start();
        }
    }

    private void LeaguesRewardRequestSuccess(LeagueRewardsRequest endSeason)
    {
        ResetCache();
        _leagueRewardsRequest = null;

        _personalSeasonRewards = endSeason.Response.PersonalEndSeasonReward;
        _clanSeasonRewards = endSeason.Response.ClanEndSeasonReward;
        _clanLevelUpRewards = endSeason.Response.ClanChangeDivisionReward;
        
        // Every successful response restarts the countdown, so a fetch made when the season ends
        // schedules the next season's fetch.
        _seasonEnd = endSeason.Response.CurrentSeasonEndAt;
        StartEndSeasonCoroutine();

        if (_personalSeasonRewards != null && _personalSeasonRewards.RewardTransaction != null)
        {
            // Registration runs only when the player confirms the popup, and the reward stays
            // reported until it registers.
            LeaguePopupFactory.ShowPersonalLeagueSeasonEndPopup(_personalSeasonRewards, RegisterPersonalSeasonReward);
            MailMessenger.AddMessageToInbox(new LeagueSeasonRewardMessage(LeagueType.Personal));
        }

        RegisterClanSeasonRewards();
        RegisterClanLevelUpReward();
    }

    private void OnLeaguesRewardsRequestFailed(LeagueRewardsRequest endSeason)
    {
        _leagueRewardsRequest = null;
    }

    private void RegisterPersonalSeasonReward()
    {
        if (_personalSeasonRewards == null || _personalSeasonRewards.RewardTransaction == null)
        {
            return;
        }

        // Errors are ignored, so a failed registration leaves the reward set in place.
        RegisterTransaction(_personalSeasonRewards.RewardTransaction, () =>
        {
            _personalSeasonRewards = null;
        }, (status, code, message) =>
        {
        });
    }

    private void RegisterClanSeasonRewards()
    {
        if (_clanSeasonRewards == null)
        {
            return;
        }
        
        // Nothing is shown, and no inbox message is added, when no clan reward carries a
        // transaction.
        if (!_clanSeasonRewards.Exists(r => r.RewardTransaction != null))
        {
            return;
        }

        // Walks from last to first, showing one popup per reward that has a transaction.
        for (int i = _clanSeasonRewards.Count - 1; i >= 0; i--)
        {
            var reward = _clanSeasonRewards[i];
            if (reward.RewardTransaction == null)
            {
                continue;
            }
            
            Action onSuccess = () =>
            {
                RegisterTransaction(reward.RewardTransaction, null, (status, code, message) =>
                {
                });
                // Confirming any single popup clears the whole list, so HasEndSeasonReward(Clan)
                // turns false after the first confirmation.
                _clanSeasonRewards = null;
            };
            
            LeaguePopupFactory.ShowClanLeagueSeasonEndPopup(reward, onSuccess);
        }
        
        // One inbox message for the clan season, however many popups were shown.
        MailMessenger.AddMessageToInbox(new LeagueSeasonRewardMessage(LeagueType.Clan));
    }

    private void RegisterClanLevelUpReward()
    {
        if (_clanLevelUpRewards == null)
        {
            return;
        }
        
        if (!_clanLevelUpRewards.Exists(r => r.RewardTransaction != null))
        {
            return;
        }

        for (int i = _clanLevelUpRewards.Count - 1; i >= 0; i--)
        {
            var reward = _clanLevelUpRewards[i];
            if (reward.RewardTransaction == null)
            {
                continue;
            }
            
            Action onSuccess = () =>
            {
                RegisterTransaction(reward.RewardTransaction, () =>
                {
                    MailMessenger.AddMessageToInbox(new LeagueRewardReceivedMessage(LeagueType.Clan, reward));
                }, (status, code, message) =>
                {
                });
                // As with season rewards, the first confirmed popup clears the whole level-up
                // list.
                _clanLevelUpRewards = null;
            };

            LeaguePopupFactory.ShowClanLeagueLevelUpPopup(reward, onSuccess);
            
            // Unlike the season rewards, an inbox message is added for each level-up reward that
            // has a transaction.
            MailMessenger.AddMessageToInbox(new LeagueLevelUpRewardMessage(LeagueType.Clan));
        }
    }

    private void RegisterTransaction(Transaction transaction, Action onSuccess, ErrorCallback onError)
    {
        // Sends the transaction's payload and signature; on success the returned result is applied
        // to the wallet before the caller's callback runs.
        RestApiClient.TransactionResource.Register(
            null, 
            transaction.Payload, 
            transaction.Signature, 
            vpr =>
            {
                MenuContext.Wallet.Apply(vpr);
                onSuccess.SafeInvoke();
            },
            onError
        );
    }

    /// <summary>
    /// Returns null when the scoreboard is null or empty or has no entry whose player id matches.
    /// </summary>
    public ScoreboardEntry FindPlayerInScoreboard(string playerId, DivisionScoreboard divisionScoreboard)
    {
        ScoreboardEntry entry = null;
        if (divisionScoreboard != null && divisionScoreboard.Scoreboard != null && divisionScoreboard.Scoreboard.Count > 0)
        {
            entry = divisionScoreboard.Scoreboard.Find((s) => s.Player.Id == playerId);
        }

        return entry;
    }

    /// <summary>
    /// Requests a scoreboard for this one player; onSuccess can receive null if the player is not
    /// in it.
    /// </summary>
    public Holder GetScoreboardEntryById(string playerId, Action<ScoreboardEntry> onSuccess, ErrorCallback onFail)
    {
        Action<DivisionScoreboard> reqSuccess = divisionScoreboard =>
        {
            onSuccess.SafeInvoke(FindPlayerInScoreboard(playerId, divisionScoreboard));
        };

        return GetScoreboardForPlayers(new List<string> { playerId }, reqSuccess, onFail);
    }

    /// <summary>
    /// Not cached: each call goes to the server.
    /// </summary>
    public Holder GetScoreboardForPlayers(List<string> playerIds, Action<DivisionScoreboard> onSuccess, ErrorCallback onFail)
    {
        return RestApiClient.LeagueResource.GetPlayersScoreboard(playerIds, onSuccess, onFail);
    }

    public PlayerSeasonState GetSeasonState(ScoreboardEntry scoreboardEntry)
    {
        if (scoreboardEntry == null)
        {
            return PlayerSeasonState.Error;
        }

        // A pending division change is a challenge; its direction comes from comparing the two
        // division indices in the personal list. With current index 2 and target 3 the result is
        // ChallengeIncrease, while an equal or lower target gives ChallengeDecrease.
        if (scoreboardEntry.ChangeDivision != null && scoreboardEntry.Division != null)
        {
            int playerCurrentDivision = GetDivisionNumber(scoreboardEntry.Division, LeagueType.Personal);
            int playerNewDivision = GetDivisionNumber(scoreboardEntry.ChangeDivision.TargetDivision, LeagueType.Personal);
            return playerNewDivision > playerCurrentDivision
                ? PlayerSeasonState.ChallengeIncrease
                : PlayerSeasonState.ChallengeDecrease;
        }

        // With no pending change, a missing division means the player is still qualifying.
        if (scoreboardEntry.Division == null)
        {
            return PlayerSeasonState.Qualification;
        }

        return PlayerSeasonState.Normal;
    }

    private void ApplyDivisions(DivisionsConfig divisions)
    {
        Divisions = divisions;
        // The dictionary and its two lists are created once and refilled in place on later calls.
        if (Leagues == null)
        {
            Leagues = new Dictionary<LeagueType, List<DivisionInfo>>
            {
                {LeagueType.Personal, new List<DivisionInfo>()},
                {LeagueType.Clan, new List<DivisionInfo>()}
            };
        }

        FillLeagueList(divisions.PersonalDivisions, Leagues[LeagueType.Personal]);
        FillLeagueList(divisions.ClanDivisions, Leagues[LeagueType.Clan]);
    }

    /// <summary>
    /// Keeps only the first division of each league name: Bronze 1, Bronze 2, Silver 1 become
    /// Bronze 1, Silver 1.
    /// </summary>
    private void FillLeagueList(List<DivisionInfo> source, List<DivisionInfo> destination)
    {
        destination.Clear();
        foreach (var division in source)
        {
            if (destination.Find(d => d.League.Equals(division.League)) != null)
            {
                continue;
            }

            destination.Add(division);
        }
    }

    public DivisionInfo NextDivision(DivisionInfo currentDivision, LeagueType leagueType)
    {
        // The index comes from the full division list, not from the deduplicated Leagues lists.
        return NextDivision(currentDivision, GetDivisionNumber(currentDivision, leagueType),
            leagueType == LeagueType.Personal ? Divisions.PersonalDivisions : Divisions.ClanDivisions);
    }

    private DivisionInfo NextDivision(DivisionInfo currentDivision, int divisionNumber, List<DivisionInfo> source)
    {
        if (currentDivision == null)
        {
            // No current division gives the first division of the list.
            return source[0];
        }

        if (divisionNumber < 0)
        {
            return null; // current division not found
        }

        // With 5 divisions, index 4 is the last and gives null; index 2 gives source[3].
        if (divisionNumber >= source.Count - 1)
        {
            return null; // current division is last division
        }

        return source[divisionNumber + 1];
    }

    /// <summary>
    /// Returns the index in the deduplicated personal league list, or -1 for a null entry, an entry
    /// without a division, or an empty dictionary.
    /// </summary>
    public int GetCurrentLeagueIndex(ScoreboardEntry scoreboardEntry)
    {
        if (scoreboardEntry == null)
        {
            return -1;
        }

        if (scoreboardEntry.Division == null)
        {
            return -1;
        }

        // Counts dictionary keys, which ApplyDivisions sets to two; Leagues itself must already be
        // set.
        if (Leagues.Count <= 0)
        {
            return -1;
        }

        return Leagues[LeagueType.Personal].FindIndex(l=>l.League.Equals(scoreboardEntry.Division.League));
    }

    public bool IsAvailableByLeague(string league, int division, LeagueType leagueType = LeagueType.Personal)
    {
        // Reads the cached current-division scoreboard, which is null until fetched and again
        // after ResetCache, so in that case the result is false.
        var entry = MenuContext.LeagueManager.FindPlayerInScoreboard(Player.id, _cachedCurrentDivisionScoreboard);
        if (entry == null)
        {
            return false;
        }
        var source = leagueType == LeagueType.Personal ? Divisions.PersonalDivisions : Divisions.ClanDivisions;
        int playerInDivision = GetDivisionNumber(entry.Division, source);
        int needDivision = GetDivisionNumber(league, division, source);
        // Compares positions in the division list: a player at index 3 meets a requirement at
        // index 2.
        return playerInDivision >= needDivision;
    }

    private int GetDivisionNumber(DivisionInfo division, LeagueType leagueType)
    {
        return GetDivisionNumber(division,
            leagueType == LeagueType.Personal ? Divisions.PersonalDivisions : Divisions.ClanDivisions);
    }

    private int GetDivisionNumber(DivisionInfo division, List<DivisionInfo> source)
    {
        if (source.Count <= 0)
        {
            return -1;
        }

        if (division == null)
        {
            return -1;
        }

        return GetDivisionNumber(division.League, division.Number, source);
    }
    
    private int GetDivisionNumber(string league, int division, List<DivisionInfo> source)
    {
        int retVal;
        // CHAMPION is matched on number 0 whatever division number is passed, so ("CHAMPION", 3)
        // finds the CHAMPION entry with number 0.
        if (!"CHAMPION".Equals(league))
        {
            retVal = source.FindIndex(d => d.League == league && d.Number == division);
        }
        else
        {
            retVal = source.FindIndex(d => d.League == league && d.Number == 0);
        }
        return retVal;
    }

    /// <summary>
    /// The season end as a unix value, minus the server time divided by 1000; the result turns
    /// negative once the end has passed.
    /// </summary>
    public long SeasonCountdown
    {
        get
        {
            if (_seasonEnd == DateTime.MinValue)
            {
                return -1;
            }
            long end = DateTimeConverter.ConvertToUnixTime(_seasonEnd);
            return end - ServerTimeUtils.currentServerTime / 1000;
        }
    }

    private IEnumerator WailForSeasonEnd()
    {
        // Waits the countdown, then fetches rewards again, and a successful fetch schedules the
        // next wait.
        yield return new WaitForSeconds(SeasonCountdown);
        GetSeasonReward();
    }

    private void StartEndSeasonCoroutine()
    {
        // Stopping first keeps at most one countdown coroutine running.
        StopEndSeasonCoroutine();

        // No coroutine is started when the end is unknown (-1) or already passed.
        if (SeasonCountdown > 0)
        {
            _endSeasonCoroutine = ApplicationContext.CoroutineRunner.Start(WailForSeasonEnd());
        }
    }

    private void StopEndSeasonCoroutine()
    {
        if (_endSeasonCoroutine != null)
        {
            ApplicationContext.CoroutineRunner.Stop(_endSeasonCoroutine);
            _endSeasonCoroutine = null;
        }
    }

    public void RegisterRewardForDivisionChange(DivisionInfo newDivision)
    {
        _gotRewardForDivisionChange = newDivision;
    }

    public bool CheckTransitionToNewDivision(LeagueResultMessage leagueResultMessage)
    {
        _leagueResultMessage = leagueResultMessage;

        if (_leagueResultMessage == null)
            return false;

        if (_leagueResultMessage.Transition       == null ||
            _leagueResultMessage.Transition.From == null ||
            _leagueResultMessage.Transition.To   == null)
            return false;

        DivisionInfo playerOldDiv = _leagueResultMessage.Transition.From.Division;
        DivisionInfo playerNewDiv = _leagueResultMessage.Transition.To.Division;

        if (playerNewDiv == null)
            return false;

        // Only promotions count: with an old division starting at 1000 scores and a new one at
        // 1500 the method goes on to the reward check, while the reverse returns false. A new
        // division with no old one also counts.
        if (playerOldDiv != null &&
            playerNewDiv != null &&
            playerOldDiv.ScoresStart >= playerNewDiv.ScoresStart)
            return false;

        // Uses == against the division stored by RegisterRewardForDivisionChange, so that division
        // is not reported again.
        if (_gotRewardForDivisionChange == playerNewDiv)
            return false;

        return true;
    }

    #region Cache

    private DivisionScoreboard _cachedCurrentDivisionScoreboard;
    private DivisionScoreboard _cachedTopDivisionScoreboard;
    private long          _lastCacheTimestampCurrent;
    private long          _lastCacheTimestampTop;

    /// <summary>
    /// Age limit for both scoreboard caches, compared with differences of
    /// ServerTimeUtils.NowTimestamp.
    /// </summary>
    private const long CacheLifetime = 30;

    /// <summary>
    /// Timestamps are kept, but a null cache always fails the freshness check, so the next request
    /// goes to the server.
    /// </summary>
    private void ResetCache()
    {
        _cachedCurrentDivisionScoreboard    = null;
        _cachedTopDivisionScoreboard = null;
    }

    #endregion Cache
}
