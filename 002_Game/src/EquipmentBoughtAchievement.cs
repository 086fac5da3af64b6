/// <summary>
/// Ачивка на количество закупленных модулей
/// </summary>
using UnityEngine;

/// <summary>
/// Counts purchased equipment whose TypeId contains any of the given tags as a substring; with no
/// tags, every purchase counts.
/// </summary>
public class EquipmentBoughtAchievement : BaseGameAchievement
{
    /// <summary> Теги, по которым подсчитываются ачивки </summary>
    string[] _equipmentTypeIds;

    public EquipmentBoughtAchievement( string achievementId, int targetCount, params string[] equipmentTypeIds ) : base(achievementId, targetCount)
    {
        _equipmentTypeIds = equipmentTypeIds;
    }

    public override void EquipmentBought( EquipmentFullInfo equipment )
    {
        if( equipment == null )
            return;

        int value = 0;

        if( _equipmentTypeIds != null && _equipmentTypeIds.Length > 0 )
        {
            foreach( var equip in _equipmentTypeIds )
            {
                // Substring match, with a break so an item matching several tags still adds only
                // 1.
                if( equipment.TypeId.Contains( equip ) )
                {
                    value++;
                    break;
                }
            }
        }
        else
        {
            value++;
        }

        Add( value );
        // Runs after every purchase; when value is 0, Add writes nothing but ReportProgress still
        // runs.
        ReportProgress();
    }
}
