// Stand-in for the engine's services: time, input, preferences, logging, devices (which print what
// they would do), physics answers, web requests, textures, sound and animation.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Time
	{
		internal static double timeD;
		public static float timeScale = 1;
		public static float deltaTime { get; private set; }
		public static float fixedDeltaTime { get { return 0.02f; } }
		public static float time { get { return (float)timeD; } }

		internal static void Advance ()
		{
			// Each frame lasts exactly fixedDeltaTime times timeScale, 0.02 s at scale 1, unlike
			// Unity, where deltaTime is the measured frame time.
			deltaTime = fixedDeltaTime * timeScale;
			timeD += deltaTime;
		}

		internal static void Reset ()
		{
			timeD = 0;
			timeScale = 1;
			deltaTime = 0;
		}
	}

	public enum KeyCode { None, Escape, R, Space, Return }

	public static class Input
	{
		public static bool GetKeyDown (KeyCode key) { return Host.keysDown.Contains (key); }
		public static bool GetKeyUp (KeyCode key) { return Host.keysUp.Contains (key); }
	}

	/// <summary>Kept in memory for the run.</summary>
	public static class PlayerPrefs
	{
		internal static readonly SortedDictionary<string, object> values = new SortedDictionary<string, object> ();
		public static int GetInt (string key, int defaultValue = 0) { return values.ContainsKey (key) && values [key] is int ? (int)values [key] : defaultValue; }
		public static void SetInt (string key, int value) { values [key] = value; }
		public static string GetString (string key, string defaultValue = "") { return values.ContainsKey (key) && values [key] is string ? (string)values [key] : defaultValue; }
		public static void SetString (string key, string value) { values [key] = value; }
		public static bool HasKey (string key) { return values.ContainsKey (key); }
		public static void DeleteKey (string key) { values.Remove (key); }
		public static void DeleteAll () { values.Clear (); }
		public static IEnumerable<string> Entries { get { return values.Select (v => v.Key + "=" + v.Value); } }
	}

	public static class Debug
	{
		public static void Log (object message) { Host.Print (message == null ? "Null" : message.ToString ()); }
	}

	public static class Application
	{
		public static void OpenURL (string url) { Host.Print ("url opened: " + url); }
		public static void LoadLevel (string name) { SceneManager.LoadScene (name); }
		public static string loadedLevelName { get { return Host.sceneName; } }
	}

	public static class Handheld
	{
		public static void Vibrate () { Host.Print ("vibration"); }
	}

	public class AndroidJavaClass : IDisposable
	{
		readonly string className;
		public AndroidJavaClass (string className) { this.className = className; }
		public void CallStatic (string methodName, params object[] args)
		{
			Host.Print ("android: " + className + "." + methodName + "(" + string.Join (", ", args.Select (a => a is string ? "\"" + a + "\"" : a)) + ")");
		}
		public void Dispose () { }
	}

	public static class QualitySettings
	{
		static int level;
		public static int vSyncCount, antiAliasing;
		public static void SetQualityLevel (int index, bool applyExpensiveChanges) { level = index; }
		public static int GetQualityLevel () { return level; }
	}

	public class Material : Object { }

	public static class RenderSettings
	{
		public static Material skybox;
		public static Color ambientLight;
	}

	public static class Gizmos
	{
		public static Matrix4x4 matrix;
		public static Color color;
		public static void DrawCube (Vector3 center, Vector3 size)
		{
			// Only the matrix position shifts the centre, and its rotation and scale are ignored,
			// unlike Unity, which applies the whole matrix.
			Host.Print ("gizmo: cube at " + (matrix.position + center) + " size " + size + " " + color);
		}
	}

	public class Animation : Behaviour
	{
		public string playing;
		public bool Play (string clip)
		{
			playing = clip;
			Host.Print ("clip played: " + name + " " + clip);
			// Always true, unlike Unity, which returns false when the clip cannot be played.
			return true;
		}
	}

	public class Animator : Behaviour { }

	public class Camera : Behaviour { }

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public void Play () { Report ("played", clip); }
		public void PlayOneShot (AudioClip oneShot) { Report ("played", oneShot); }
		public void Stop () { Report ("stopped", clip); }
		public void Pause () { Report ("paused", clip); }
		public void UnPause () { Report ("resumed", clip); }
		static void Report (string what, AudioClip sound)
		{
			Host.Print ("sound " + what + ": " + (sound == null ? "none" : sound.name));
		}
	}

	public class Collider : Component
	{
		public bool isTrigger;
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = Vector3.one;
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
	}

	public class Collision
	{
		public GameObject gameObject;
		public Collider collider;
	}

	public struct RaycastHit
	{
		public Collider collider;
	}

	public static class Physics
	{
		/// <summary>Answers the object the host aims at, when it is active.</summary>
		public static bool Raycast (Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
		{
			hitInfo = new RaycastHit ();
			// Origin, direction and maxDistance are ignored, unlike Unity, which casts a real ray.
			if (Host.aimed == null || !Host.aimed.activeInHierarchy)
				return false;
			hitInfo.collider = Host.ColliderOf (Host.aimed);
			return true;
		}
	}

	public class YieldInstruction { }

	public class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitUntil
	{
		internal Func<bool> predicate;
		public WaitUntil (Func<bool> predicate) { this.predicate = predicate; }
	}

	/// <summary>The load is requested at once and done at the end of the frame.</summary>
	public class AsyncOperation : YieldInstruction { }

	/// <summary>A real HTTP GET (HttpClient, so the http_proxy setting applies); a coroutine that yields it waits until it is done.</summary>
	public class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds (20) };
		static HttpClient proxied;
		static System.Net.IWebProxy proxiedBy;
		readonly System.Threading.Tasks.Task<HttpResponseMessage> request;
		byte[] body;
		string failure;
		bool finished;

		public WWW (string url)
		{
			request = Client ().GetAsync (url);
		}

		/// <summary>The default client (http_proxy), or one through Host.proxy while the host sets it.</summary>
		static HttpClient Client ()
		{
			if (Host.proxy == null)
				return client;
			if (proxiedBy != Host.proxy) {
				proxiedBy = Host.proxy;
				proxied = new HttpClient (new HttpClientHandler { Proxy = proxiedBy }) { Timeout = client.Timeout };
			}
			return proxied;
		}

		public string error { get { Finish (); return failure; } }
		public byte[] bytes { get { Finish (); return body ?? new byte[0]; } }
		public string text { get { return System.Text.Encoding.UTF8.GetString (bytes); } }

		internal bool Finish ()
		{
			if (finished)
				return true;
			finished = true;
			try {
				HttpResponseMessage response = request.GetAwaiter ().GetResult ();
				body = response.Content.ReadAsByteArrayAsync ().GetAwaiter ().GetResult ();
				if (!response.IsSuccessStatusCode)
					failure = (int)response.StatusCode + " " + response.ReasonPhrase;
			} catch (Exception e) {
				failure = e.GetBaseException ().Message;
			}
			return true;
		}

		/// <summary>Takes the PNG's width and height from its header.</summary>
		public void LoadImageIntoTexture (Texture2D tex)
		{
			byte[] png = bytes;
			if (png.Length < 24)
				return;
			// Only the size is set and no pixels are decoded, unlike Unity. Bytes 16 to 23 are the
			// big-endian width and height, so 00 00 01 00 gives 256.
			tex.width = png [16] << 24 | png [17] << 16 | png [18] << 8 | png [19];
			tex.height = png [20] << 24 | png [21] << 16 | png [22] << 8 | png [23];
		}

		public void Dispose () { }
	}

	public enum TextureFormat { Alpha8, RGBA32 }

	public class Texture2D : Object
	{
		public int width, height;
		public Texture2D (int width, int height, TextureFormat format = TextureFormat.RGBA32, bool mipChain = true)
		{
			this.width = width;
			this.height = height;
		}
		public Vector2 texelSize { get { return new Vector2 (1f / width, 1f / height); } }
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; private set; }
		public static Sprite Create (Texture2D texture, Rect rect, Vector2 pivot)
		{
			// Rect and pivot are ignored, unlike Unity, which uses them to cut and centre the
			// sprite.
			return new Sprite { texture = texture, name = texture.name };
		}
	}
}
