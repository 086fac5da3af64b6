/*
 * Byte keys that name the parameters of a join-matchmaking request, from level and ids up to
 * custom properties and session id.
 */
namespace Game.Network {
    public static class JoinMatchmakingParameterCode {
        public const byte Level = 1;
        public const byte UserID = 2;
        public const byte SquadID = 3;
        public const byte Platform = 4;

        public const byte
            CustomProperties = 245;

        public const byte GameSessionId = 254;
    }
}
