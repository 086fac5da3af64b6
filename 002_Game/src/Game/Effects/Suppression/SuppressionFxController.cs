/*
 * Shows the suppression status effect on a mech's equipment. UpdateBinds needs mesh VFX quality on
 * and a Mech with a status-effect target, an equipment slot collection and a damage controller.
 * When it finds all of them, it subscribes to their events. When suppression starts, SuppressionFx
 * instances are created on first use, one per equipped slot whose flags match
 * _affectedEquipmentFlags, and switched on. When suppression ends they are switched off. Changing
 * a slot's equipment destroys that slot's effect, and destruction of the mech destroys all of
 * them.
 */
using System.Collections.Generic;
using BattleMechs.Client.Game;
using Game.Common;
using Game.Core;
using Game.Core.Balance;
using Game.Damage;
using Game.Equipment;
using Game.LOD;
using Game.Match;
using Game.Utils;
using UnityEngine;

namespace Game.Effects.Suppression
{
	public class SuppressionFxController : MonoBehaviour, MechBinds.IMechBindsDependant
	{
		/// <summary>
		/// The placeholder is filled with the equipment's type id parsed from its complex id.
		/// </summary>
		private const string GeneratedResourcePath = "Generated/Effects/Suppression/{0}_Suppression";

		[SerializeField, BitMask(typeof(EquipmentFlags))] private EquipmentFlags _affectedEquipmentFlags;

		private IStatusEffectTarget _statusEffectTarget;
		private IEquipmentSlotCollection _equipmentSlotCollection;
		private IDamageController _damageController;

		private Dictionary<IEquipmentSlot, SuppressionFx> _suppressionFxs;

		/// <summary>
		/// Remembers the last applied state, so repeated Changed events with the same suppression
		/// state do not switch the effects again.
		/// </summary>
		private bool _switchedOn;

		public void UpdateBinds(MechBinds binds)
		{
			var qualityProperties = ApplicationContext.QualityService.GetQualityProperties<CommonQualityProperties>();
			if (!qualityProperties.MeshVfx)
			{
				return;
			}

			var mech = binds.BaseRoot.GetComponent<Mech>();
			if (mech == null)
			{
				return;
			}

			_statusEffectTarget = Iface.FindIface<IStatusEffectTarget>(mech);
			if (_statusEffectTarget == null)
			{
				return;
			}

			_equipmentSlotCollection = Iface.FindIface<IEquipmentSlotCollection>(mech);
			if (_equipmentSlotCollection == null)
			{
				return;
			}

			_damageController = Iface.FindIface<IDamageController>(mech);
			if (_damageController == null)
			{
				return;
			}

			// Handlers are attached only after all three lookups succeed. If an earlier return
			// happens, OnDestroy still removes handlers that were never added, and in C# that does
			// nothing.
			_statusEffectTarget.Changed += OnEffectsChanged;
			_equipmentSlotCollection.EquipmentChangedEvent += OnEquipmentChanged;
			_damageController.DestructedEvent += OnDestruction;
		}

		private void OnDestroy()
		{
			if (_statusEffectTarget != null)
			{
				_statusEffectTarget.Changed -= OnEffectsChanged;
			}

			if (_equipmentSlotCollection != null)
			{
				_equipmentSlotCollection.EquipmentChangedEvent -= OnEquipmentChanged;
			}

			if (_damageController != null)
			{
				_damageController.DestructedEvent -= OnDestruction;
			}
		}

		private void OnEquipmentChanged(CollectionChangeInfo<IEquipment> collectionChangeInfo, IEquipmentSlot equipmentSlot)
		{
			// The slot's entry is dropped and not rebuilt here. Effects are created only by
			// CreateEffects, which SetEffectOn calls while the dictionary is null.
			if (_suppressionFxs != null && _suppressionFxs.TryGetValue(equipmentSlot, out var suppressionFx))
			{
				// Unity's overloaded null check also catches an effect object that was already
				// destroyed.
				if (suppressionFx != null)
				{
					Destroy(suppressionFx.gameObject);
				}

				_suppressionFxs.Remove(equipmentSlot);
			}
		}

		private void OnEffectsChanged()
		{
			var suppressionOn = _statusEffectTarget.HasEffect(EffectKind.Suppression);
			if (suppressionOn)
			{
				if (!_switchedOn)
				{
					SetEffectOn();
					_switchedOn = true;
				}
			}
			else if (_switchedOn)
			{
				SetEffectOff();
				_switchedOn = false;
			}
		}

		private void OnDestruction(IDamageController damageController, DamageInfo damageInfo)
		{
			if (_suppressionFxs == null)
			{
				return;
			}

			foreach (var suppressionFx in _suppressionFxs.Values)
			{
				if (suppressionFx != null)
				{
					Destroy(suppressionFx.gameObject);
				}
			}

			// Cleared instead of being set to null, so the empty dictionary stays, and SetEffectOn
			// does not rebuild effects after destruction.
			_suppressionFxs.Clear();
		}

		private void SetEffectOn()
		{
			if (_suppressionFxs == null)
			{
				CreateEffects();
			}

			// New instances are already fading in from Awake, because their state starts as
			// TurningOn. Switch(true) then returns early for them.
			foreach (var suppressionFx in _suppressionFxs.Values)
			{
				suppressionFx.Switch(true);
			}
		}

		private void SetEffectOff()
		{
			if (_suppressionFxs == null)
			{
				return;
			}

			foreach (var suppressionFx in _suppressionFxs.Values)
			{
				suppressionFx.Switch(false);
			}
		}

		private void CreateEffects()
		{
			_suppressionFxs = new Dictionary<IEquipmentSlot, SuppressionFx>();
			for (var i = 0; i < _equipmentSlotCollection.count; i++)
			{
				var slot = _equipmentSlotCollection[i];
				var equipment = slot.equipment;
				if (equipment == null)
				{
					continue;
				}

				// A slot qualifies when any of its suit flag bits overlaps the configured mask.
				if ((slot.suitFlags & _affectedEquipmentFlags) == 0)
				{
					continue;
				}

				var suppressionFx = CreateNewEffect(equipment);
				// Equipment types without a suppression prefab are skipped.
				if (suppressionFx == null)
				{
					continue;
				}

				_suppressionFxs.Add(slot, suppressionFx);
			}
		}

		private SuppressionFx CreateNewEffect(IEquipment equipment)
		{
			ServerBalanceService.ParseComplexId(equipment.id, out var typeId, out var caliber, out var rarity);
			var path = string.Format(GeneratedResourcePath, typeId);
			var suppressionProjectileFxPrefab = Resources.Load<SuppressionFx>(path);
			// Parented under equipment.root, because SuppressionFx.Awake takes its bones from its
			// parent's hierarchy.
			return suppressionProjectileFxPrefab == null ? null : Instantiate(suppressionProjectileFxPrefab, equipment.root);
		}
	}
}
