/// <summary>
/// Уникальные зоны захвата (команда)
/// </summary>
using Game.Actor;
using UnityEngine;

public class UniqTeamKOHZoneCaptureAchievement : BaseGameAchievement
{
    /// <summary>
    /// One bit per captured zone id; kept only in memory, not in PlayerPrefs.
    /// </summary>
    int _captureBits = 0;
    bool _capturedByFriends = true;

    public UniqTeamKOHZoneCaptureAchievement( string achievementId, int targetCount, bool capturedByFriends ) : base(achievementId, targetCount)
    {
        _capturedByFriends = capturedByFriends;
    }

    public override void TeamCapturedKOHZone( int zoneId, bool isOwnersAreFriends )
    {
        if( _capturedByFriends == isOwnersAreFriends )
        {
            // Zone 3 sets bit 8; a repeated capture sets the same bit, so only distinct zones
            // count.
            _captureBits |= (1 << zoneId);
            int ones = 0;
            // Only bits 0 to 7 are counted, so only zone ids 0 through 7 contribute.
            for( int i = 0; i < 8; ++i )
            {
                ones += (_captureBits >> i) & 1;
            }

            if( ones >= targetValue )
            {
                // Unlocks once the distinct count reaches the target.
                Unlock();
            }
        }
    }
}
