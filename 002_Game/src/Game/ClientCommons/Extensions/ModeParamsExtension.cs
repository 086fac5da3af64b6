/*
 * Reads server-sent mode parameters. It converts the mode name and type strings to client enums
 * with fallbacks, and classifies a timestamp against the mode's start and finish window.
 */
using BattleMechs.Client.Api.V1.Matchmaking2;
using BattleMechs.Client.Message;

namespace Game.ClientCommons.Extensions
{
    public static class ModeParamsExtension
    {
        public enum ModeParamsState
        {
            NotStarted,
            Active,
            Finished
        }
        
        /// <summary>
        /// Null params, a null name, or any name outside the listed exact, case-sensitive strings
        /// give null rather than a mode. "KingOfHill" maps to KING and "KingOfTheHill" maps to
        /// BOOTY.
        /// </summary>
        public static GameMode? SafeGetGameMode(this ModeParams modeParams)
        {
            if (modeParams == null)
            {
                return null;
            }

            switch (modeParams.modeName)
            {
                case "BeaconRush":
                    return GameMode.BEACON_RUSH;
                case "TeamDeathmatch":
                    return GameMode.TEAM_DEATHMATCH;
                case "KingOfHill":
                    return GameMode.KING;
                case "KingOfTheHill":
                    return GameMode.BOOTY;
                case "FreeForAll":
                    return GameMode.FREE_FOR_ALL;
            }

            return null;
        }

        /// <summary>
        /// Unlike the mode lookup, null params or an unknown type fall back to ARCADE instead of
        /// null.
        /// </summary>
        public static GameType SafeGetGameType(this ModeParams modeParams)
        {
            if (modeParams == null)
            {
                return GameType.ARCADE;
            }

            switch (modeParams.modeType)
            {
                case "WithBots":
                    return GameType.WITH_BOTS;
                case "Default":
                    return GameType.BASIC;
                case "Skirmish":
                    return GameType.SKIRMISH;
            }

            return GameType.ARCADE;
        }

        public static bool IsNotStarted(this ModeParams modeParams, long now)
        {
            return now < modeParams.modeStart;
        }

        public static bool IsActive(this ModeParams modeParams, long now)
        {
            return now >= modeParams.modeStart && now < modeParams.modeFinish;
        }

        public static bool IsFinished(this ModeParams modeParams, long now)
        {
            return now >= modeParams.modeFinish;
        }

        /// <summary>
        /// Uses the same bounds as the three predicates: start is inclusive and finish is
        /// exclusive. With modeStart 100 and modeFinish 200, now 99 is NotStarted, 100 and 199 are
        /// Active, and 200 is Finished.
        /// </summary>
        public static ModeParamsState GetState(this ModeParams modeParams, long now)
        {
            if (now < modeParams.modeStart)
            {
                return ModeParamsState.NotStarted;
            }

            return now < modeParams.modeFinish ? ModeParamsState.Active : ModeParamsState.Finished;
        }
        
    }
}
