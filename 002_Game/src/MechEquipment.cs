using System.Collections.Generic;
using Game.Actor;
using Game.Common;
using Game.Equipment;
using UnityEngine;

/// <summary>
/// The root of an equipment prefab: its parts, the slot it is mounted in, and the player's item it
/// was made for.
/// </summary>
public class MechEquipment : MonoBehaviour, IEquipment
{
	[SerializeField]
	private string _id;

	private object[] _components;
	private IActor _actor;
	private int _slotIndex = -1;

	/// <summary>
	/// The id of the player's item on the server; null for equipment made from a type only.
	/// </summary>
	public string serverId { get; set; }

	public string id
	{
		get { return _id; }
	}

	public Transform root
	{
		get { return transform; }
	}

	public IActor actor
	{
		get { return _actor; }
	}

	/// <summary>
	/// The behaviours on this object and under it, gathered on first use and on mounting; each equipment component
	/// among them is told that it belongs to this equipment.
	/// </summary>
	public ReadOnlyArray<object> components
	{
		get
		{
			if (_components == null)
			{
				var parts = new List<object>();
				foreach (var behaviour in GetComponentsInChildren<MonoBehaviour>(true))
				{
					if (behaviour == this)
					{
						continue;
					}
					var equipmentComponent = behaviour as IEquipmentComponent;
					if (equipmentComponent != null)
					{
						equipmentComponent.Equipment = this;
					}
					parts.Add(behaviour);
				}
				_components = parts.ToArray();
			}
			return new ReadOnlyArray<object>(_components);
		}
	}

	public int slotIndex
	{
		get { return _slotIndex; }
	}

	/// <summary>
	/// Parts leave the old actor while the old slot index still keys them, and join the new one
	/// after the new index is set.
	/// </summary>
	public void SetSlot(IActor actor, int slotIndex)
	{
		if (_actor != null)
		{
			SetActorOnParts(null);
		}
		_actor = actor;
		_slotIndex = slotIndex;
		if (actor != null)
		{
			// Gathered again: a configurator moves its parts under the equipment after the first
			// use.
			_components = null;
			SetActorOnParts(actor);
		}
	}

	private void SetActorOnParts(IActor actor)
	{
		var parts = components;
		for (int i = 0; i < parts.count; i++)
		{
			var dependent = parts[i] as IActorDependent;
			if (dependent != null)
			{
				dependent.actor = actor;
			}
		}
	}
}
