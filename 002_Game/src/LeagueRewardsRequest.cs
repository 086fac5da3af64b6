/*
 * Fetches the league rewards response through the league REST resource, handing the shared request
 * base class a retry count (3 by default) and a table of timeouts.
 */
using System;
using BattleMechs.Client;
using BattleMechs.Client.Api.V1.Leagues;
using Game.Core;
using Game.Core.ApplicationProfiles;
using UnityEngine;

public class LeagueRewardsRequest : Game.Requests.Request<LeagueRewardsResponse, LeagueRewardsRequest>
{
    /// <summary>
    /// Four timeout values passed to the base class together with the retry count.
    /// </summary>
    private static readonly float[] Timeouts = {1f, 3f, 5f, 10f};

    public LeagueRewardsRequest(OnSuccess onSuccess, OnFailure onFailure = null, int maxTryCount = 3) : 
        base(onSuccess, onFailure, maxTryCount, Timeouts)
    {
    }

    protected override Holder DoRequest(Action<LeagueRewardsResponse> onSuccess, ErrorCallback onFailure)
    {
        return RestApiClient.LeagueResource.GetLeagueRewards(onSuccess, onFailure);
    }
}
