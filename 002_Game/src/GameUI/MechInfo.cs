using System;
using System.Collections.Generic;
using Game.AnimActor;
using Game.Damage;
using UnityEngine;

namespace GameUI
{
	/// <summary>
	/// A mech's own info (IMechInfo) for the hangar and the shop, on its configurator prefab
	/// (Mechs/Configs): its name and description keys, its speed and its equipment slots where the
	/// server's balance gives none; its health from a DamageController, its ability from an Ability.
	/// </summary>
	public class MechInfo : MonoBehaviour, IMechInfo
	{
		/// <summary>
		/// One equipment slot: the items it takes, where it sits and the fire button it answers to.
		/// </summary>
		[Serializable]
		public class Slot
		{
			public EquipmentFlags Flags;
			public EquipmentPositionsMap Position;
			public FireButton FireButton;
		}

		[SerializeField]
		private string _modelName;

		[SerializeField]
		private string _modelDesc;

		[SerializeField]
		private float _averageSpeed;

		[SerializeField]
		private List<Slot> _slots = new List<Slot>();

		public string SkinId { get; set; }

		public GameObject GetGameObject()
		{
			return gameObject;
		}

		public string GetModelName()
		{
			return _modelName;
		}

		public string GetModelDesc()
		{
			return _modelDesc;
		}

		public float GetAverageSpeed()
		{
			return _averageSpeed;
		}

		/// <summary>
		/// The DamageController's on its object, else on the game prefab of its configurator; 0
		/// without one.
		/// </summary>
		public float GetMaxHP()
		{
			var damage = GetComponent<DamageController>();
			var configurator = GetComponent<Game.Configurator>();
			if (damage == null && configurator != null && !string.IsNullOrEmpty(configurator.gamePrefab))
			{
				var prefab = Resources.Load<GameObject>(configurator.gamePrefab);
				damage = prefab != null ? prefab.GetComponent<DamageController>() : null;
			}
			return damage != null ? damage.maxHP : 0f;
		}

		public int GetSlotsCount()
		{
			return _slots.Count;
		}

		/// <summary>
		/// An index past the slots gives no flags, no position, the first fire button.
		/// </summary>
		public EquipmentFlags GetSlotFlags(int slotIdx)
		{
			return slotIdx < _slots.Count ? _slots[slotIdx].Flags : EquipmentFlags.None;
		}

		public EquipmentPositionsMap GetSlotPosFlag(int slotIdx)
		{
			return slotIdx < _slots.Count ? _slots[slotIdx].Position : EquipmentPositionsMap.None;
		}

		public FireButton GetSlotFireButton(int slotIdx)
		{
			return slotIdx < _slots.Count ? _slots[slotIdx].FireButton : default(FireButton);
		}

		/// <summary>
		/// Empty for a mech without an ability.
		/// </summary>
		public string GetAbilityName()
		{
			var ability = GetComponent<Ability>();
			return ability != null ? ability.GetAbilityName() : string.Empty;
		}

		public string GetAbilityIcon()
		{
			var ability = GetComponent<Ability>();
			return ability != null ? ability.GetAbilityIcon() : string.Empty;
		}
	}
}
