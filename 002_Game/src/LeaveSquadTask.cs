using System;
using BattleMechs.Client;
using Game.Core;

/// <summary>
/// Asks the server to take the player out of a squad, retrying once after a failure; the squad's
/// id is the one the squad had when it was left.
/// </summary>
public class LeaveSquadTask : HangarApiTask
{
	private const int RetryCount = 1;

	private readonly string _squadId;
	private readonly SquadResourcesV2 _squadAPI;
	private readonly Action _onSuccess;

	public LeaveSquadTask(string squadId, SquadResourcesV2 squadAPI, Action onSuccess, Action onError) : base(onError)
	{
		_squadId = squadId;
		_squadAPI = squadAPI;
		_onSuccess = onSuccess ?? (() => { });
	}

	protected override Holder ExecuteApiCall()
	{
		return _squadAPI.Leave(_squadId, _onSuccess, OnError);
	}

	protected override int GetRetryCount()
	{
		return RetryCount;
	}
}
