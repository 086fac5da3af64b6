/*
 * Holds one summary of ping measurements, the average as a double and the extremes as longs, and
 * formats them as a single line.
 */
using BattleMechs.Client.Game;
using BattleMechs.Client.Message;
using Client.Common.Helpers;
using Data;
using Game.Core;
using Fps.Data.GameModes;
using Logs;
using MessageCache.Data;
using Photon;
using Profile.Client;
using PS.Common.Profiles;
using Server.Common.Api;
using Server.Settings;

namespace Game.Match
{
    public struct NetworkMatchStats
    {
        public double AveragePing;
        public long MaxPing;
        public long MinPing;

        /// <summary>
        /// Labels each value in brackets, in the order average, max, min.
        /// </summary>
        public override string ToString()
        {
            return string.Format("[NetworkMatchStats] AveragePing[{0}] MaxPing[{1}] MinPing[{2}] ", AveragePing, MaxPing, MinPing);
        }
    }
}
