/*
 * Skin resource that exposes a material along with locKey and iconPath strings.
 */
using Game.Resource;
using UnityEngine;

namespace Game.Skin
{
    public interface ISkin : IResource
    {
        Material material { get; }
        
        string locKey { get; }
        
        string iconPath { get; }
    }
}
