/*
 * Component contract holding a settable reference to a piece of equipment.
 */
namespace Game.Equipment
{
    public interface IEquipmentComponent
    {
        IEquipment Equipment { get; set; }
    }
}
