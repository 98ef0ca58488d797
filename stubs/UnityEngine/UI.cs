// Stand-in for the engine's UI, event system, events and scene manager; the Advertisements and
// CrossPlatformInput namespaces exist only so that the scripts' usings compile.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine
{
	public static class RectTransformUtility
	{
		/// <summary>The UI is a screen overlay here: a rectangle's local point is the screen point less its position.</summary>
		public static bool ScreenPointToLocalPointInRectangle (RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
		{
			// The camera is ignored and true is always returned; Unity's version projects through
			// the camera for non-overlay canvases and returns false when the point cannot reach
			// the rectangle's plane.
			localPoint = screenPoint - (Vector2)rect.position;
			return true;
		}
	}
}

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
	}

	public class Text : Graphic
	{
		public string text = "";
	}

	public class Image : Graphic
	{
		float fill = 1;
		public Sprite sprite;
		public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01 (value); } }
	}

	public class Selectable : Behaviour
	{
		public bool interactable = true;
	}

	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent ();
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction ();

	public class UnityEvent
	{
		readonly List<UnityAction> calls = new List<UnityAction> ();
		public void AddListener (UnityAction call) { calls.Add (call); }
		public void RemoveListener (UnityAction call) { calls.Remove (call); }
		public void Invoke ()
		{
			// A listener's exception is printed, as the engine logs it and goes on.
			foreach (UnityAction call in calls.ToArray ())
				try {
					call ();
				} catch (Exception e) {
					Host.Error (e, "event listener");
				}
		}
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem : Behaviour { }

	public class PointerEventData
	{
		public PointerEventData (EventSystem eventSystem) { }
		public Vector2 position, pressPosition, delta;
		public Camera pressEventCamera { get { return null; } }
	}

	public interface IEventSystemHandler { }
	public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag (PointerEventData eventData); }
	public interface IDragHandler : IEventSystemHandler { void OnDrag (PointerEventData eventData); }
	public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag (PointerEventData eventData); }
	public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp (PointerEventData eventData); }

	public class EventTrigger : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
	{
		public virtual void OnBeginDrag (PointerEventData eventData) { }
		public virtual void OnDrag (PointerEventData eventData) { }
		public virtual void OnEndDrag (PointerEventData eventData) { }
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
		public int buildIndex { get; internal set; }
	}

	/// <summary>A load replaces the scene at the end of the frame.</summary>
	public static class SceneManager
	{
		public static void LoadScene (string sceneName) { Host.RequestLoad (sceneName); }
		public static void LoadScene (int sceneBuildIndex) { Host.RequestLoad (Host.SceneName (sceneBuildIndex)); }
		public static AsyncOperation LoadSceneAsync (string sceneName)
		{
			LoadScene (sceneName);
			// The returned operation is not tied to the load, unlike Unity's, whose progress and
			// isDone follow it.
			return new AsyncOperation ();
		}
		public static Scene GetActiveScene () { return new Scene { name = Host.sceneName, buildIndex = Host.sceneIndex }; }
	}
}

namespace UnityEngine.Advertisements
{
	internal static class Advertisement { }
}

namespace UnityStandardAssets.CrossPlatformInput
{
	internal static class CrossPlatformInputManager { }
}
