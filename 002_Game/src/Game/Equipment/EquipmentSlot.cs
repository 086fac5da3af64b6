/*
 * Holds one piece of equipment for an actor: it attaches the equipment's root to a mount point and
 * tells the equipment which actor and slot index own it. Mount swaps items and raises
 * EquipmentChangedEvent with the added and removed items. AddComponent and RemoveComponent tie the
 * slot to the actor's lifetime. A single change-info object is created in AddComponent and reused
 * for every event, so handlers see the same instance each time.
 */
using UnityEngine;
using System;

using Game.Common;
using Game.Actor;


namespace Game.Equipment
{
	public class EquipmentSlot : ActorComponent, IEquipmentSlot
	{
		private IEquipment _equipmentInfo;
		private MountPoint _mountPoint;
		private CollectionChangeInfo<IEquipment> _equipmentChangeInfo;

		private FireButton _fireButton;


		public EquipmentSlot(int index, Transform mountPointTransform, FireButton fireButton)
		{
			slotIndex = index;
			_mountPoint.Init(mountPointTransform);
			_fireButton = fireButton;
		}


		public int				slotIndex	{ get; private set; }
		

		public IEquipment equipment
		{
			get { return _equipmentInfo; }
		}

		/// <summary>
		/// Returns the equipment that was in the slot, or null. Passing null empties the slot and
		/// clears the mount point.
		/// </summary>
		public IEquipment Mount(IEquipment newEquipmentInfo)
		{
			var oldEquipmentInfo = _equipmentInfo;

			// register Equipment here BEFORE calling mountPoint.Mount() to allow callbacks to work with Equipment Slot
			_equipmentInfo = newEquipmentInfo;

			if (oldEquipmentInfo != null)
			{
				// deregister Equipment 
				oldEquipmentInfo.SetSlot(null, -1);
			}

			if (newEquipmentInfo != null)
			{
				// assign to mount point and register in Equipment
				_mountPoint.Mount(newEquipmentInfo.root);
				// Equipment mounted before an actor is attached is registered with a null actor
				// here; AddComponent registers it again once the actor is known.
				newEquipmentInfo.SetSlot(actor, slotIndex);
			}
			else
			{
				_mountPoint.Mount(null);
			}
			
			if (EquipmentChangedEvent != null)
			{
				_equipmentChangeInfo.addedItem		= newEquipmentInfo;
				_equipmentChangeInfo.removedItem	= oldEquipmentInfo;
				EquipmentChangedEvent(_equipmentChangeInfo, this);
			}

			return oldEquipmentInfo;
		}

		public event Action<CollectionChangeInfo<IEquipment>,IEquipmentSlot> EquipmentChangedEvent;

		public FireButton	fireButton		{ get { return _fireButton; }}

		public Vector3		mountPosition	{ get { return _mountPoint.mountPosition; } }

		protected override void AddComponent(IActor actor)
		{
			_equipmentChangeInfo	= new CollectionChangeInfo<IEquipment>();

			base.AddComponent(actor);

			// Equipment mounted earlier now gets the real actor along with its slot index.
			if (_equipmentInfo != null)
			{
				_equipmentInfo.SetSlot(actor, slotIndex);
			}
		}

		protected override void RemoveComponent()
		{
			if (_equipmentInfo != null)
			{
				// The event is raised as a removal, with the added item set to null, before the
				// subscribers are cleared.
				var removedEquipmentInfo = _equipmentInfo;
				removedEquipmentInfo.SetSlot(null, -1);
				_equipmentInfo = null;

				if (EquipmentChangedEvent != null)
				{
					_equipmentChangeInfo.addedItem		= null;
					_equipmentChangeInfo.removedItem	= removedEquipmentInfo;
					EquipmentChangedEvent(_equipmentChangeInfo, this);
				}
			}

			// Dropping the subscribers means handlers do not carry over if the slot is attached to
			// another actor.
			EquipmentChangedEvent	= null;
			_mountPoint.Clear();
			_equipmentChangeInfo	= null;
			base.RemoveComponent();
		}
	}
}
