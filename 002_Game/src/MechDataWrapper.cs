using BattleMechs.Client.Message;
using Game.Localization;

/// <summary>
/// A mech of the player's match preset as the spawn and resurrection code sees it: its inventory
/// id, hangar slot, level, rank and name, read from the server's MechMessage.
/// </summary>
public class MechDataWrapper
{
	private readonly MechMessage _mech;

	public MechDataWrapper(MechMessage mech)
	{
		_mech = mech;
	}

	public string InventoryId
	{
		get { return _mech.itemId; }
	}

	public int SlotNumber
	{
		get { return _mech.hangarSlot; }
	}

	public int DisplayLevel
	{
		get { return _mech.displayLevel; }
	}

	public int Rank
	{
		get { return _mech.rank; }
	}

	/// <summary>
	/// The mech type's localized name.
	/// </summary>
	public string Name
	{
		get { return Localization.GetText(_mech.id); }
	}
}
