/*
 * Byte parameter codes for network match messages, where PlayerGameInfo is 1.
 */
namespace Game.Network
{
    public static class NetworkMatchParamCodes
    {
        public const byte PlayerGameInfo = 1;
    }
}
