/*
 * Converts between ids of the form type#level#rank and their parts, and applies server balance
 * data to a spawned mech or piece of equipment. The Update methods parse the id, fetch the
 * matching balance record from the application's server balance service, and pass it to every
 * balance-dependant component on the object and its children.
 */
using BattleMechs.Client.Message.balance;
using Game.ActorTools;
using Game.Equipment;
using JetBrains.Annotations;
using Game.Resource;
using UnityEngine;

namespace Game.Core.Balance
{
	public static class ServerBalanceUtils
	{
		public static void ParseComplexId(string mechId, out string classId, out int level, out int rank)
		{
			level = 1;
			rank = 1;
			string[] arr = mechId.Split('#');
			classId = arr[0];
			// Missing parts stay at 1, and an unparsable part is reset to 1 because TryParse
			// leaves 0 on failure; e.g. "gun#x#3" gives level 1 and rank 3. Parsed values below 1
			// are kept as they are.
			if (arr.Length >= 2 && !int.TryParse(arr[1], out level))
			{
				level = 1;
			}
			if (arr.Length >= 3 && !int.TryParse(arr[2], out rank))
			{
				rank = 1;
			}
		}

		public static string ConstructComplexId(string typeId, int level, int rank)
		{
			// Level and rank below 1 are written as 1, e.g. ("gun", 0, 4) gives "gun#1#4".
			return $"{typeId}#{(level >= 1 ? level : 1)}#{(rank >= 1 ? rank : 1)}";
		}

		public static void UpdateMech(string complexId, IActorResource actor)
		{
			Mech mech = actor as Mech;
			if (mech == null)
			{
				Debug.LogErrorFormat("[ServerBalanceUtils] UpdateMech resource isn't Mech.");
				return;
			}
			ParseComplexId(complexId, out var classId, out var level, out var rank);
			MechBalance balance = ApplicationContext.ServerBalanceService.GetMechData(classId, level, rank);
			IMechBalanceDependant[] dependants = mech.GetComponentsInChildren<IMechBalanceDependant>();
			for (int i = 0; i < dependants.Length; i++)
			{
				dependants[i].ApplyBalance(balance);
			}
		}

		public static void UpdateGenericEquip(string complexId, IEquipment iEquip)
		{
			Equipment.Equipment e = iEquip as Equipment.Equipment;
			if (e == null)
			{
				return;
			}
			EquipmentType type = iEquip.EquipmentType;
			ParseComplexId(complexId, out var classId, out var level, out var rank);
			// Modules use module balance data; every other equipment type uses the generic
			// equipment data.
			if (type == EquipmentType.Module)
			{
				ModuleBalance balance = ApplicationContext.ServerBalanceService.GetModuleData(classId, level, rank);
				UpdateModule(iEquip, balance);
			}
			else
			{
				EquipBalance balance2 = ApplicationContext.ServerBalanceService.GetEquipData(classId, level, rank);
				UpdateEquip(iEquip, balance2);
			}
		}

		/// <summary>
		/// The balance may be null and is still handed to each dependant, which must cope with it.
		/// </summary>
		private static void UpdateEquip(IEquipment iEquip, [CanBeNull] EquipBalance balance)
		{
			Equipment.Equipment equipment = iEquip as Equipment.Equipment;
			if (equipment == null)
			{
				return;
			}
			IEquipBalanceDependant[] dependants = equipment.GetComponentsInChildren<IEquipBalanceDependant>();
			for (int i = 0; i < dependants.Length; i++)
			{
				dependants[i].ApplyBalance(balance);
			}
		}

		private static void UpdateModule(IEquipment iEquip, [CanBeNull] ModuleBalance balance)
		{
			Equipment.Equipment equipment = iEquip as Equipment.Equipment;
			if (equipment == null)
			{
				return;
			}
			IModuleBalanceDependant[] dependants = equipment.GetComponentsInChildren<IModuleBalanceDependant>();
			for (int i = 0; i < dependants.Length; i++)
			{
				dependants[i].ApplyBalance(balance);
			}
		}
	}
}
