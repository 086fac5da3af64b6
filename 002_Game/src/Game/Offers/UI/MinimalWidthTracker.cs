/*
 * Keeps a linked LayoutElement's minimal width equal to this object's current rect width, updating
 * it on every RectTransform size change. It also runs in edit mode, so the layout reacts in the
 * editor too.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Game.Offers.UI
{
    [ExecuteInEditMode]
    [RequireComponent(typeof(RectTransform))]
    public class MinimalWidthTracker : UIBehaviour
    {
        [SerializeField] private LayoutElement _layoutElement;

        protected override void OnRectTransformDimensionsChange()
        {
            base.OnRectTransformDimensionsChange();
            UpdateMinimalWidth();
        }

        private void UpdateMinimalWidth()
        {
            // With no element assigned, size changes are ignored.
            if (_layoutElement != null)
            {
                _layoutElement.minWidth = GetComponent<RectTransform>().rect.width;
            }
        }
    }
}
