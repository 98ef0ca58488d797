/*
 * Forwards drag start, each drag update and drag end on this UI object to static subscribers as
 * screen positions. The handler lists are static, so all instances feed the same subscribers.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class GSFPSTouchesHandler : EventTrigger {
	public delegate void TouchDelegate(Vector2 touch);

	/// <summary>
	/// The events below add to and remove from these shared fields.
	/// </summary>
	static TouchDelegate touchBeginHandlers;
	static TouchDelegate touchMoveHandlers;
	static TouchDelegate touchEndHandlers;

	int fingerID = 0;

	public static event TouchDelegate onTouchBeginEvent {
		add {
			touchBeginHandlers += value;
		}
		remove {
			touchBeginHandlers -= value;
		}
	}

	public static event TouchDelegate onTouchMovEvent {
		add {
			touchMoveHandlers += value;
		}
		remove {
			touchMoveHandlers -= value;
		}
	}

	public static event TouchDelegate onTouchEndEvent {
		add {
			touchEndHandlers += value;
		}
		remove {
			touchEndHandlers -= value;
		}
	}

	public override void OnBeginDrag(PointerEventData data) {
		// Skipped when nothing is subscribed, since invoking a null delegate throws.
		if(touchBeginHandlers != null)
			touchBeginHandlers(data.position);
	}

	public override void OnDrag(PointerEventData data) {
		if(touchMoveHandlers != null)
			touchMoveHandlers(data.position);
	}

	public override void OnEndDrag(PointerEventData data) {
		if(touchEndHandlers != null)
			touchEndHandlers(data.position);
	}
}
