// Stand-in for the Unity engine, which can't be had here: only the members that src/ and the start call, doing
// plain work. A scene's objects all exist before any Awake; frames run Start, Update, coroutines and nav agents
// with a fixed deltaTime; the nav mesh is the ground plane y = 0.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace GoogleMobileAds.Api { }
namespace UnityEngine.Advertisements { }

namespace UnityEngine {
	public class Object {
		public string name;
		internal virtual bool dead { get { return false; } }
		static bool Gone (Object o) { return ReferenceEquals (o, null) || o.dead; }
		public static bool operator == (Object a, Object b) { return Gone (a) == Gone (b) && (Gone (a) || ReferenceEquals (a, b)); }
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public static implicit operator bool (Object o) { return !Gone (o); }
		public override bool Equals (object o) { return base.Equals (o); }
		public override int GetHashCode () { return base.GetHashCode (); }

		public static T FindObjectOfType<T> () where T : Object {
			return Engine.objects.Where (g => g.activeInHierarchy).SelectMany (g => g.components).OfType<T> ().FirstOrDefault ();
		}
		public static GameObject Instantiate (GameObject original) { return Engine.Instantiate (original); }
		public static void Destroy (GameObject g) { Engine.Destroy (g); }
		public static void DontDestroyOnLoad (GameObject g) { g.kept = true; }
	}

	public class GameObject : Object {
		internal readonly List<Component> components = new List<Component> ();
		public readonly Transform transform = new Transform ();
		/// <summary>
		/// Any string may be assigned as a tag here, unlike Unity, which throws for a tag not
		/// defined in the project.
		/// </summary>
		public string tag = "Untagged";
		public bool activeSelf { get; internal set; }
		internal bool destroyed, kept;
		internal override bool dead { get { return destroyed; } }
		public GameObject gameObject { get { return this; } }
		public bool activeInHierarchy { get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public GameObject (string name) {
			this.name = name;
			activeSelf = true;
			transform.gameObject = this;
			components.Add (transform);
			Engine.objects.Add (this);
		}
		public void SetActive (bool value) {
			bool was = activeInHierarchy;
			activeSelf = value;
			if (was && !value) Engine.Sleep (this); else Engine.Wake (this);
		}
		public T AddComponent<T> () where T : Component, new () {
			T c = new T ();
			c.gameObject = this;
			components.Add (c);
			Engine.Wake (this);
			return c;
		}
		public T GetComponent<T> () { return components.OfType<T> ().FirstOrDefault (); }
		public T[] GetComponents<T> () { return components.OfType<T> ().ToArray (); }
		/// <summary>
		/// Matches the whole name only, unlike Unity, which also accepts a path such as
		/// "Parent/Child".
		/// </summary>
		public static GameObject Find (string name) { return Engine.objects.FirstOrDefault (g => g.name == name && g.activeInHierarchy); }
		public static GameObject FindWithTag (string tag) { return Engine.objects.FirstOrDefault (g => g.tag == tag && g.activeInHierarchy); }
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		internal override bool dead { get { return gameObject.destroyed; } }
		internal Component Copy () { return (Component)MemberwiseClone (); }
		public T GetComponent<T> () { return gameObject.GetComponent<T> (); }
		public T GetComponentInChildren<T> () {
			T found = GetComponent<T> ();
			foreach (Transform child in transform) if (found == null) found = child.GetComponentInChildren<T> ();
			return found;
		}
	}

	public class MonoBehaviour : Component {
		internal bool awoken, enabled, started;
		public void StartCoroutine (IEnumerator routine) { Engine.StartCoroutine (this, routine); }
		/// <summary>
		/// Writes to standard error, unlike Unity, where print goes to the Debug log.
		/// </summary>
		public static void print (object message) { Console.Error.WriteLine (message); }
	}

