/*
 * On Start, writes inspector-set anchors, anchored position, size delta and pivot onto this
 * RectTransform, replacing any layout it had before Start.
 */
using UnityEngine;

namespace GameUI
{
    [RequireComponent(typeof(RectTransform))]
    public class RectTransformKeeper : MonoBehaviour
    {
        [SerializeField]
        private Vector2 _anchorMin;
    
        [SerializeField]
        private Vector2 _anchorMax;
    
        [SerializeField]
        private Vector2 _anchoredPosition;
    
        [SerializeField]
        private Vector2 _sizeDelta;
    
        [SerializeField]
        private Vector2 _pivot;

        private void Start()
        {
            // The cast holds because RequireComponent keeps a RectTransform on this object;
            // anchors go first since anchoredPosition and sizeDelta are measured relative to them.
            var transformAsRect = (RectTransform)transform;
            transformAsRect.anchorMin = _anchorMin;
            transformAsRect.anchorMax = _anchorMax;
            transformAsRect.anchoredPosition = _anchoredPosition;
            transformAsRect.sizeDelta = _sizeDelta;
            transformAsRect.pivot = _pivot;
        }
    }
}
