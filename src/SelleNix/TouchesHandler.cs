/*
 * Relays the EventSystem's begin-drag and drag callbacks through static events, so listeners hear
 * drags from every instance without a reference to one.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace SelleNix
{
    // Receives drag-events and forwards them to subscribers        
    public class TouchesHandler : MonoBehaviour, IDragHandler, IBeginDragHandler
    {
        public delegate void TouchDelegate(PointerEventData data);
        public static event TouchDelegate THonDrag;
        public static event TouchDelegate THonDragBegin;

        public void OnDrag(PointerEventData data)
        {
            // With no subscribers the event is null, so the check skips the call.
            if (null != THonDrag)
                THonDrag(data);
        }

        public void OnBeginDrag(PointerEventData data)
        {
            if (null != THonDragBegin)
                THonDragBegin(data);
        }
    }

}
