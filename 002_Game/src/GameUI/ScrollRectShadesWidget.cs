/*
 * Shows or hides top and bottom shade overlays on a vertical ScrollRect from its normalized scroll
 * position. UpdateShades must run after content size changes. It turns scrolling off and hides
 * both shades when the content fits, then resets the view to the top.
 */
using UnityEngine;
using UnityEngine.UI;
using Solvovel.App.Utils.Extensions;

namespace GameUI
{
    [RequireComponent(typeof(ScrollRect))]
    public class ScrollRectShadesWidget : MonoBehaviour
    {
        [SerializeField] private GameObject _upperShade;
        [SerializeField] private GameObject _lowerShade;
        [SerializeField] private ScrollRect _scrollRect;

        public void OnScroll(Vector2 scroll)
        {
            if (!_scrollRect.enabled) return;
            
            // A normalized y of 1 is the top and 0 is the bottom. The lower shade hides only once
            // y reaches about 0, at the bottom.
            _upperShade.TrySetActive(scroll.y < 1f + Mathf.Epsilon);
            _lowerShade.TrySetActive(scroll.y > Mathf.Epsilon);
        }

        public void UpdateShades()
        {
            var host = _scrollRect.GetComponent<RectTransform>();
            var content = _scrollRect.content;

            // Content no taller than its viewport needs no scrolling and no shades.
            if (host.rect.height >= content.rect.height)
            {
                if (_scrollRect.enabled)
                    _scrollRect.enabled = false;
                
                _upperShade.TrySetActive(false);
                _lowerShade.TrySetActive(false);
            }
            else if (!_scrollRect.enabled)
            {
                _scrollRect.enabled = true;
            }
            
            _scrollRect.verticalNormalizedPosition = 1f;
            // When scrolling was just disabled, OnScroll returns at once, so the shades hidden
            // above stay hidden.
            OnScroll(Vector2.one);
        }
    }
}
