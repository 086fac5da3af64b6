/*
 * Player status with a type and an unsigned ActiveTo value.
 */
using System;
using UnityEngine;

namespace Game.PlayerStatuses
{
    public interface IPlayerStatus
    {        
        PlayerStatusType Type { get; }

        uint ActiveTo { get; }
    }
}
