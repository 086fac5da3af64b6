/*
 * Descriptive data for an equipment item: its name, description, suit flags, and energy and weight
 * requirements.
 */
using UnityEngine;

namespace Game.Equipment
{
    public interface IEquipmentInfo
    {
        string GetEquipmentName();

        string GetEquipmentDesc();

        EquipmentFlags GetSuitFlags();

        float GetEnergyRequirements();

        float GetWeightRequirements();
    }
}
