namespace Game.Core
{
	/// <summary>
	/// The kind of item a mech slot takes (see MechEquipmentSlotCollection.GetSlotIndexForEquiptable).
	/// </summary>
	public enum SlotType
	{
		Equipment,
		Module
	}
}
