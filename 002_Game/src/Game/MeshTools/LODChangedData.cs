/*
 * Payload for a LOD change: the previous and next LOD index and the visibility flag.
 */
namespace Game.MeshTools
{
    public struct LODChangedData
    {
        public int  lodPrev;
        public int  lodNext;
        public bool visible;
    }
}
