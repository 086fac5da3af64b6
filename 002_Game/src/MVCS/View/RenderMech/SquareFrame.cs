using UnityEngine;
using UnityEngine.UI;

namespace MVCS.View.RenderMech
{
    /// <summary>
    /// Keeps the frame square, sized to the screen height
    /// </summary>
    public class SquareFrame : MonoBehaviour
    {
        private void Awake()
        {
            // The size is set only once, in Awake. A later change to screen height will not resize
            // the frame.
            RectTransform rtm = GetComponent<RectTransform>();
            rtm.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, Screen.height);
            rtm.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, Screen.height);
        }
    }
}
