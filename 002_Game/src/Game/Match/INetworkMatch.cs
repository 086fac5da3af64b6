/*
 * Match played over the network, with a match id, a server address, a connection flag with its
 * connected event, and match stats.
 */
using System;

namespace Game.Match
{
    public interface INetworkMatch : IMatch
    {
        string MatchId { get; set; }
        string serverAddress { get; set; }
        bool isConnected { get; }
        event Action ConnectedEvent;
        NetworkMatchStats MatchStats { get; }
    }
}
