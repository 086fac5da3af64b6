using System;
using Game.Common;
using UnityEngine;

namespace Game.Equipment
{
	/// <summary>
	/// One equipment place of an actor (EquipmentSlot's members).
	/// </summary>
	public interface IEquipmentSlot
	{
		int slotIndex { get; }

		IEquipment equipment { get; }

		/// <summary>
		/// Puts equipment in (null empties the slot) and returns what was there.
		/// </summary>
		IEquipment Mount(IEquipment newEquipmentInfo);

		event Action<CollectionChangeInfo<IEquipment>, IEquipmentSlot> EquipmentChangedEvent;

		FireButton fireButton { get; }

		Vector3 mountPosition { get; }
	}
}
