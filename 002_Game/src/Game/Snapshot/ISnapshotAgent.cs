/*
 * Makes a snapshot texture with the given settings, then calls either the success or the failure
 * callback.
 */
using System;
using UnityEngine;

namespace Game.Snapshot
{
    public interface ISnapshotAgent
    {
        void MakeSnapshot(SnapshotSettings settings, Action<Texture2D> onSuccess, Action onFailure);
    }
}
