/*
 * Declares a single lookup that returns a Sprite for a name.
 */
using UnityEngine;

namespace GameUI
{
    public interface IIconCollection
    {
        Sprite GetSpriteOrDefault(string name);
    }
}
