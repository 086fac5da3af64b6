/*
 * Maps a match id to indices through a hash, so the same id and count always give the same spawn
 * preset and capture zone.
 */
using Assets.Scripts.Match;
using Solvovel.Signals;
using Game.Core;
using JsonFx.Json;
using UnityEngine;

public class MatchIdUtils
{
    public static int SpawnPointPresetIndex(string matchId, int pointsCount)
    {
        // Keeps bits 8 to 15 of the hash, a value from 0 to 255, then takes the modulo, e.g. 200
        // with 3 points gives 2; a count of zero throws DivideByZeroException.
        return (int)((MurmurHash2UInt32Hack.Hash(matchId)>>8) &255) % pointsCount;
    }

    public static int CaptureZoneIndex(string matchId, int capptureZonesCount)
    {
        // Uses the whole hash shifted right by 8 rather than one byte, so counts above 256 are
        // reachable; a count of zero throws.
        return (int)(MurmurHash2UInt32Hack.Hash(matchId) >> 8) % capptureZonesCount;
    }
}
