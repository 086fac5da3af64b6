/*
 * Supplies a UI Graphic that always clears its mesh, so it draws nothing.
 */
using UnityEngine.UI;

namespace Game.UI
{
    public class EmptyGraphic : Graphic
    {
        protected override void OnPopulateMesh(VertexHelper vh)
        {
            vh.Clear();
        }
    }
}
