/*
 * Connection manager that exposes connection state and a change callback. Its ping reports success
 * or timeout with an int, or a send failure, and returns a Holder.
 */
using System;
using Game.Core;

namespace Game.Network
{
    public interface IConnectionManager
    {
        Action onConnectionStateChanged { get; set; }
        bool   Connected                { get; }

        Holder Ping(Action<int> onSuccess, Action<int> onTimeout, Action onSendFailure);
    }
}
