/*
 * Read access to a mech's display data: its scene object, model name and description, skin,
 * average speed, maximum health, slot count, per-slot equipment flags, position and fire button
 * looked up by slot index, and its ability name and icon.
 */
using UnityEngine;
using Game.Actor;
using Game.Equipment;
using Game.Weapon;

namespace GameUI
{
	public interface IMechInfo
	{
		GameObject GetGameObject();
		string GetModelName();
		string GetModelDesc();

		/// <summary>
		/// SkinId is the only member here that can be written; every other member only reads.
		/// </summary>
		string SkinId {get; set;}
          
		float GetAverageSpeed();
		float GetMaxHP();

		int GetSlotsCount();
		EquipmentFlags GetSlotFlags(int slotIdx);
		EquipmentPositionsMap GetSlotPosFlag(int slotIdx);
        FireButton GetSlotFireButton(int slotIdx);

		string GetAbilityName();
		string GetAbilityIcon();
	}
}