	public class Transform : Component, IEnumerable {
		/// <summary>
		/// Position is a stored value that a parent does not affect, unlike Unity, where moving a
		/// parent moves its children. SetParent ignores worldPositionStays.
		/// </summary>
		public Vector3 position, localEulerAngles;
		public Transform parent { get; private set; }
		readonly List<Transform> children = new List<Transform> ();
		public IEnumerator GetEnumerator () { return children.ToList ().GetEnumerator (); }
		public void SetParent (Transform p, bool worldPositionStays = true) {
			if (parent != null) parent.children.Remove (this);
			parent = p;
			if (p != null) p.children.Add (this);
			Engine.Wake (gameObject);
		}
	}

	/// <summary>The stand-in's own world: the scene's objects, frames and coroutines.</summary>
	public static class Engine {
		public static readonly List<GameObject> objects = new List<GameObject> ();
		static readonly List<Routine> routines = new List<Routine> ();
		internal static bool loading;

		class Routine {
			public MonoBehaviour owner;
			public Stack<IEnumerator> stack = new Stack<IEnumerator> ();
			public float wait;
		}

		static void Call (MonoBehaviour b, string method) {
			MethodInfo m = b.GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null) m.Invoke (b, BindingFlags.DoNotWrapExceptions, null, null, null);
		}

		internal static void Wake (GameObject g) {
			if (loading || !g.activeInHierarchy) return;
			foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour> ().ToList ()) {
				if (b.enabled) continue;
				if (!b.awoken) { b.awoken = true; Call (b, "Awake"); }
				if (g.destroyed) return;
				b.enabled = true;
				Call (b, "OnEnable");
			}
			foreach (Transform child in g.transform) Wake (child.gameObject);
		}

