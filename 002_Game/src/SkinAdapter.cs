using System.Collections.Generic;
using BattleMechs.Client.Message;

/// <summary>
/// The skin types of a mech type as the player's garage holds them: each skin a mech of that type
/// wears or has acquired (the server's acquiredSkins). No shop list of skins reaches the game, so
/// none is inShop.
/// </summary>
public static class SkinAdapter
{
	public static List<SkinTypeMessage> GetSkins(string mechTypeId)
	{
		var skins = new List<SkinTypeMessage>();
		var ids = new HashSet<string>();
		foreach (var mech in Player.garage.GetMechsFullInfos())
		{
			if (mech == null || mech.TypeId != mechTypeId || mech.AcquiredSkins == null)
				continue;
			foreach (var skin in mech.AcquiredSkins)
			{
				if (ids.Add(skin))
					skins.Add(new SkinTypeMessage { id = skin, itemId = mechTypeId });
			}
		}
		return skins;
	}
}
