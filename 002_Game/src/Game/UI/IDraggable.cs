/*
 * Receives a drag with a 2D value.
 */
using UnityEngine;

namespace Game.UI
{
    public interface IDraggable
    {
        void OnDrag(Vector2 value);
    }
}