		internal static void Sleep (GameObject g) {
			foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour> ()) {
				if (b.enabled) { b.enabled = false; Call (b, "OnDisable"); }
			}
			foreach (Transform child in g.transform) Sleep (child.gameObject);
		}

		internal static void Destroy (GameObject g) {
			if (g.destroyed) return;
			if (g.activeInHierarchy) Sleep (g);
			foreach (Transform child in g.transform) Destroy (child.gameObject);
			g.destroyed = true;
			g.transform.SetParent (null);
			objects.Remove (g);
		}

		internal static void LoadLevel (Action build) {
			foreach (GameObject g in objects.ToList ()) if (g.transform.parent == null && !g.kept) Destroy (g);
			loading = true;
			if (build != null) build ();
			loading = false;
			foreach (GameObject g in objects.ToList ()) if (g.transform.parent == null) Wake (g);
		}

		/// <summary>Clones g with its children and components; fields that point inside it point at the copies.</summary>
		internal static GameObject Instantiate (GameObject original) {
			Dictionary<Object, Object> copies = new Dictionary<Object, Object> ();
			bool wasLoading = loading;
			loading = true;
			GameObject clone = Clone (original, copies);
			loading = wasLoading;
			foreach (Component c in copies.Values.OfType<Component> ()) {
				for (Type t = c.GetType (); t != typeof (Component); t = t.BaseType) {
					foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						object value = f.GetValue (c);
						if (value is Object o && copies.ContainsKey (o)) f.SetValue (c, copies [o]);
						if (value is Object[] list) {
							Array copy = (Array)list.Clone ();
							for (int i = 0; i < list.Length; i++) if (list [i] is Object e && copies.ContainsKey (e)) copy.SetValue (copies [e], i);
							f.SetValue (c, copy);
						}
					}
				}
			}
			Wake (clone);
			return clone;
		}

		static GameObject Clone (GameObject original, Dictionary<Object, Object> copies) {
			// The clone keeps the original name, unlike Unity, which appends "(Clone)".
			GameObject g = new GameObject (original.name) { tag = original.tag, activeSelf = original.activeSelf };
			g.transform.position = original.transform.position;
			g.transform.localEulerAngles = original.transform.localEulerAngles;
			copies [original] = g;
			copies [original.transform] = g.transform;
			foreach (Component c in original.components.Where (c => !(c is Transform))) {
				Component copy = c.Copy ();
				copy.gameObject = g;
				if (copy is MonoBehaviour b) b.awoken = b.enabled = b.started = false;
				g.components.Add (copy);
				copies [c] = copy;
			}
			foreach (Transform child in original.transform) Clone (child.gameObject, copies).transform.SetParent (g.transform);
			return g;
		}

		internal static void StartCoroutine (MonoBehaviour owner, IEnumerator routine) {
			Routine r = new Routine { owner = owner };
			r.stack.Push (routine);
			if (Step (r)) routines.Add (r);
		}

		/// <summary>Runs a coroutine to its next yield; false once it has ended.</summary>
		static bool Step (Routine r) {
			while (r.stack.Count > 0) {
				IEnumerator top = r.stack.Peek ();
				if (!top.MoveNext ()) { r.stack.Pop (); continue; }
				if (top.Current is IEnumerator inner) { r.stack.Push (inner); continue; }
				r.wait = top.Current is WaitForSeconds w ? w.seconds : 0f;
				return true;
			}
			return false;
		}

		/// <summary>Plays one frame: Start where due, Update, coroutines, then nav agents.</summary>
		public static void Frame () {
			List<Component> live = objects.Where (g => g.activeInHierarchy).SelectMany (g => g.components).ToList ();
			foreach (MonoBehaviour b in live.OfType<MonoBehaviour> ()) {
				if (b.enabled && !b.started) { b.started = true; Call (b, "Start"); }
			}
			foreach (MonoBehaviour b in live.OfType<MonoBehaviour> ()) if (b.enabled) Call (b, "Update");
			foreach (Routine r in routines.ToList ()) {
				if (!r.owner.enabled) routines.Remove (r);
				else if ((r.wait -= Time.deltaTime) < 0.001f && !Step (r)) routines.Remove (r);
			}
			foreach (AI.NavMeshAgent agent in live.OfType<AI.NavMeshAgent> ()) agent.Move ();
		}

		public static void Play (float seconds) {
			for (int frames = (int)Math.Round (seconds / Time.deltaTime); frames > 0; frames--) Frame ();
		}
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator * (Vector3 a, float f) { return new Vector3 (a.x * f, a.y * f, a.z * f); }
		public float magnitude { get { return (float)Math.Sqrt (x * x + y * y + z * z); } }
		public static float Distance (Vector3 a, Vector3 b) { return (a - b).magnitude; }
		public override string ToString () { return string.Format ("({0:0.0}, {1:0.0}, {2:0.0})", x, y, z); }
	}

	public struct Color {
		public float r, g, b, a;
		public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public static class Mathf {
		public const float Infinity = float.PositiveInfinity;
		public static float Floor (float f) { return (float)Math.Floor (f); }
		public static int FloorToInt (float f) { return (int)Math.Floor (f); }
		public static float Round (float f) { return (float)Math.Round (f); }
	}

	public static class Random {
		static readonly System.Random random = new System.Random ();
		public static int Range (int min, int max) { return max > min ? random.Next (min, max) : min; }
		public static float Range (float min, float max) { return min + (float)random.NextDouble () * (max - min); }
		public static Vector3 insideUnitSphere {
			get {
				Vector3 v;
				do v = new Vector3 (Range (-1f, 1f), Range (-1f, 1f), Range (-1f, 1f)); while (v.magnitude > 1);
				return v;
			}
		}
	}

	public static class Time {
		/// <summary>
		/// Fixed at 0.1 seconds, unlike Unity, where it is the measured length of the last frame.
		/// </summary>
		public static float deltaTime { get { return 0.1f; } }
	}

	/// <summary>Saved in memory; a missing key reads "", 0 or 0f.</summary>
	public static class PlayerPrefs {
		public static readonly SortedDictionary<string, object> saved = new SortedDictionary<string, object> ();
		static T Get<T> (string key) { return saved.TryGetValue (key, out object v) && v is T t ? t : default (T); }
		public static string GetString (string key) { return Get<string> (key) ?? ""; }
		public static int GetInt (string key) { return Get<int> (key); }
		public static float GetFloat (string key) { return Get<float> (key); }
		public static void SetString (string key, string value) { saved [key] = value; }
		public static void SetInt (string key, int value) { saved [key] = value; }
		public static void SetFloat (string key, float value) { saved [key] = value; }
		public static bool HasKey (string key) { return saved.ContainsKey (key); }
		public static void DeleteAll () { saved.Clear (); }
	}

	public static class Application {
		/// <summary>The builders of the levels, filled by the start; a level with no entry is empty.</summary>
		public static readonly Dictionary<int, Action> levels = new Dictionary<int, Action> ();
		public static string identifier = "com.hunting.game";
		public static string openedURL;
		public static bool quit;
		public static void LoadLevel (int level) { Engine.LoadLevel (levels.GetValueOrDefault (level)); }
		public static void OpenURL (string url) { openedURL = url; }
		public static void Quit () { quit = true; }
	}

	public class WaitForSeconds {
		internal readonly float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public class HeaderAttribute : Attribute { public HeaderAttribute (string header) { } }
	public class HideInInspector : Attribute { }

	public class AudioClip : Object { }
	public class AnimationClip : Object { }
	public class Material : Object { }
	public class Sprite : Object { }

	public class AudioSource : Component {
		public AudioClip clip;
		public bool isPlaying;
		public readonly List<AudioClip> played = new List<AudioClip> ();
		public void Play () { isPlaying = true; }
		public void Stop () { isPlaying = false; }
		public void PlayOneShot (AudioClip shot) { played.Add (shot); }
	}

	public class Animation : Component {
		public AnimationClip clip;
		string playing;
		public bool IsPlaying (string name) { return playing == name; }
		/// <summary>
		/// Any name gives a clip here, unlike Unity, which returns null for a clip the component
		/// lacks.
		/// </summary>
		public AnimationClip GetClip (string name) { return new AnimationClip { name = name }; }
		/// <summary>
		/// The change is instant and the name stays playing until the next CrossFade, unlike Unity,
		/// where a clip fades in and a non-looping one ends.
		/// </summary>
		public void CrossFade (string name) { playing = name; }
	}

	public class SkinnedMeshRenderer : Component {
		public Material[] materials;
	}
}

namespace UnityEngine.UI {
	public class Text : Component { public string text = ""; }
	public class Toggle : Component { public bool isOn; }
	public class Button : Component { public bool interactable = true; }
	public class Image : Component {
		public Sprite sprite;
		public Color color = new Color (1, 1, 1, 1);
		public float fillAmount = 1;
	}
}

namespace UnityEngine.AI {
	public class NavMeshPath { }

	public struct NavMeshHit { public Vector3 position; }

	public static class NavMesh {
		/// <summary>Puts a point within maxDistance onto the ground plane y = 0; else false, at infinity.</summary>
		public static bool SamplePosition (Vector3 point, out NavMeshHit hit, float maxDistance, int areaMask) {
			// areaMask is ignored here.
			bool found = Math.Abs (point.y) <= maxDistance;
			hit.position = found ? new Vector3 (point.x, 0, point.z) : new Vector3 (Mathf.Infinity, Mathf.Infinity, Mathf.Infinity);
			return found;
		}
	}

	public class NavMeshAgent : Component {
		public bool updateRotation;
		public float speed = 3.5f, acceleration = 8;
		public NavMeshPath path = new NavMeshPath ();
		Vector3? destination;
		public float remainingDistance { get { return destination.HasValue ? Vector3.Distance (transform.position, destination.Value) : 0; } }
		/// <summary>
		/// Always accepted, with the agent heading straight to the target, unlike Unity, which
		/// plans a path over the nav mesh.
		/// </summary>
		public bool SetDestination (Vector3 target) { destination = target; return true; }

		/// <summary>One frame's walk toward the destination at speed.</summary>
		internal void Move () {
			float left = remainingDistance, step = speed * Time.deltaTime;
			// Constant speed in a straight line; acceleration and rotation are ignored here.
			if (left > 0) transform.position = step >= left ? destination.Value : transform.position + (destination.Value - transform.position) * (step / left);
		}
	}
}
