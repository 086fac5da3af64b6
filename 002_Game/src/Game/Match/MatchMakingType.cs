/*
 * Matchmaking kinds, with Regular as the default that the IMatchLoaderService overloads also use.
 */
namespace Game.Match
{
    public enum MatchMakingType
    {
        Regular,
        Duel
    }
}
