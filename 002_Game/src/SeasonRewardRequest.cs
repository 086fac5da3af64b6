/*
 * Request that fetches the end-of-season reward transaction from the league resource, passing a
 * try count (3 by default) and a shared timeout table to the base request.
 */
using System;
using BattleMechs.Client.Api.V1.Leagues;
using BattleMechs.Client;
using Holder = Game.Core.Holder;
using global::Game.Requests;

public class SeasonRewardRequest :
    Request<EndSeasonTransaction, SeasonRewardRequest>
{
    /// <summary>
    /// One static table is shared by every instance, and its four entries stay the same whatever
    /// maxTryCount is given.
    /// </summary>
    private static readonly float[] _timeouts = new []
    {
        1.0f, 3.0f, 5.0f, 10.0f
    };

    public SeasonRewardRequest(OnSuccess onSuccess,
                          OnFailure onFailure = null,
                          int maxTryCount = 3)
        : base(onSuccess, onFailure, maxTryCount, _timeouts)
    {
    }

    /// <summary>
    /// The base request supplies these callbacks, and the Holder from GetSeasonReward is returned
    /// unchanged.
    /// </summary>
    protected override Holder DoRequest(Action<EndSeasonTransaction> onSuccess,
                                        ErrorCallback onFailure)
    {
        return RestApiClient.LeagueResource.GetSeasonReward(onSuccess, onFailure);
    }
}
