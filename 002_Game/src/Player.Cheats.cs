using System;
using BattleMechs.Client;
using BattleMechs.Client.Message;
using Scripts.Utils;
using Game.Core;
using UnityEngine;

/// <summary>
/// The developer cheats on the player (the cheats panel, CheatsForCurrentProject): each asks the
/// server and reloads the player once it has answered.
/// </summary>
public static partial class Player
{
	/// <summary>
	/// Adds soft and hard currency and experience (negative amounts take away).
	/// </summary>
	public static Holder CheatAdd(long soft, int hard, int experience)
	{
		return Cheat(new Cheat(experience, hard, soft, 0, 0));
	}

	/// <summary>
	/// Changes the premium time by the seconds given.
	/// </summary>
	public static Holder CheatSetPremiumTime(float seconds)
	{
		return Cheat(new Cheat((long)(seconds * 1000f)));
	}

	/// <summary>
	/// Destroys every mech of the player's garage.
	/// </summary>
	public static Holder CheatKillGarage()
	{
		return Cheat(new Cheat { killAll = true });
	}

	private static Holder Cheat(Cheat cheat)
	{
		return RestApiClient.PlayerResource.Cheat(cheat, Reload, (status, code, message) => Debug.LogError("Cheat failed: " + code));
	}

	/// <summary>
	/// Ends the running upgrade of the player's mech or item with that id at once.
	/// </summary>
	public static void SkipUpgrade(string itemId, Action onSuccess, Action<PlayerRequestFailInfo> onFail)
	{
		var item = UpgradeController.FindUpgradable(UpgradeType.MECH, itemId) ?? UpgradeController.FindUpgradable(UpgradeType.EQUIPMENT, itemId);
		if (item == null || MenuContext.UpgradeController == null)
		{
			onFail.SafeInvoke(new PlayerRequestFailInfo(PlayerRequestFailReason.Unknown, null));
			return;
		}
		MenuContext.UpgradeController.SkipUpgrade(item, "Cheats", upgraded => onSuccess.SafeInvoke(), FailCallback(onFail));
	}

	/// <summary>
	/// Switches the automatic repair; the player's state follows once the server has taken it.
	/// </summary>
	public static Holder SetAutoRepair(bool value, Action onSuccess, Action<PlayerRequestFailInfo> onFail)
	{
		return RestApiClient.PlayerResource.SetAutoRepair(value, () =>
		{
			if (_data != null)
			{
				_data.autoRepair = value;
			}
			onSuccess.SafeInvoke();
		}, FailCallback(onFail));
	}

	public static Holder TestSendPush()
	{
		return RestApiClient.PlayerResource.TestSendPush(() => Debug.Log("Test push sent"), (status, code, message) => Debug.LogError("Test push failed: " + code));
	}

	/// <summary>
	/// A request's error as the player's request failure.
	/// </summary>
	internal static ErrorCallback FailCallback(Action<PlayerRequestFailInfo> onFail)
	{
		return (status, code, message) => onFail.SafeInvoke(new PlayerRequestFailInfo(status <= 0 ? PlayerRequestFailReason.NetworkError : PlayerRequestFailReason.Unknown, message));
	}
}
