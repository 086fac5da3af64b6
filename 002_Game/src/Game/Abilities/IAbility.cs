/*
 * Abilities receive their slot; a ref-bool delegate lets handlers refuse an ability start.
 */
using Game.Equipment;

namespace Game.Abilities
{
    public interface IAbility
    {
        void SetSlotInformation(SlotType slotType, int slotIndex);
    }
    public delegate void WillStartAbilityDelegate(ref bool isStartDenied);
}
