/*
 * A horizontal ScrollRect that snaps to the item nearest the snap point when a drag ends, after a
 * tap, or when a free coast slows down. Positions and animation go through the sibling
 * Frame8DynamicScrollAdapter. Dragging a scrollbar turns the rect off until that drag ends, and
 * then a snap follows. Flags for dragging, snapping and a locked scrollbar decide which entry
 * points may start a snap, and signals report drag starts, scroll events and the index reached.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using strange.extensions.signal.impl;

namespace GameUI
{
    public class SnappedScrollRect : ScrollRect, IPointerClickHandler
    {
        private const float ContainerSnapPoint = 0.5f;
        private const float ItemSnapPoint = 0.5f;

        /// <summary>
        /// Set between OnBeginDrag and OnEndDrag; blocks snapping on scroll while the finger holds
        /// the content.
        /// </summary>
        private bool _isDragging;
        /// <summary>
        /// Set while a snap animation runs; clearing it makes the next progress callback end that
        /// animation.
        /// </summary>
        private bool _isSnapping;
        private bool _lockScrollBar;

        public readonly Signal<int> OnSnapEnd = new Signal<int>();
        public readonly Signal OnDragBegin = new Signal();
        public readonly Signal OnScrollbarDragBegin = new Signal();
        public readonly Signal OnScrollEvent = new Signal();

        WWR.UI.Components.Frame8DynamicScrollAdapter _adapter;
        public EquipmentStripConfig Config { get; set; }
        public int SnappingToIndex { get; set; }
        private float MinVelocity { get { return Config.SnappingMinVelocity; } }
        private float SnappingDuration { get { return Config.SnappingDuration; } }
        private WWR.UI.Components.Frame8DynamicScrollAdapter Adapter
        {
            // Lazily looks up and caches the adapter; Unity's object bool check means a destroyed
            // or missing component is fetched again.
            get { return _adapter ? _adapter : (_adapter = GetComponent<WWR.UI.Components.Frame8DynamicScrollAdapter>()); }
        }

        public override void OnBeginDrag(PointerEventData eventData)
        {
            if (!enabled) return;
            
            base.OnBeginDrag(eventData);
            _isDragging = true;
            OnDragBegin.Dispatch();
        }

        public override void OnEndDrag(PointerEventData eventData)
        {
            if (!enabled) return;
            
            base.OnEndDrag(eventData);
            _isDragging = false;
            _lockScrollBar = false;
            // A snap already under way is not restarted; BlockSnapping lets the owner leave the
            // rect where it stopped.
            if (_isSnapping || BlockSnapping) return;

            ForceSnap();
        }

        public void ResetScroll()
        {
            StopMovement();
            Adapter.CancelAnimationsIfAny();
            // Clearing _isSnapping makes any pending progress callback return false and skip
            // OnSnapEnd.
            _isDragging = _isSnapping = false;
            SnappingToIndex = default (int);
            Adapter.CenterOn(default (int));
        }

        public void StopToNearest()
        {
            StopMovement();
            Adapter.CancelAnimationsIfAny();
            _isDragging = _isSnapping = false;
            // Unlike ResetScroll, this keeps the position and centers on whichever item it
            // currently falls on.
            SnappingToIndex = CalcIndex();
            Adapter.CenterOn(SnappingToIndex);
        }

        public void OnScrollBarDragBegin(BaseEventData eventData)
        {
            if (!enabled || _lockScrollBar) return;
            // Multi-touch is ignored so a second finger does not take over the scrollbar.
            if (Input.touchCount > 1) return;

            OnScrollbarDragBegin.Dispatch();
            enabled = false;
        }

        public void OnScrollBarDragEnd(BaseEventData eventData)
        {
            if (_lockScrollBar) return;
                
            // Re-enabled first because OnEndDrag returns early while the rect is disabled.
            enabled = true;
            OnEndDrag(eventData as PointerEventData);
            ForceSnap();
        }

        public bool LockScrollBar { set { _lockScrollBar = value; } }

        public bool LockScroll
        {
            get { return !enabled; }
            set
            {
                StopMovement();
                enabled = !value;
            }
        }

        /// <summary>
        /// True while held, snapping, or still coasting with non-zero velocity.
        /// </summary>
        public bool Dragging { get { return _isDragging || _isSnapping || velocity.magnitude > Mathf.Epsilon; } }
        public bool BlockSnapping { get; set; }

        public void OnScroll(Vector2 scroll)
        {
            OnScrollEvent.Dispatch();
            if (_isDragging || _isSnapping || BlockSnapping) return;
            if (velocity.magnitude < Mathf.Epsilon) return;
            // Snaps only once inertia has slowed below the configured horizontal speed, so fast
            // flings keep coasting.
            if (Mathf.Abs(velocity.x) >= MinVelocity) return;

            ForceSnap();
        }

        public void OnPointerClick(PointerEventData eventData)
        {
            if (_isSnapping || BlockSnapping) return;

            ForceSnap();
        }

        private void ForceSnap()
        {
            var snapIndex = CalcIndex();

            _isSnapping = true;
            SnappingToIndex = snapIndex;
            Adapter.SmoothScrollTo(SnappingToIndex, SnappingDuration, 0.5f, 0.5f, OnSnapProgress);
        }

        private bool OnSnapProgress(float progress)
        {
            // Returns true to keep animating and false to stop. A snap cancelled by ResetScroll or
            // StopToNearest ends here without OnSnapEnd.
            if (!_isSnapping)
            {
                return false; //Invalid snapping.
            }

            // Snap end is signalled only when progress reaches 1.
            if (1f - progress >= Mathf.Epsilon)
            {
                return true;
            }

            _isSnapping = false;
            OnSnapEnd.Dispatch(SnappingToIndex);

            return false; //Stop animation.
        }

        private int CalcIndex()
        {
            var contentValue = content.sizeDelta.x;

            // NaN or zero content width, or no adapter, falls back to index 0.
            if (float.IsNaN(contentValue)) return 0;
            if (contentValue < Single.Epsilon) return 0;

            if (Adapter == null) return 0;

            var normalized = Adapter.GetNormalizedPosition();
            var point = Mathf.Clamp01(normalized);
            // Content 1000 wide at normalized 0.35 with spacing 10 and item size 90 gives (350 +
            // 10) / 100 = 3.6, floored to index 3.
            var intIndex = Mathf.FloorToInt((point * contentValue + Adapter.Parameters.contentSpacing) / (Adapter.Parameters.DefaultItemSize + Adapter.Parameters.contentSpacing));

            return intIndex;
        }
    }
}
