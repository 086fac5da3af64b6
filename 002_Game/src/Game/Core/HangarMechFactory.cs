using System.Collections.Generic;
using BattleMechs.Client.Message;
using Game.ActorTools;
using Game.Common;
using Game.Core.Balance;
using Game.Equipment;
using Game.Resource;
using UnityEngine;

namespace Game.Core
{
	/// <summary>
	/// Makes the mechs the hangar shows: the mech of a type id ("type#level#rank") with its skin and
	/// its equipment, at once or in the background.
	/// </summary>
	public static class HangarMechFactory
	{
		/// <summary>
		/// The player's mech as the server sent it; null for none or an unknown type.
		/// </summary>
		public static IResource SpawnMech(MechMessage mech)
		{
			if (mech == null)
			{
				return null;
			}
			var actor = MakeMech(ComplexId(mech), AbstractFullInfo.FullSkinId(mech.itemId, mech.skin), mech.id);
			if (actor != null)
			{
				EquipmentFactory.EquipMechActor(actor, mech);
			}
			return actor;
		}

		/// <summary>
		/// A mech of the info's type, level, rank and skin with the given equipment (none for null).
		/// </summary>
		public static IResource SpawnMech(MechFullInfo mechInfo, List<SlotsKeyValuePair> defaultEquipments)
		{
			var actor = MakeMech(mechInfo.FullTypeId, mechInfo.SkinId, null);
			if (actor != null)
			{
				EquipmentFactory.EquipMechActor(actor, defaultEquipments);
			}
			return actor;
		}

		public static HangarMechResourceHolder SpawnMechAsync(MechMessage mech)
		{
			if (mech == null)
			{
				return null;
			}
			return SpawnMechAsync(ComplexId(mech), AbstractFullInfo.FullSkinId(mech.itemId, mech.skin), mech.GetSlots(), mech.id);
		}

		/// <summary>
		/// The holder's Finished comes once the mech is made and equipped (its Mech stays null for an
		/// unknown type); a null skin id keeps the mech's own skin.
		/// </summary>
		public static HangarMechResourceHolder SpawnMechAsync(string fullTypeId, string skinId, List<SlotsKeyValuePair> slots)
		{
			return SpawnMechAsync(fullTypeId, skinId, slots, null);
		}

		private static HangarMechResourceHolder SpawnMechAsync(string complexId, string skinId, List<SlotsKeyValuePair> slots, string inventoryId)
		{
			var holder = new HangarMechResourceHolder();
			var mechLoadHolder = ResourceProvider<IActorResource>.instance.MakeAsync(TypeId(complexId), (h, actor) =>
			{
				if (actor == null)
				{
					Debug.LogErrorFormat("[HangarMechFactory] Unknown mech '{0}'.", complexId);
					holder.OnAllFinished();
					return;
				}
				SetUp(actor, skinId, inventoryId);
				holder.OnMechLoaded(actor);
				if (!holder.SafeCheck())
				{
					return;
				}
				if (slots == null || slots.Count == 0 || actor.FindIface<IEquipmentSlotCollection>() == null)
				{
					holder.OnAllFinished();
					return;
				}
				EquipmentFactory.EquipMechActorAsync(actor, slots, holder, equipment => holder.OnAllFinished());
			}, null);
			holder.AddChildHolder(mechLoadHolder);
			return holder;
		}

		private static IActorResource MakeMech(string complexId, string skinId, string inventoryId)
		{
			var actor = ResourceProvider<IActorResource>.instance.Make(TypeId(complexId));
			if (actor == null)
			{
				Debug.LogErrorFormat("[HangarMechFactory] Unknown mech '{0}'.", complexId);
				return null;
			}
			SetUp(actor, skinId, inventoryId);
			return actor;
		}

		/// <summary>
		/// Skin and, for a mech of the player's garage, its inventory id.
		/// </summary>
		private static void SetUp(IActorResource actor, string skinId, string inventoryId)
		{
			var mech = actor as Mech;
			if (mech == null)
			{
				return;
			}
			mech.skinId = skinId;
			if (inventoryId != null)
			{
				mech.inventoryId = inventoryId;
			}
		}

		private static string ComplexId(MechMessage mech)
		{
			return ServerBalanceService.ConstructComplexId(mech.itemId, mech.level, mech.rank);
		}

		private static string TypeId(string complexId)
		{
			string typeId;
			int level;
			int rank;
			ServerBalanceService.ParseComplexId(complexId, out typeId, out level, out rank);
			return typeId;
		}
	}
}
