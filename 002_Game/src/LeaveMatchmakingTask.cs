/*
 * A hangar API task that asks the matchmaking resource to leave matchmaking, with one retry.
 * onFinish runs on success and the base error handler on failure.
 */
using Game.Core;

using BattleMechs.Client;

public class LeaveMatchmakingTask : HangarApiTask
{
    const int RetryCount = 1;

    private System.Action onFinish;
    public LeaveMatchmakingTask(System.Action onFinish, System.Action onError) : base(onError)
    {
        // A null onFinish is replaced with a no-op, so the API call always gets a callback.
        this.onFinish = onFinish ?? (() => { });
    }

    protected override Holder ExecuteApiCall()
    {
        return RestApiClient.MatchMakingResource.Leave(onFinish, OnError);
    }

    protected override int GetRetryCount()
    {
        return RetryCount;
    }
}
