/*
 * Holds a connection manager and a callback for when a connection drop is detected.
 */
using System;

namespace Game.Network
{
    public interface IConnectionTracker
    {
        Action             onConnectionDropDetected { get; set; }
        IConnectionManager ConnectionManager        { get; set; }
    }
}
