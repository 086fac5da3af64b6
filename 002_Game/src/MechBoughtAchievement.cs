/// <summary>
/// Ачивка на количество купленных мехов (по названию)
/// </summary>
using UnityEngine;

public class MechBoughtAchievement : BaseGameAchievement 
{
    /// <summary> Название меха (включая название бренда), по которым подсчитываются ачивки </summary>
    string[] _mechTypeIds;

    public MechBoughtAchievement( string achievementId, int targetCount, params string[] mechTypeIds ) : base(achievementId, targetCount)
    {
        _mechTypeIds = mechTypeIds;
    }

    public override void MechBought( MechFullInfo mech )
    {
        if( mech == null )
            return;

        int value = 0;

        if( _mechTypeIds != null && _mechTypeIds.Length > 0 )
        {
            foreach( var m in _mechTypeIds )
            {
                // Exact match on the full type id, unlike the substring match used for modules.
                if( mech.TypeId == m )
                {
                    value++;
                    break;
                }
            }
        }
        else
        {
            // With no ids listed, every bought mech counts. One purchase adds at most 1.
            value++;
        }

        Add( value );
        ReportProgress();
    }
}
