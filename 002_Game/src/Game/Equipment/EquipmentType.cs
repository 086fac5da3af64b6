/*
 * Two equipment kinds: ordinary equipment and modules, valued 0 and 1.
 */
namespace Game.Equipment
{
    public enum EquipmentType
    {
        Equipment,
        Module
    }
}
