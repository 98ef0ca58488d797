// Stand-in for the engine's object model: objects, components, hierarchy, messages and coroutines.
// The engine's loop that drives them is in Host.cs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Object
	{
		internal bool destroyed;
		string objectName = "";
		public virtual string name { get { return objectName; } set { objectName = value; } }

		internal virtual bool IsDead { get { return destroyed; } }

		public static bool operator == (Object a, Object b)
		{
			bool aNull = ReferenceEquals (a, null) || a.IsDead, bNull = ReferenceEquals (b, null) || b.IsDead;
			return aNull || bNull ? aNull && bNull : ReferenceEquals (a, b);
		}
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public static implicit operator bool (Object o) { return o != null; }
		public override string ToString () { return name + " (" + GetType ().Name + ")"; }

		public static void Destroy (Object obj, float t = 0) { Host.Destroy (obj, t); }
		public static void DontDestroyOnLoad (Object obj) { Host.Keep (obj); }
		public static T Instantiate<T> (T original) where T : Object { return (T)Instantiate ((Object)original); }
		public static Object Instantiate (Object original)
		{
			// Anything that is neither a GameObject nor a Component throws InvalidCastException
			// here, unlike Unity, which also clones other objects such as materials.
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			GameObject copy = Host.Copy (source);
			return original is GameObject ? copy : (Object)copy.GetComponent (original.GetType ());
		}

		internal Object CloneFields () { return (Object)MemberwiseClone (); }
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component> ();
		internal bool active = true;
		public string tag = "Untagged";
		public Transform transform { get; internal set; }
		public GameObject gameObject { get { return this; } }

		internal GameObject (bool bare) { }
		public GameObject () : this ("New Game Object") { }
		public GameObject (string name)
		{
			this.name = name;
			transform = Host.Attach (this, new Transform ());
			Host.AddRoot (this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive (bool value)
		{
			if (active == value)
				return;
			bool was = activeInHierarchy;
			active = value;
			Host.ActiveChanged (this, was);
		}

		public T AddComponent<T> () where T : Component { return (T)AddComponent (typeof(T)); }
		public Component AddComponent (Type t)
		{
			Component c = (Component)Activator.CreateInstance (t);
			if (c is Transform) {
				Transform old = transform;
				transform = Host.Attach<Transform> (this, (Transform)c);
				((Transform)c).TakePlaceOf (old);
				components.Remove (old);
				return c;
			}
			Host.Attach (this, c);
			if (c is Behaviour && activeInHierarchy)
				Host.Wake ((Behaviour)c);
			return c;
		}

		public T GetComponent<T> () { return components.OfType<T> ().FirstOrDefault (c => !((Object)(object)c).IsDead); }
		public Component GetComponent (Type t) { return components.FirstOrDefault (c => t.IsInstanceOfType (c) && !c.IsDead); }

		public bool CompareTag (string t) { return tag == t; }

		/// <summary>Calls the method on every script of this object, private ones too; not sent to an inactive object.</summary>
		public void SendMessage (string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			if (!activeInHierarchy)
				return;
			bool received = false;
			foreach (Behaviour b in components.OfType<Behaviour> ().ToList ())
				received |= Host.Call (b, methodName, value, true);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Host.Error ("SendMessage " + methodName + " has no receiver on " + name);
		}
		public void SendMessage (string methodName, SendMessageOptions options) { SendMessage (methodName, null, options); }
		public void SendMessageUpwards (string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			// The options argument is ignored and each level is sent DontRequireReceiver, so no
			// error follows when nothing receives, unlike Unity with RequireReceiver.
			for (Transform t = transform; t != null; t = t.parent)
				t.gameObject.SendMessage (methodName, value, SendMessageOptions.DontRequireReceiver);
		}

		public static GameObject FindGameObjectWithTag (string tag)
		{
			// An unknown tag gives null here, unlike Unity, which throws for a tag that is not
			// defined in the project.
			return Host.AllObjects ().FirstOrDefault (g => g.activeInHierarchy && g.tag == tag);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		internal override bool IsDead { get { return destroyed || gameObject == null || gameObject.destroyed; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public T GetComponent<T> () { return gameObject.GetComponent<T> (); }
		public Component GetComponent (Type t) { return gameObject.GetComponent (t); }
		public bool CompareTag (string t) { return gameObject.CompareTag (t); }
		public void SendMessage (string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { gameObject.SendMessage (methodName, value, options); }
		public void SendMessageUpwards (string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) { gameObject.SendMessageUpwards (methodName, value, options); }
	}

	public class Behaviour : Component
	{
		internal bool awoken, started, live, isEnabled = true;
		public bool enabled {
			get { return isEnabled; }
			set {
				if (isEnabled == value)
					return;
				isEnabled = value;
				if (awoken && gameObject.activeInHierarchy)
					Host.Notify (this, value);
			}
		}
		public bool isActiveAndEnabled { get { return isEnabled && !IsDead && gameObject.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine (IEnumerator routine) { return Host.StartCoroutine (this, routine, null); }
		public Coroutine StartCoroutine (string methodName, object value = null)
		{
			MethodInfo m = Host.FindMethod (GetType (), methodName, value);
			return Host.StartCoroutine (this, (IEnumerator)m.Invoke (this, m.GetParameters ().Length == 0 ? null : new[] { value }), methodName);
		}
		public void StopCoroutine (string methodName) { Host.StopCoroutines (this, c => c.name == methodName); }
		public void InvokeRepeating (string methodName, float time, float repeatRate) { Host.Invoke (this, methodName, time, repeatRate); }
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform parentTransform;
		internal List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		/// <summary>Positions add up along the parents; rotation and scale are each object's own.</summary>
		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}
		public Quaternion rotation { get { return localRotation; } set { localRotation = value; } }
		public Vector3 lossyScale { get { return localScale; } }
		/// <summary>
		/// Always (0, 0, 1) whatever the rotation, unlike Unity, which turns the forward axis by
		/// the transform's rotation.
		/// </summary>
		public Vector3 forward { get { return Vector3.forward; } }
		public Matrix4x4 localToWorldMatrix { get { return Matrix4x4.TRS (position, rotation, lossyScale); } }

		public Transform parent { get { return parentTransform; } set { SetParent (value); } }
		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild (int index) { return children [index]; }
		public int GetSiblingIndex () { return parentTransform == null ? Host.RootsOf (gameObject).IndexOf (gameObject) : parentTransform.children.IndexOf (this); }
		/// <summary>
		/// Only direct children are matched by exact name, so a path such as "a/b" gives null,
		/// unlike Unity, which follows such paths.
		/// </summary>
		public Transform Find (string n) { return children.FirstOrDefault (c => c.name == n); }
		public IEnumerator GetEnumerator () { return children.ToList ().GetEnumerator (); }

		public void SetParent (Transform p, bool worldPositionStays = true)
		{
			Vector3 world = position;
			bool was = gameObject.activeInHierarchy;
			if (parentTransform != null)
				parentTransform.children.Remove (this);
			else
				Host.RootsOf (gameObject).Remove (gameObject);
			parentTransform = p;
			if (p != null)
				p.children.Add (this);
			else
				Host.AddRoot (gameObject);
			if (worldPositionStays)
				position = world;
			Host.ActiveChanged (gameObject, was);
		}

		internal void TakePlaceOf (Transform old)
		{
			parentTransform = old.parentTransform;
			children = old.children;
			localPosition = old.localPosition;
			if (parentTransform != null)
				parentTransform.children [parentTransform.children.IndexOf (old)] = this;
			foreach (Transform c in children)
				c.parentTransform = this;
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta;
		/// <summary>
		/// Here it is just the local position, unlike Unity, where it is measured from the anchors'
		/// reference point.
		/// </summary>
		public Vector2 anchoredPosition { get { return localPosition; } set { localPosition = value; } }
	}

	[AttributeUsage (AttributeTargets.Field)] public class HideInInspector : Attribute { }
	[AttributeUsage (AttributeTargets.Field)] public class TooltipAttribute : Attribute { public TooltipAttribute (string tooltip) { } }
	/// <summary>
	/// The type is dropped, so adding the script adds nothing more, unlike Unity, which also adds
	/// the required component.
	/// </summary>
	[AttributeUsage (AttributeTargets.Class, AllowMultiple = true)] public class RequireComponent : Attribute { public RequireComponent (Type t) { } }
	[AttributeUsage (AttributeTargets.Class)] public class AddComponentMenu : Attribute { public AddComponentMenu (string menuName) { } }
}
