/*
 * Describes a resource load request that exposes progress, a settable priority, a loaded flag, the
 * resulting object and a loaded event.
 */
using System;
using UnityEngine;

namespace Game.Core
{
    public interface IResourceLoadRequest
    {
        event Action OnResourceLoaded;
        float Progress { get; }
        int Priority { get; set; }
        bool IsLoaded { get; }
        UnityEngine.Object Resource { get; }
    }
}
