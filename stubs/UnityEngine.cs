// Stand-in for the Unity engine: only the members the scripts call, with no physics or rendering.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class GameObject {
		public static List<GameObject> live = new List<GameObject>();
		public string name;
		public string tag;
		public Transform transform;
		List<Component> components = new List<Component>();

		public GameObject (string name, string tag = "Untagged") {
			this.name = name;
			this.tag = tag;
			transform = AddComponent<Transform>();
			live.Add(this);
		}
		public T AddComponent<T> () where T : Component, new() { T c = new T { gameObject = this }; components.Add(c); return c; }
		public T GetComponent<T> () where T : Component { return components.OfType<T>().FirstOrDefault(); }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public static GameObject FindWithTag (string tag) { return live.Find(g => g.tag == tag); }
		public static GameObject FindGameObjectWithTag (string tag) { return FindWithTag(tag); }

		/// <summary>
		/// A method that no script here has is skipped silently, unlike Unity, whose default
		/// options log an error when nothing receives the message.
		/// </summary>
		public void SendMessage (string method, object value = null) {
			foreach (MonoBehaviour script in components.OfType<MonoBehaviour>()) {
				MethodInfo m = script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (m != null)
					m.Invoke(script, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { value }, null);
			}
		}
	}

	public class Component {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public string name { get { return gameObject.name; } }
		public string tag { get { return gameObject.tag; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public T GetComponent<T> () where T : Component { return gameObject.GetComponent<T>(); }
	}

	public class MonoBehaviour : Component {}
	public class Collider2D : Component {}
	public class Collision2D { public Collider2D collider; }
	public class SpriteRenderer : Component { public bool enabled; }
	public class Animator : Component { public float speed = 1; }
	public class GUIText : Component { public string text; public int fontSize; }
	public class AudioSource : Component { public void Play () { Console.WriteLine(name + " sound plays"); } }

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation = Quaternion.Euler(0, 0, 0);
		public Vector3 localScale = new Vector3(1, 1, 1);
	}

	public class Rigidbody2D : Component {
		public float gravityScale = 1;
		public Vector3 force;
		/// <summary>
		/// Only sums into force, which nothing clears or turns into motion, unlike Unity, which
		/// applies forces in its physics step.
		/// </summary>
		public void AddForce (Vector3 f) { force += f; }
	}

	public struct Vector3 {
		public float x, y, z;
		public static Vector3 zero = new Vector3(0, 0, 0), up = new Vector3(0, 1, 0), left = new Vector3(-1, 0, 0);
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator * (Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }
		public static Vector3 operator * (float f, Vector3 a) { return a * f; }
		public static float Magnitude (Vector3 a) { return MathF.Sqrt(a.x * a.x + a.y * a.y + a.z * a.z); }
		public override string ToString () { return $"({x:0.##}, {y:0.##}, {z:0.##})"; }
	}

	public struct Quaternion {
		System.Numerics.Quaternion q;
		public static Quaternion Euler (float x, float y, float z) { float r = MathF.PI / 180; return new Quaternion { q = System.Numerics.Quaternion.CreateFromYawPitchRoll(y * r, x * r, z * r) }; }
		public static Quaternion Lerp (Quaternion a, Quaternion b, float t) { return new Quaternion { q = System.Numerics.Quaternion.Lerp(a.q, b.q, t) }; }
	}

	public static class Mathf {
		public static float Pow (float f, float p) { return MathF.Pow(f, p); }
		public static int RoundToInt (float f) { return (int)MathF.Round(f); }
	}

	public static class Random {
		public static float Range (float min, float max) { return min + (float)System.Random.Shared.NextDouble() * (max - min); }
	}

	public static class Debug {
		public static void Log (object message) { Console.WriteLine(message); }
	}

	public static class Time {
		public static float deltaTime, timeScale = 1, timeSinceLevelLoad;
	}

	public enum KeyCode { Space }
	public enum TouchPhase { Stationary, Ended }
	public struct Touch { public TouchPhase phase; }

	public static class Input {
		public static KeyCode? held, released;
		public static Touch[] touches = new Touch[0];
		public static bool GetKey (KeyCode key) { return held == key; }
		public static bool GetKeyUp (KeyCode key) { return released == key; }
	}

	public static class Application {
		public static int loadedLevel;
		public static int? levelToLoad;
		/// <summary>
		/// Only records the level, and nothing loads until the host acts on it, whereas Unity loads
		/// the scene itself.
		/// </summary>
		public static void LoadLevel (int level) { levelToLoad = level; }
	}

	public class Resolution { public int height = 1080; }
	public static class Screen { public static Resolution currentResolution = new Resolution(); }

	public static class PlayerPrefs {
		/// <summary>
		/// Values are kept in a text file in the working directory rather than in Unity's platform
		/// store, so they carry over between tests and runs.
		/// </summary>
		static string file = "playerprefs.txt";
		static Dictionary<string, int> Read () { return File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>(); }
		public static int GetInt (string key, int value) { int saved; return Read().TryGetValue(key, out saved) ? saved : value; }
		public static void SetInt (string key, int value) { Dictionary<string, int> prefs = Read(); prefs[key] = value; File.WriteAllLines(file, prefs.Select(p => p.Key + "=" + p.Value)); }
	}
}
