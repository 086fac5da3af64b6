/*
 * Builds equipment objects from item ids and mounts them into an actor's equipment slots,
 * destroying whatever a slot held before. The synchronous overloads make each item at once. The
 * async overloads go through MakeEquipmentAsync: if the resource service allows only sync
 * operations, it waits for unloading to finish and then makes the item directly. Otherwise it
 * loads an equipment config, or falls back to loading the equipment itself. Every async load
 * reports to a MechResourceHolder, and user callbacks run only while that holder passes SafeCheck;
 * batch methods count the reported loads to know when they are done.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

using Game.Equipment;
using Game.Common;
using Game.Resource;
using Game.Actor;

using BattleMechs.Client.Game;
using BattleMechs.Client.Message;

using Scripts.Utils;

namespace Game.Core
{
	public static class EquipmentFactory
	{
		/// <summary>
		/// Mount hands back the item the slot held before; its GameObject is destroyed so that a
		/// replaced item does not stay in the scene. An old item with no root is just dropped.
		/// </summary>
		public static void MountEquipment(IEquipmentSlot slot, IEquipment equip)
		{
			var prevEquip = slot.Mount(equip);
			if (prevEquip != null && prevEquip.root != null)
			{
				prevEquip.root.gameObject.SafeDestroy();
			}
		}
		public static void EquipMechActor(IActor actor, MechMessage mech)
		{
			EquipMechActor(actor, mech.GetSlots());
		}
		/// <summary>
		/// A shared empty sequence; passing it to EquipMechActor mounts nothing.
		/// </summary>
		public static readonly IEnumerable<SlotsKeyValuePair> EmptyEquipment = new List<SlotsKeyValuePair>(0);
		/// <summary>
		/// The pair key is used directly as the slot index. Null pairs, keys outside [0, count) and
		/// values with no typeId are skipped, so with a count of 3 a key of 3 is ignored. An actor
		/// with no slot collection gets nothing.
		/// </summary>
		public static void EquipMechActor(IActor actor, IEnumerable<SlotsKeyValuePair> slots)
		{
			var slotCollection = actor.FindIface<IEquipmentSlotCollection>();
			if (slotCollection == null || slots == null)
			{
				return;
			}
			foreach (var pair in slots)
			{
				if (pair == null)
				{
					continue;
				}
				var slotIdx = pair.key;
				if (slotIdx < 0 || slotIdx >= slotCollection.count || pair.value == null || string.IsNullOrEmpty(pair.value.typeId))
				{
					continue;
				}
				MakeAndMountEquip(slotCollection[slotIdx], pair.value.typeId.FullClassId(pair.value.level, pair.value.rank));
			}
		}

		/// <summary>
		/// Preset SlotNumbers are mapped through GetSlotIndexForEquiptable by slot type, so the
		/// same number can resolve to different indices for equipment and for modules. Only a
		/// MechEquipmentSlotCollection is accepted. A null modules list fills the equipment slots
		/// only.
		/// </summary>
		public static void EquipMechActor(IActor actor, List<PresetMechEquip> slots, List<PresetMechEquip> modules)
		{
			var slotCollection = actor.FindIface<IEquipmentSlotCollection>() as MechEquipmentSlotCollection;
			if (slotCollection == null || slots == null)
			{
				return;
			}

			for (var i = 0; i < slots.Count; ++i)
			{
				var slotIdx = slotCollection.GetSlotIndexForEquiptable(slots[i].SlotNumber, SlotType.Equipment);
				if (slotIdx >= 0 && slotIdx < slotCollection.count)
				{
					MakeAndMountEquip(slotCollection[slotIdx], slots[i].ItemId.FullClassId(slots[i].Level, slots[i].Rank));
				}
			}
			if (modules == null)
			{
				return;
			}
			for (var i = 0; i < modules.Count; ++i)
			{
				var slotIdx = slotCollection.GetSlotIndexForEquiptable(modules[i].SlotNumber, SlotType.Module);
				if (slotIdx >= 0 && slotIdx < slotCollection.count)
				{
					MakeAndMountEquip(slotCollection[slotIdx], modules[i].ItemId.FullClassId(modules[i].Level, modules[i].Rank));
				}
			}
		}

		public static IEquipment MakeEquipment(string id)
		{
			return ResourceUtils.MakeEquipment(id);
		}

		public static void MakeEquipmentAsync(string complexId, MechResourceHolder mechHolder, Action<IEquipment> onEquipLoaded)
		{

			// In sync-only mode the item is made after unloading finishes. The holder is told at
			// once, but the caller's callback waits a frame and is skipped if the holder no longer
			// passes SafeCheck.
			if (ApplicationContext.ResourcesService.OnlySyncOperations)
			{
				ApplicationContext.ResourcesService.WaitForUnload(() =>
				{
					var equipment = ResourceUtils.MakeEquipment(complexId);


					mechHolder.OnEquipLoaded(equipment);

					ApplicationContext.CoroutineRunner.ExecuteAtNextFrame(() =>
					{
						if (mechHolder.SafeCheck())
						{
							onEquipLoaded(equipment);
						}
					});

				});
			}
			else
			{
				string id;
				int level;
				int rank;
				// The complex id carries level and rank. The config is looked up by the bare id,
				// and UpdateId then gives it the full complex id before it builds the object.
				Balance.ServerBalanceService.ParseComplexId(complexId, out id, out level, out rank);

				var equipConfigLoadHolder =
				ResourceProvider<EquipmentConfigurator>.instance.MakeAsync(id, (rh, config) =>
				{
					mechHolder.OnEquipConfigLoaded(config);
					if (config != null)
					{
						config.UpdateId(complexId); 

						if (mechHolder.SafeCheck())
						{
							config.MakeAsync(mechHolder, go =>
							{
								// The reported equipment is the IEquipment found on the GameObject
								// the config built.
								var cfg = go.FindIface<IEquipment>();
								mechHolder.OnEquipLoaded(cfg);

								if (mechHolder.SafeCheck())
								{
									onEquipLoaded(cfg);
								}
							}, mechHolder.ResourcesHolderGameObject);
						}
					}
					else
					{
						if (mechHolder.SafeCheck())
						{
							// With no config, the equipment is loaded directly by the complex id.
							// That load holder is registered on mechHolder, just as the config
							// load holder is.
							var equipLoadHolder = ResourceProvider<IEquipment>.instance.MakeAsync(complexId, (h, equip) =>
							{
								mechHolder.OnEquipLoaded(equip);

								if (mechHolder.SafeCheck())
								{
									onEquipLoaded(equip);
								}
							}, mechHolder.ResourcesHolderGameObject);
							mechHolder.AddChildHolder(equipLoadHolder);
						}
					}
				},
				mechHolder.ResourcesHolderGameObject);

				mechHolder.AddChildHolder(equipConfigLoadHolder);
			}
		}

		/// <summary>
		/// In sync-only mode this runs the synchronous preset overload after unloading, then calls
		/// OnAllFinished on the next frame.
		/// </summary>
		public static void EquipMechActorAsync(IActor actor, MechResourceHolder mechHolder, List<PresetMechEquip> slots, List<PresetMechEquip> modules)
		{
			if (ApplicationContext.ResourcesService.OnlySyncOperations)
			{
				ApplicationContext.ResourcesService.WaitForUnload(() =>
				{
					EquipMechActor(actor, slots, modules);

					ApplicationContext.CoroutineRunner.ExecuteAtNextFrame(() =>
					{
						if (mechHolder.SafeCheck())
						{
							mechHolder.OnAllFinished();
						}
					});

				});
			}
			else
			{
				var slotCollection = actor.FindIface<IEquipmentSlotCollection>() as MechEquipmentSlotCollection;

				// Returning here means OnAllFinished is never called for this mech.
				if (slotCollection == null || slots == null)
				{
					return;
				}

				var equipList = new List<IEquipment>();
				// Every slot and module must report exactly once for OnAllFinished to fire. With 3
				// slots and 2 modules it fires on the fifth report; a null modules list counts
				// only the slots.
				var reportCount = slots.Count + (modules != null ? modules.Count : 0);

				Action<IEquipment> onEquipLoaded = (eq) =>
				{
					equipList.Add(eq);

					// All slots and modules reported (a skipped one as null), so the mech can be
					// marked fully loaded.
					if (equipList.Count == reportCount)
					{
						mechHolder.OnAllFinished();
					}
				};

				for (var i = 0; i < slots.Count; ++i)
				{
					var slotIdx = slotCollection.GetSlotIndexForEquiptable(slots[i].SlotNumber, SlotType.Equipment);
					if (slotIdx < 0 || slotIdx >= slotCollection.count)
					{
						onEquipLoaded(null);
						continue;
					}
					var itemType = slots[i].ItemId.FullClassId(slots[i].Level, slots[i].Rank);
					if (string.IsNullOrEmpty(itemType))
					{
						onEquipLoaded(null);
						continue;
					}

					MakeEquipmentAsync(itemType, mechHolder, equip =>
					{
						// slotIdx is declared inside the loop, so each callback mounts into its
						// own slot.
						MountEquipment(slotCollection[slotIdx], equip);
						onEquipLoaded(equip);
					});
				}
				if (modules == null)
				{
					return;
				}
				for (var i = 0; i < modules.Count; ++i)
				{
					var slotIdx = slotCollection.GetSlotIndexForEquiptable(modules[i].SlotNumber, SlotType.Module);
					if (slotIdx < 0 || slotIdx >= slotCollection.count)
					{
						onEquipLoaded(null);
						continue;
					}
					var itemType = modules[i].ItemId.FullClassId(modules[i].Level, modules[i].Rank);
					if (string.IsNullOrEmpty(itemType))
					{
						onEquipLoaded(null);
						continue;
					}

					MakeEquipmentAsync(itemType, mechHolder, equip =>
					{
						MountEquipment(slotCollection[slotIdx], equip);
						onEquipLoaded(equip);
					});
				}
			}
		}


		public static void MakeEquipmentsAsync(MechResourceHolder mechHolder, List<string> ids, Action<List<IEquipment>> onFinished)
		{
			// Pre-sized with nulls so each result lands at the index of its id whatever order
			// loads finish in; completion is detected by counting the reported loads (a failed
			// one reports null).
			var loadedEquipment = new List<IEquipment>(new IEquipment[ids.Count]);

			if (ApplicationContext.ResourcesService.OnlySyncOperations)
			{
				ApplicationContext.ResourcesService.WaitForUnload(() =>
				{

					for (int i = 0; i < ids.Count; ++i)
					{
						var eq = ResourceUtils.MakeEquipment(ids[i]);
						loadedEquipment[i] = eq;
					}

					ApplicationContext.CoroutineRunner.ExecuteAtNextFrame(() =>
					{
						if (mechHolder.SafeCheck())
						{
							onFinished(loadedEquipment);
						}
					});
				});
				return;
			}


			// With no ids, no load would ever report, so the callback is invoked here at once.
			if (ids.Count == 0)
			{
				onFinished.SafeInvoke(loadedEquipment);
				return;
			}

			int loadedCount = 0;
			// Results may arrive in any order. For 2 ids, the second report brings loadedCount to
			// 2 and invokes onFinished once.
			Action<IEquipment, int> onLoaded = (equipment, pos) =>
			{
				loadedEquipment[pos] = equipment;
				loadedCount++;
				if (loadedCount == ids.Count)
				{
					onFinished.SafeInvoke(loadedEquipment);
				}
			};

			for (int i = 0; i < ids.Count; ++i)
			{
				var id = ids[i];
				// The loop variable is copied so that each lambda keeps its own position rather
				// than the final value of i.
				var index = i;

				MakeEquipmentAsync(id, mechHolder, equip =>
				{
					onLoaded(equip, index);
				});
			}
		}

		public static void EquipMechActorAsync(IActor actor, List<SlotsKeyValuePair> slots, MechResourceHolder mechHolder, Action<List<IEquipment>> onEquipped)
		{
			var slotCollection = actor.FindIface<IEquipmentSlotCollection>();
			EquipMechActorAsync(actor, slotCollection, mechHolder, slots, onEquipped);
		}

		/// <summary>
		/// ids and slotIdxs are kept in parallel, so an entry that is filtered out adds to neither
		/// list. If the holder fails SafeCheck, both stay empty and nothing is mounted.
		/// </summary>
		public static void EquipMechActorAsync(IActor actor, IEquipmentSlotCollection slotCollection, MechResourceHolder mechHolder, List<SlotsKeyValuePair> slots, Action<List<IEquipment>> onEquipped)
		{
			if (slotCollection != null)
			{
				var ids = new List<string>();
				var slotIdxs = new List<int>();

				if (mechHolder.SafeCheck())
				{

					for (var i = 0; i < slots.Count; ++i)
					{
						var slotIdx = slots[i].key;
						if (slotIdx >= 0 && slotIdx < slotCollection.count)
						{
							var itemType = ResourceUtils.GetItemType(slots[i].value);
							if (!string.IsNullOrEmpty(itemType))
							{
								ids.Add(itemType);
								slotIdxs.Add(slotIdx);
							}
						}
					}
				}
				MakeEquipmentsAsync(mechHolder, ids, equipInstancesList =>
				{
					// The loaded list follows ids, so each item goes to the slot its id came from.
					for (var i = 0; i < ids.Count; ++i)
					{
						MountEquipment(slotCollection[slotIdxs[i]], equipInstancesList[i]);
					}

					onEquipped.SafeInvoke(equipInstancesList);
				});
			}
		}



		/// <summary>
		/// An empty id mounts nothing and leaves the slot's current item in place.
		/// </summary>
		static void MakeAndMountEquip(IEquipmentSlot slot, string id)
		{
			if (string.IsNullOrEmpty(id))
			{
				return;
			}

			var eq = ResourceUtils.MakeEquipment(id);
			MountEquipment(slot, eq);
		}


	}

}
