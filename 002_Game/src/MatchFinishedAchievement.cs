/// <summary>
/// Достижение на количество завершенных матчей (победы, поражения или все)
/// </summary>
using UnityEngine;

/// <summary>
/// Counts finished matches of the chosen kind; each matching finish adds 1 through Add.
/// </summary>
public class MatchFinishedAchievement : BaseGameAchievement
{
    public enum FinishEndTypes
    {
        Wins,
        Loses,
        Both,
    }

    FinishEndTypes _countType;

    public MatchFinishedAchievement( string achievementId, int targetFinishCount, FinishEndTypes countType ) : base(achievementId, targetFinishCount)
    {
        _countType = countType;
    }

    public override void MatchFinished( bool win )
    {
        int value = 0;

        switch( _countType )
        {
        case FinishEndTypes.Wins:
            if( win )
                value++;
            break;
        case FinishEndTypes.Loses:
            if( !win )
                value++;
            break;
        case FinishEndTypes.Both:
            value++;
            break;
        }

        // A non-matching result gives 0, which Add ignores; unlike the purchase achievements, no
        // ReportProgress call follows.
        Add( value );
    }
}
