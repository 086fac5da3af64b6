/*
 * A Scrollbar that ignores pointer-down and drag input while more than one touch is active. It
 * dispatches OnDragEvent on each accepted drag step before the base scrollbar moves.
 */
using strange.extensions.signal.impl;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class OneTouchScrollbar : Scrollbar
{
    public readonly Signal OnDragEvent = new Signal();

    public override void OnPointerDown(PointerEventData eventData)
    {
        if (Input.touchCount > 1) return;
        
        base.OnPointerDown(eventData);
    }

    public override void OnBeginDrag(PointerEventData eventData)
    {
        if (Input.touchCount > 1) return;
        
        base.OnBeginDrag(eventData);
    }

    public override void OnDrag(PointerEventData eventData)
    {
        if (Input.touchCount > 1) return;
        
        // Dispatched before base.OnDrag, so listeners run before the scrollbar value changes.
        OnDragEvent.Dispatch();
        base.OnDrag(eventData);
    }
}
