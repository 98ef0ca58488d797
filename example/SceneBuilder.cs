// Helpers that the scene builders use to lay out objects in code, as the scene files hold them.
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static class SceneBuilder
{
	public static GameObject Obj (string name, GameObject parent = null, bool active = true, string tag = null)
	{
		GameObject g = new GameObject (name);
		if (parent != null)
			g.transform.SetParent (parent.transform);
		if (tag != null)
			g.tag = tag;
		g.SetActive (active);
		return g;
	}

	public static T Add<T> (GameObject g, Action<T> setup = null) where T : Component
	{
		T c = g.AddComponent<T> ();
		if (setup != null)
			setup (c);
		return c;
	}

	public static Text Label (string name, GameObject parent, string text = "", bool active = true)
	{
		return Add<Text> (Obj (name, parent, active), t => t.text = text);
	}

	public static Button Btn (string name, GameObject parent, UnityAction onClick, bool active = true, string tag = null)
	{
		Button b = Add<Button> (Obj (name, parent, active, tag));
		b.onClick.AddListener (onClick);
		return b;
	}

	/// <summary>A blank placeholder for a sound or an image.</summary>
	public static T Blank<T> (string name) where T : UnityEngine.Object, new()
	{
		return new T { name = name };
	}
}
