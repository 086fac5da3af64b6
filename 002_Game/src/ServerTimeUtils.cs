using System;
using BattleMechs.Client.Message;
using UnityEngine;

/// <summary>
/// The server's clock, in Unix milliseconds: the last server time set, moved on by the real time
/// passed since. Until the server tells its time, the device's clock stands in for it.
/// </summary>
public static class ServerTimeUtils
{
	private static readonly DateTime _unixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

	private static long _syncServerTime = (long)(DateTime.UtcNow - _unixEpoch).TotalMilliseconds;
	private static float _syncRealtime = Time.realtimeSinceStartup;

	public static long currentServerTime
	{
		get { return _syncServerTime + (long)((Time.realtimeSinceStartup - _syncRealtime) * 1000.0); }
	}

	/// <summary>
	/// Takes a time the server reported as its current time.
	/// </summary>
	public static void SetServerTime(long serverTime)
	{
		_syncServerTime = serverTime;
		_syncRealtime = Time.realtimeSinceStartup;
	}

	/// <summary>
	/// The current server time in whole seconds.
	/// </summary>
	public static long NowTimestamp()
	{
		return currentServerTime / 1000;
	}

	/// <summary>
	/// Seconds from now to the given server time; negative when it has passed.
	/// </summary>
	public static float GetDeltaTimeInSec(long serverTime)
	{
		return (serverTime - currentServerTime) / 1000f;
	}

	/// <summary>
	/// Seconds left of a running upgrade (its start time plus its duration in seconds), or 0 once
	/// it is over.
	/// </summary>
	public static float GetUpgradeRestTime(UpgradeResponse upgrade)
	{
		var rest = GetDeltaTimeInSec(upgrade.startTime + upgrade.upgradeTime * 1000L);
		return rest > 0f ? rest : 0f;
	}

	/// <summary>
	/// The server time as a local date and time.
	/// </summary>
	public static DateTime GetDateTimeFromTimestamp(long serverTime)
	{
		return _unixEpoch.AddMilliseconds(serverTime).ToLocalTime();
	}

	/// <summary>
	/// The current server time as a local date and time.
	/// </summary>
	public static DateTime LocalTimeFromServerTime()
	{
		return GetDateTimeFromTimestamp(currentServerTime);
	}
}
