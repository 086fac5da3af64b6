/// <summary>
/// Base of the mech, equipment and module infos: their ids, name and balance, and the resource
/// ids built from a type id.
/// </summary>
public abstract class AbstractFullInfo : IHaveBalanceName
{
	public abstract string Id { get; }

	public abstract string Name { get; }

	public string TypeId { get; protected set; }

	public int Level { get; protected set; }

	public int Rank { get; protected set; }

	/// <summary>
	/// The balance the server built the item with (see BalanceNames).
	/// </summary>
	public string BalanceName { get; protected set; }

	/// <summary>
	/// The resource id of this item's type at its level and rank (see FullClassId).
	/// </summary>
	public string FullTypeId
	{
		get { return FullClassId(TypeId, Level, Rank); }
	}

	/// <summary>
	/// The resource id of a type at a level and rank, "type#level#rank" (see
	/// ServerBalanceService.ConstructComplexId).
	/// </summary>
	public static string FullClassId(string typeId, int level, int rank)
	{
		return Game.Core.Balance.ServerBalanceService.ConstructComplexId(typeId, level, rank);
	}

	/// <summary>
	/// A skin's id within its type, e.g. ("mech", "gold") gives "mech_gold".
	/// </summary>
	public static string FullSkinId(string typeId, string skinId)
	{
		return string.Format("{0}_{1}", typeId, skinId);
	}

	/// <summary>
	/// The reverse of FullSkinId, e.g. ("mech_gold", "mech") gives "gold"; an id without the type
	/// prefix is returned as it is.
	/// </summary>
	public static string GetShortSkinId(string fullSkinId, string typeId)
	{
		var prefix = FullSkinId(typeId, string.Empty);
		if (string.IsNullOrEmpty(fullSkinId) || !fullSkinId.StartsWith(prefix, System.StringComparison.Ordinal))
		{
			return fullSkinId;
		}
		return fullSkinId.Substring(prefix.Length);
	}
}
