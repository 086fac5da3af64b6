using Game.Actor;
using Game.Common;
using Game.Resource;
using UnityEngine;

namespace Game.Equipment
{
	/// <summary>
	/// A piece of equipment (weapon, module) mounted in an actor's slot.
	/// </summary>
	public interface IEquipment : IResource
	{
		Transform root { get; }

		IActor actor { get; }

		/// <summary>
		/// The equipment's parts (weapons, effects ...), found by interface.
		/// </summary>
		ReadOnlyArray<object> components { get; }

		/// <summary>
		/// -1 while the equipment is in no slot.
		/// </summary>
		int slotIndex { get; }

		/// <summary>
		/// Called by the slot: (actor, index) when mounted, (null, -1) when taken out.
		/// </summary>
		void SetSlot(IActor actor, int slotIndex);
	}
}
