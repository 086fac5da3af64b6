using Game.Common;
using Game.Equipment;

/// <summary>
/// The actor behaviour of a mech: an actor that knows which garage mech it is and how many
/// equipment slots it has.
/// </summary>
public class Mech : Game.Actor.Actor
{
	/// <summary>
	/// The id of the player's garage mech this actor was made from.
	/// </summary>
	public string inventoryId { get; set; }

	/// <summary>
	/// 0 for a mech without a slot collection.
	/// </summary>
	public int SlotsCount
	{
		get
		{
			var slots = Iface.FindIface<IEquipmentSlotCollection>(this);
			return slots != null ? slots.count : 0;
		}
	}
}
