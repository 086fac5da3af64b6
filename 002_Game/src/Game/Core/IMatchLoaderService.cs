/*
 * Declares the contract for loading a match scene from matchmaking room info. The two overloads
 * differ only in an explicit match prefab argument, and both default to regular matchmaking.
 */
using BattleMechs.Client.Api.V1.Matchmaking2;
using Game.Match;

namespace Game.Core
{
    public interface IMatchLoaderService
    {
        void LoadMatchScene(GameRoomInfo roomInfo, string source, int mmTime, string matchPrefab, string analyticsSource, MatchMakingType mmType = MatchMakingType.Regular);
        void LoadMatchScene(GameRoomInfo roomInfo, string source, int mmTime, string analyticsSource, MatchMakingType mmType = MatchMakingType.Regular);
    }
}
