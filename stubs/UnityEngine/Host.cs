// Stand-in for the engine's player loop, scenes and physics contacts, with a small host API for
// example/ and tests/: register and load scenes, run frames, press keys, deliver contacts and drags,
// aim, and find objects by name. Everything the game or a device prints goes through Print.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;

namespace UnityEngine
{
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal string name;
		internal Stack<IEnumerator> stack = new Stack<IEnumerator> ();
		internal object wait;
		internal double resumeAt;
		internal int frame;
		internal bool done;
	}

	public static class Host
	{
		/// <summary>Where printed lines go; every line is also kept in Lines.</summary>
		public static Action<string> Output = Console.WriteLine;
		public static readonly List<string> Lines = new List<string> ();
		public static readonly List<string> Errors = new List<string> ();
		public static int frameCount;
		public static string sceneName = "";
		public static int sceneIndex = -1;
		public static GameObject aimed;
		/// <summary>The proxy the game's web requests go through (set by tests, in-process); null: the http_proxy setting.</summary>
		public static System.Net.IWebProxy proxy;
		/// <summary>Raised once a loaded scene is built and woken.</summary>
		public static event Action<string> SceneLoaded;

		static readonly Dictionary<string, KeyValuePair<int, Action>> scenes = new Dictionary<string, KeyValuePair<int, Action>> ();
		static List<GameObject> roots = new List<GameObject> ();
		static readonly List<GameObject> kept = new List<GameObject> ();
		static readonly List<Coroutine> coroutines = new List<Coroutine> ();
		static readonly List<Invocation> invocations = new List<Invocation> ();
		static readonly List<KeyValuePair<Object, double>> toDestroy = new List<KeyValuePair<Object, double>> ();
		static readonly List<GameObject[]> stays = new List<GameObject[]> ();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo> ();
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode> (), keysUp = new HashSet<KeyCode> ();
		static string pendingScene;
		static bool building;

		class Invocation { public MonoBehaviour owner; public string method; public double next; public float rate; }

		public static void Print (string line)
		{
			Lines.Add (line);
			Output (line);
		}

		internal static void Error (string line)
		{
			Errors.Add (line);
			Print (line);
		}

		/// <summary>An exception is printed with where it was thrown, as the engine logs it and goes on.</summary>
		internal static void Error (Exception e, string where)
		{
			Error ("Exception: " + e.GetType ().Name + ": " + e.Message + " (" + where + ")");
		}

		/// <summary>Clears every object, scene, preference and timer, as a new start of the player.</summary>
		public static void Reset ()
		{
			foreach (GameObject g in roots.Concat (kept).ToList ())
				DestroyNow (g);
			roots.Clear ();
			kept.Clear ();
			scenes.Clear ();
			coroutines.Clear ();
			invocations.Clear ();
			toDestroy.Clear ();
			stays.Clear ();
			keysDown.Clear ();
			keysUp.Clear ();
			Lines.Clear ();
			Errors.Clear ();
			PlayerPrefs.DeleteAll ();
			Time.Reset ();
			frameCount = 0;
			pendingScene = null;
			aimed = null;
			proxy = null;
			sceneName = "";
			sceneIndex = -1;
		}

		// ---- scenes ----

		public static void RegisterScene (string name, int buildIndex, Action build)
		{
			scenes [name] = new KeyValuePair<int, Action> (buildIndex, build);
		}

		internal static string SceneName (int buildIndex)
		{
			return scenes.Where (s => s.Value.Key == buildIndex).Select (s => s.Key).FirstOrDefault () ?? "#" + buildIndex;
		}

		internal static void RequestLoad (string name)
		{
			pendingScene = name;
		}

		/// <summary>Replaces the scene now: the old one's objects are destroyed (kept ones stay), the new one is built and woken.</summary>
		public static void LoadScene (string name)
		{
			Print ("scene loaded: " + name);
			KeyValuePair<int, Action> scene;
			if (!scenes.TryGetValue (name, out scene)) {
				Print ("scene not built: " + name);
				return;
			}
			foreach (GameObject g in roots.ToList ())
				DestroyNow (g);
			roots = new List<GameObject> ();
			sceneName = name;
			sceneIndex = scene.Key;
			building = true;
			try {
				scene.Value ();
			} finally {
				building = false;
			}
			foreach (GameObject g in roots.ToList ())
				if (g.activeSelf)
					ActiveChanged (g, false);
			if (SceneLoaded != null)
				SceneLoaded (name);
		}

		// ---- the loop ----

		public static void Run (float seconds)
		{
			// Runs one frame per fixed step: 2 seconds at a fixedDeltaTime of 0.02 gives 100
			// frames, so Update and the OnTriggerStay pass run at the fixed rate. Unity's frame
			// rate is not tied to the fixed step.
			for (int i = (int)Math.Round (seconds / Time.fixedDeltaTime); i > 0; i--)
				Frame ();
		}

		/// <summary>One frame; input, what a player does in it, comes after Start and before the physics and Update.</summary>
		public static void Frame (Action input = null)
		{
			frameCount++;
			Time.Advance ();
			foreach (Behaviour b in Behaviours ())
				if (b.awoken && !b.started && b.isActiveAndEnabled) {
					b.started = true;
					Call (b, "Start");
				}
			if (input != null)
				try {
					input ();
				} catch (Exception e) {
					Error (e, "input");
				}
			foreach (GameObject[] pair in stays.ToList ())
				Contact (pair [0], pair [1], "OnTriggerStay");
			// This stub never calls FixedUpdate or LateUpdate; Unity calls FixedUpdate at the
			// fixed rate and LateUpdate after every Update.
			foreach (Behaviour b in Behaviours ())
				if (b.started && b.isActiveAndEnabled)
					Call (b, "Update");
			foreach (Coroutine c in coroutines.ToList ())
				if (!c.done && Ready (c))
					Step (c);
			coroutines.RemoveAll (c => c.done);
			foreach (Invocation inv in invocations.ToList ())
				if (Time.timeD >= inv.next - 1e-6 && inv.owner != null && inv.owner.gameObject.activeInHierarchy) {
					inv.next += inv.rate;
					Call (inv.owner, inv.method);
				}
			invocations.RemoveAll (i => i.owner == null);
			foreach (KeyValuePair<Object, double> d in toDestroy.ToList ())
				if (Time.timeD >= d.Value - 1e-6) {
					toDestroy.Remove (d);
					DestroyNow (d.Key);
				}
			if (pendingScene != null) {
				string next = pendingScene;
				pendingScene = null;
				LoadScene (next);
			}
		}

		public static void Press (KeyCode key)
		{
			keysDown.Add (key);
			Frame ();
			keysDown.Clear ();
			keysUp.Add (key);
			Frame ();
			keysUp.Clear ();
		}

		public static void DrawGizmos ()
		{
			foreach (Behaviour b in Behaviours ())
				if (b.isActiveAndEnabled)
					Call (b, "OnDrawGizmos");
		}

		// ---- contacts, drags, aim ----

		public static void TriggerEnter (GameObject a, GameObject b) { Contact (a, b, "OnTriggerEnter"); }
		public static void TriggerExit (GameObject a, GameObject b) { Contact (a, b, "OnTriggerExit"); }
		public static void CollisionEnter (GameObject a, GameObject b) { Contact (a, b, "OnCollisionEnter"); }

		/// <summary>OnTriggerStay between a and b at every fixed step (one a frame) for the given seconds.</summary>
		public static void TriggerStay (GameObject a, GameObject b, float seconds)
		{
			GameObject[] pair = { a, b };
			stays.Add (pair);
			try {
				Run (seconds);
			} finally {
				stays.Remove (pair);
			}
		}

		/// <summary>Each side hears of the other, as physics reports a contact to both.</summary>
		static void Contact (GameObject a, GameObject b, string message)
		{
			foreach (GameObject[] p in new[] { new[] { a, b }, new[] { b, a } }) {
				if (p [0] == null || p [1] == null || !p [0].activeInHierarchy)
					continue;
				// A Collider is added to the other object when it has none; Unity reports contacts
				// only between colliders, and needs a Rigidbody on one side.
				Collider other = ColliderOf (p [1]);
				object arg = message == "OnCollisionEnter" ? (object)new Collision { gameObject = p [1], collider = other } : other;
				// Disabled behaviours get nothing here; Unity also sends trigger and collision
				// messages to disabled MonoBehaviours.
				foreach (Behaviour beh in p [0].components.OfType<Behaviour> ().ToList ())
					if (beh.isActiveAndEnabled)
						Call (beh, message, arg);
			}
		}

		internal static Collider ColliderOf (GameObject g)
		{
			return g.GetComponent<Collider> () ?? g.AddComponent<Collider> ();
		}

		/// <summary>Begin drag at from, one drag to to, end drag, on the object's UI handlers.</summary>
		public static void Drag (GameObject target, Vector2 from, Vector2 to)
		{
			foreach (Component c in target.components.ToList ()) {
				if (c is IBeginDragHandler)
					((IBeginDragHandler)c).OnBeginDrag (new PointerEventData (null) { position = from, pressPosition = from });
				if (c is IDragHandler)
					((IDragHandler)c).OnDrag (new PointerEventData (null) { position = to, pressPosition = from, delta = to - from });
				if (c is IEndDragHandler)
					((IEndDragHandler)c).OnEndDrag (new PointerEventData (null) { position = to, pressPosition = from });
			}
		}

		// ---- finding ----

		public static IEnumerable<GameObject> Roots { get { return roots.Concat (kept); } }

		internal static IEnumerable<GameObject> Tree (GameObject g)
		{
			yield return g;
			foreach (Transform c in g.transform.children.ToList ())
				foreach (GameObject d in Tree (c.gameObject))
					yield return d;
		}

		public static IEnumerable<GameObject> AllObjects ()
		{
			return Roots.ToList ().SelectMany (Tree);
		}

		/// <summary>The first object, active or not, with this name, or at this path of names ("Level3/Door").</summary>
		public static GameObject Find (string path)
		{
			string[] parts = path.Split ('/');
			foreach (GameObject g in AllObjects ().Where (o => o.name == parts [0])) {
				Transform t = g.transform;
				for (int i = 1; i < parts.Length && t != null; i++)
					t = t.Find (parts [i]);
				if (t != null)
					return t.gameObject;
			}
			return null;
		}

		static IEnumerable<Behaviour> Behaviours ()
		{
			return AllObjects ().SelectMany (g => g.components.OfType<Behaviour> ()).ToList ();
		}

		// ---- objects ----

		internal static T Attach<T> (GameObject g, T c) where T : Component
		{
			c.gameObject = g;
			g.components.Add (c);
			return c;
		}

		internal static void AddRoot (GameObject g)
		{
			roots.Add (g);
		}

		internal static List<GameObject> RootsOf (GameObject g)
		{
			return kept.Contains (g) ? kept : roots;
		}

		internal static void Keep (Object obj)
		{
			// The whole root of a child object is kept here; Unity's DontDestroyOnLoad works only
			// on root objects, so a child is destroyed with its scene.
			GameObject g = (obj as GameObject ?? ((Component)obj).gameObject).transform.root.gameObject;
			if (roots.Remove (g))
				kept.Add (g);
		}

		/// <summary>Wakes what became active under g, or puts to sleep what stopped being active.</summary>
		internal static void ActiveChanged (GameObject g, bool wasActive)
		{
			if (building || wasActive == g.activeInHierarchy)
				return;
			if (!wasActive)
				WakeTree (g);
			else
				SleepTree (g);
		}

		static void WakeTree (GameObject g)
		{
			foreach (Behaviour b in g.components.OfType<Behaviour> ().ToList ())
				if (g.activeInHierarchy)
					Wake (b);
			foreach (Transform c in g.transform.children.ToList ())
				if (c.gameObject.activeSelf && g.activeInHierarchy)
					WakeTree (c.gameObject);
		}

		internal static void Wake (Behaviour b)
		{
			if (building)
				return;
			if (!b.awoken) {
				b.awoken = true;
				Call (b, "Awake");
			}
			if (b.isEnabled && b.gameObject.activeInHierarchy)
				Notify (b, true);
		}

		/// <summary>OnEnable or OnDisable, once for each change.</summary>
		internal static void Notify (Behaviour b, bool on)
		{
			if (b.live == on)
				return;
			b.live = on;
			Call (b, on ? "OnEnable" : "OnDisable");
		}

		static void SleepTree (GameObject g)
		{
			foreach (Behaviour b in g.components.OfType<Behaviour> ().ToList ()) {
				Notify (b, false);
				StopCoroutines (b as MonoBehaviour, c => true);
			}
			foreach (Transform c in g.transform.children.ToList ())
				if (c.gameObject.activeSelf)
					SleepTree (c.gameObject);
		}

		internal static void Destroy (Object obj, float t)
		{
			if (!ReferenceEquals (obj, null))
				toDestroy.Add (new KeyValuePair<Object, double> (obj, Time.timeD + t));
		}

		static void DestroyNow (Object obj)
		{
			if (obj.destroyed)
				return;
			GameObject g = obj as GameObject;
			if (g == null) {
				Component c = (Component)obj;
				Behaviour b = c as Behaviour;
				if (b != null && b.awoken) {
					Notify (b, false);
					Call (b, "OnDestroy");
				}
				StopCoroutines (b as MonoBehaviour, x => true);
				c.gameObject.components.Remove (c);
				c.destroyed = true;
				return;
			}
			if (g.activeInHierarchy)
				SleepTree (g);
			foreach (GameObject d in Tree (g).ToList ()) {
				foreach (Behaviour b in d.components.OfType<Behaviour> ())
					if (b.awoken)
						Call (b, "OnDestroy");
				foreach (Component c in d.components)
					c.destroyed = true;
				d.destroyed = true;
			}
			if (g.transform.parent != null)
				g.transform.parent.children.Remove (g.transform);
			roots.Remove (g);
			kept.Remove (g);
		}

		/// <summary>Copies a hierarchy with its components' fields; references into the copied hierarchy point at the copies.</summary>
		internal static GameObject Copy (GameObject source)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object> ();
			GameObject copy = CopyTree (source, null, map);
			copy.name = source.name + "(Clone)";
			foreach (Object o in map.Values.ToList ())
				if (o is Component)
					for (Type t = o.GetType (); t != typeof(Component); t = t.BaseType)
						foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
							if (t != typeof(Behaviour) && t != typeof(Transform))
								f.SetValue (o, Remap (f.GetValue (o), map));
			roots.Add (copy);
			if (copy.activeSelf)
				ActiveChanged (copy, false);
			return copy;
		}

		static GameObject CopyTree (GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject g = new GameObject (true) { name = source.name, tag = source.tag, active = source.active };
			map [source] = g;
			foreach (Component c in source.components) {
				Component copy = (Component)c.CloneFields ();
				Behaviour b = copy as Behaviour;
				if (b != null)
					b.awoken = b.started = b.live = false;
				Attach (g, copy);
				map [c] = copy;
			}
			g.transform = (Transform)map [source.transform];
			g.transform.parentTransform = parent;
			g.transform.children = new List<Transform> ();
			if (parent != null)
				parent.children.Add (g.transform);
			foreach (Transform child in source.transform.children)
				CopyTree (child.gameObject, g.transform, map);
			return g;
		}

		static object Remap (object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			if (!ReferenceEquals (o, null))
				return map.ContainsKey (o) ? map [o] : o;
			IList list = value as IList;
			Type type = list == null ? null : list.GetType ();
			Type element = type == null ? null : type.IsArray ? type.GetElementType () : type.IsGenericType ? type.GetGenericArguments () [0] : null;
			if (element == null || !typeof(Object).IsAssignableFrom (element))
				return value;
			IList copy = type.IsArray ? (IList)Array.CreateInstance (element, list.Count) : (IList)Activator.CreateInstance (type);
			for (int i = 0; i < list.Count; i++) {
				if (copy.IsFixedSize)
					copy [i] = Remap (list [i], map);
				else
					copy.Add (Remap (list [i], map));
			}
			return copy;
		}

		// ---- messages ----

		internal static MethodInfo FindMethod (Type type, string name, object arg)
		{
			string key = type.FullName + "." + name + (arg == null ? "" : "/" + arg.GetType ().Name);
			MethodInfo found;
			if (methods.TryGetValue (key, out found))
				return found;
			for (Type t = type; t != null && found == null; t = t.BaseType)
				found = t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where (m => m.Name == name && m.GetParameters ().Length <= 1)
					.OrderBy (m => arg != null && m.GetParameters ().Length == 1 && m.GetParameters () [0].ParameterType.IsInstanceOfType (arg) ? 0 : 1)
					.FirstOrDefault ();
			return methods [key] = found;
		}

		/// <summary>Calls a message by name, private ones too; an IEnumerator Start runs as a coroutine. Exceptions are printed, as the engine logs them and goes on.</summary>
		internal static bool Call (Behaviour b, string name, object arg = null, bool convert = false)
		{
			MethodInfo m = FindMethod (b.GetType (), name, arg);
			if (m == null)
				return false;
			try {
				ParameterInfo[] ps = m.GetParameters ();
				object[] args = ps.Length == 0 ? null : new[] { Argument (arg, ps [0].ParameterType, convert) };
				object result = m.Invoke (b, args);
				if (result is IEnumerator && b is MonoBehaviour)
					StartCoroutine ((MonoBehaviour)b, (IEnumerator)result, name);
			} catch (TargetInvocationException e) {
				Error (e.InnerException, b.GetType ().Name + "." + name);
			}
			return true;
		}

		static object Argument (object arg, Type type, bool convert)
		{
			if (arg == null || type.IsInstanceOfType (arg) || !convert || !(arg is string))
				return arg == null && type.IsValueType ? Activator.CreateInstance (type) : arg;
			return type.IsEnum ? Enum.Parse (type, (string)arg) : Convert.ChangeType (arg, type, System.Globalization.CultureInfo.InvariantCulture);
		}

		// ---- coroutines and invokes ----

		internal static Coroutine StartCoroutine (MonoBehaviour owner, IEnumerator routine, string name)
		{
			if (!owner.gameObject.activeInHierarchy) {
				Error ("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { owner = owner, name = name };
			c.stack.Push (routine);
			coroutines.Add (c);
			Step (c);
			return c;
		}

		internal static void StopCoroutines (MonoBehaviour owner, Func<Coroutine, bool> which)
		{
			foreach (Coroutine c in coroutines)
				if (c.owner == (object)owner && which (c))
					c.done = true;
		}

		static bool Ready (Coroutine c)
		{
			if (c.owner.IsDead) {
				c.done = true;
				return false;
			}
			object w = c.wait;
			if (w == null)
				return frameCount > c.frame;
			if (w is WaitForSeconds)
				return Time.timeD >= c.resumeAt - 1e-6;
			if (w is WaitUntil)
				return ((WaitUntil)w).predicate ();
			if (w is WWW)
				return ((WWW)w).Finish ();
			if (w is Coroutine)
				return ((Coroutine)w).done;
			// Any other yielded value, such as an int, is ready at the next check, so a coroutine
			// that yields one during Update resumes in that same frame; Unity waits for the next
			// frame.
			return true;
		}

		static void Step (Coroutine c)
		{
			while (!c.done) {
				IEnumerator top = c.stack.Peek ();
				bool more;
				try {
					more = top.MoveNext ();
				} catch (Exception e) {
					Error (e, "coroutine " + c.owner.GetType ().Name);
					c.done = true;
					return;
				}
				if (c.done)
					return;
				if (!more) {
					c.stack.Pop ();
					c.done = c.stack.Count == 0;
					continue;
				}
				if (top.Current is IEnumerator) {
					c.stack.Push ((IEnumerator)top.Current);
					continue;
				}
				c.wait = top.Current;
				c.frame = frameCount;
				if (c.wait is WaitForSeconds)
					c.resumeAt = Time.timeD + ((WaitForSeconds)c.wait).seconds;
				return;
			}
		}

		internal static void Invoke (MonoBehaviour owner, string method, float time, float rate)
		{
			invocations.Add (new Invocation { owner = owner, method = method, next = Time.timeD + time, rate = rate });
		}
	}
}
