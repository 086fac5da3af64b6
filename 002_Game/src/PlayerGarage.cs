using System;
using System.Collections.Generic;
using BattleMechs.Client;
using BattleMechs.Client.Message;
using Game.Core;
using Scripts.Utils;

/// <summary>
/// The player's mechs (Player.garage), read from the server's player data: each mech with the
/// upgrade that runs on it, and the number of hangar slots.
/// </summary>
public class PlayerGarage
{
	private static List<MechMessage> Mechs
	{
		get
		{
			var player = Player.ServerPlayerData;
			return player != null && player.mechs != null ? player.mechs : new List<MechMessage>();
		}
	}

	/// <summary>
	/// Loads the garage again: the mechs come with the player's full state from the server. A
	/// failure hands on the server's error.
	/// </summary>
	public Holder Load(Action onSuccess, Action<ErrorMessage> onCriticalError)
	{
		return Player.Load(onSuccess, (status, code, message) => onCriticalError.SafeInvoke(message));
	}

	/// <summary>
	/// The last upgrade the server reports for the item; null when none runs.
	/// </summary>
	public static UpgradeResponse FindUpgrade(string itemId)
	{
		var player = Player.ServerPlayerData;
		return player != null && player.upgrades != null ? player.upgrades.FindLast(u => u.itemId == itemId) : null;
	}

	public int MechSlotsCount
	{
		get { return Player.ServerPlayerData != null ? Player.ServerPlayerData.hangarSlotsCount : 0; }
	}

	/// <summary>
	/// Null when the player hasn't got the mech.
	/// </summary>
	public MechMessage GetMechById(string mechId)
	{
		return Mechs.Find(m => m.id == mechId);
	}

	public MechFullInfo GetMechInfoById(string mechId)
	{
		return GetMechFullInfo(GetMechById(mechId));
	}

	/// <summary>
	/// Reads the mech again from the server into the garage (see UpdateMechInfo(MechMessage));
	/// onSuccess then gets the fresh mech.
	/// </summary>
	public Holder UpdateMechInfo(string mechId, Action<MechFullInfo> onSuccess, ErrorCallback onFail = null)
	{
		return RestApiClient.MechResource.Info(mechId, mech =>
		{
			UpdateMechInfo(mech);
			onSuccess.SafeInvoke(GetMechFullInfo(mech));
		}, onFail);
	}

	/// <summary>
	/// Takes a mech the server sent back in place of the stored one (or adds it), and tells of the
	/// change.
	/// </summary>
	public void UpdateMechInfo(MechMessage mech)
	{
		var mechs = Mechs;
		var index = mechs.FindIndex(m => m.id == mech.id);
		if (index != -1)
		{
			mechs[index] = mech;
		}
		else
		{
			mechs.Add(mech);
		}
		Game.Mail.ItemUpdatedMessage.Send(GetMechFullInfo(mech));
	}

	/// <summary>
	/// The mechs that can go to battle, as UpdateAvailableMechs last found them.
	/// </summary>
	public List<MechMessage> AvailableMechs { get; private set; }

	/// <summary>
	/// Finds again the mechs that can go to battle: those standing in a hangar slot (a stored
	/// mech's slot is -1).
	/// </summary>
	public void UpdateAvailableMechs()
	{
		AvailableMechs = Mechs.FindAll(m => m.hangarSlot >= 0);
	}

	/// <summary>
	/// The preset whose hangar slot the mech stands in; -1 for a mech in no hangar slot (or not
	/// the player's).
	/// </summary>
	public int GetPresetIndex(string mechId)
	{
		var mech = GetMechById(mechId);
		return mech != null && mech.hangarSlot >= 0 ? mech.presetIndex : -1;
	}

	/// <summary>
	/// The mechs outside the active preset's hangar slots (in the depot or another preset).
	/// </summary>
	public int PresetFreeMechsCount
	{
		get { return Mechs.FindAll(m => GetPresetIndex(m.id) != MenuContext.GaragePresetsService.ActivePreset).Count; }
	}

	/// <summary>
	/// The mechs in no hangar slot.
	/// </summary>
	public int FreeAllMechsCount
	{
		get { return Mechs.FindAll(m => m.hangarSlot < 0).Count; }
	}

	/// <summary>
	/// What the sale popup sells for the mech: the mech itself.
	/// </summary>
	public List<ISellableItem> MechListForSale(MechFullInfo mech)
	{
		return new List<ISellableItem> { mech };
	}

	/// <summary>
	/// All the player's mechs, in the server's order.
	/// </summary>
	public List<MechFullInfo> GetMechsFullInfos()
	{
		return Mechs.ConvertAll(GetMechFullInfo);
	}

	private static MechFullInfo GetMechFullInfo(MechMessage mech)
	{
		if (mech == null)
		{
			return null;
		}
		var info = new MechFullInfo(mech);
		info.SetUpgrade(FindUpgrade(mech.id));
		return info;
	}

	/// <summary>
	/// Starts the mech's upgrade (MenuContext.UpgradeController); success hands on the mech as the
	/// garage holds it then.
	/// </summary>
	public void UpgradeMech(string mechId, Action<MechFullInfo> onSuccess, Action<PlayerRequestFailInfo> onFail)
	{
		MenuContext.UpgradeController.StartUpgrade(GetMechInfoById(mechId), "Cheats", upgraded => onSuccess.SafeInvoke(GetMechInfoById(mechId)), Player.FailCallback(onFail), null);
	}
}
