using System;
using System.Collections.Generic;
using Game.Core;
using Game.Equipment;
using Scripts.Utils;
using UnityEngine;

namespace Game.Resource
{
	/// <summary>
	/// Handle of the equipment being made for a mech (see EquipmentFactory). Released before all is
	/// made, it drops the makes still running and destroys what was made for it.
	/// </summary>
	public class MechResourceHolder : Holder
	{
		private readonly List<Holder> _childHolders = new List<Holder>();
		private readonly List<GameObject> _madeObjects = new List<GameObject>();
		private Action _finished;

		public MechResourceHolder(GameObject resourcesHolderGameObject)
		{
			ResourcesHolderGameObject = resourcesHolderGameObject;
		}

		/// <summary>
		/// The object the loads for this mech belong to: they are dropped once it is destroyed.
		/// </summary>
		public GameObject ResourcesHolderGameObject { get; protected set; }

		public bool IsFinished { get; private set; }

		/// <summary>
		/// Raised once, when everything is made and mounted, unless released first; a listener
		/// added after that is called at once, as the makes may all finish before the caller gets
		/// the holder.
		/// </summary>
		public event Action Finished
		{
			add
			{
				if (IsFinished)
				{
					if (!IsReleased)
					{
						value.SafeInvoke();
					}
					return;
				}
				_finished += value;
			}
			remove { _finished -= value; }
		}

		/// <summary>
		/// A make of this mech's resources, released with this holder.
		/// </summary>
		public void AddChildHolder(Holder holder)
		{
			if (holder == null)
			{
				return;
			}
			if (IsReleased)
			{
				holder.SafeRelease();
				return;
			}
			_childHolders.Add(holder);
		}

		/// <summary>
		/// A configurator made for this mech; it becomes part of its equipment, or is destroyed if
		/// this holder is released first.
		/// </summary>
		public void OnEquipConfigLoaded(EquipmentConfigurator config)
		{
			if (config != null)
			{
				OnMade(config.gameObject);
			}
		}

		/// <summary>
		/// Equipment made for this mech; made after the release, it is destroyed at once.
		/// </summary>
		public void OnEquipLoaded(IEquipment equipment)
		{
			if (equipment != null && equipment.root != null)
			{
				OnMade(equipment.root.gameObject);
			}
		}

		public virtual void OnAllFinished()
		{
			if (IsReleased || IsFinished)
			{
				return;
			}
			IsFinished = true;
			_childHolders.Clear();
			_madeObjects.Clear();
			var finished = _finished;
			_finished = null;
			finished.SafeInvoke();
		}

		protected override void OnRelease()
		{
			for (var i = 0; i < _childHolders.Count; i++)
			{
				_childHolders[i].SafeRelease();
			}
			_childHolders.Clear();
			for (var i = 0; i < _madeObjects.Count; i++)
			{
				_madeObjects[i].SafeDestroy();
			}
			_madeObjects.Clear();
			ApplicationContext.ResourcesService.UnloadUnused();
		}

		private void OnMade(GameObject madeObject)
		{
			if (IsReleased)
			{
				madeObject.SafeDestroy();
			}
			else if (!IsFinished)
			{
				_madeObjects.Add(madeObject);
			}
		}
	}
}
