/*
 * Turns one server queue entry into what the mode list shows. The constructor reads the queue's
 * game type name and each of its mode names into client enums through one name matcher, which
 * drops underscores and ignores case; a game type name may also carry a prefix that is cut first.
 * An unmatched game type becomes GameType.Unknown, unmatched modes are dropped, and picture,
 * colour scheme and description key are read straight from the kept params.
 */
using System;
using System.Collections.Generic;
using BattleMechs.Client.Api.V1.Matchmaking2;
using BattleMechs.Client.Message.GameMode;

namespace MVCS.Services.Modes
{
    /// <summary>
    /// One mode queue as the mode list shows it: the server's queue params, with its game type
    /// and modes read from their names.
    /// </summary>
    public class QueueModel
    {
        private const string GameTypePrefix = "GAME_TYPE_";

        public QueueModel(GameModeQueueParams queueParams)
        {
            // The params are read at once below, so they must not be null.
            QueueParams = queueParams;
            GameType = ParseGameType(queueParams.GameType);
            GameModes = new List<GameMode>();
            // A null mode list gives an empty GameModes list, never null.
            foreach (var mode in queueParams.Modes ?? new List<string>())
            {
                GameMode gameMode;
                // Modes this client doesn't know are left out.
                if (TryParseName(mode, out gameMode))
                {
                    GameModes.Add(gameMode);
                }
            }
        }

        public GameModeQueueParams QueueParams { get; private set; }

        public GameType GameType { get; private set; }

        public List<GameMode> GameModes { get; private set; }

        public string PictureId { get { return QueueParams.PictureId; } }

        public string ColorScheme { get { return QueueParams.ColorScheme; } }

        public string DescriptionKey { get { return QueueParams.DescriptionKey; } }

        /// <summary>
        /// "GAME_TYPE_WITH_BOTS", "WITH_BOTS" and "WithBots" all name WithBots; anything else is
        /// Unknown.
        /// </summary>
        private static GameType ParseGameType(string name)
        {
            // Only the exact upper-case prefix is cut, since the check is ordinal and
            // case-sensitive.
            if (name != null && name.StartsWith(GameTypePrefix, StringComparison.Ordinal))
            {
                name = name.Substring(GameTypePrefix.Length);
            }
            GameType type;
            return TryParseName(name, out type) ? type : GameType.Unknown;
        }

        private static bool TryParseName<T>(string name, out T value) where T : struct
        {
            value = default(T);
            if (string.IsNullOrEmpty(name))
            {
                return false;
            }
            // For example "WITH_BOTS" becomes "WITHBOTS", which equals the name WithBots when case
            // is ignored.
            var plain = name.Replace("_", string.Empty);
            // Members are tried in Enum.GetValues order and the first matching name wins; with no
            // match the enum's default is returned with false.
            foreach (T candidate in Enum.GetValues(typeof(T)))
            {
                if (string.Equals(candidate.ToString(), plain, StringComparison.OrdinalIgnoreCase))
                {
                    value = candidate;
                    return true;
                }
            }
            return false;
        }
    }
}
