// Stand-in for the Unity engine (UnityEngine), plain: the members the scripts call, behaving as the
// scripts expect Unity 4 to. Engine, at the end, is the host's hook: the scene table and the frame
// loop, the only members Unity itself lacks.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		string nm = string.Empty;
		internal bool gone;
		public virtual string name { get { return nm; } set { nm = value; } }

		public static implicit operator bool (Object o) { return !ReferenceEquals (o, null) && !o.gone; }
		public static bool operator == (Object a, Object b) {
			if (!a || !b) return !a && !b;
			return ReferenceEquals (a, b);
		}
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public override bool Equals (object o) { return this == o as Object; }
		public override int GetHashCode () { return base.GetHashCode (); }
		internal Object Copy () { return (Object)MemberwiseClone (); }

		/// <summary>
		/// Only GameObjects can be copied here; Unity's Instantiate accepts any Object.
		/// </summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			GameObject go = Engine.Clone ((GameObject)original, null);
			go.name = original.name + "(Clone)";
			go.transform.position = position;
			go.transform.rotation = rotation;
			foreach (MonoBehaviour b in go.GetComponentsInChildren<MonoBehaviour> ()) Engine.Call (b, "Awake");
			return go;
		}

		/// <summary>
		/// Destruction happens at once here, while Unity defers it until after the current frame's
		/// update.
		/// </summary>
		public static void Destroy (Object obj) {
			GameObject go = obj as GameObject;
			if (go == null) { obj.gone = true; return; }
			foreach (Transform c in go.transform) Destroy (c.gameObject);
			foreach (Component c in go.comps) { if (c is MonoBehaviour) Engine.Call ((MonoBehaviour)c, "OnDestroy"); c.gone = true; }
			go.transform.parent = null;
			go.gone = true;
			Engine.objs.Remove (go);
		}
	}

	public sealed class GameObject : Object {
		internal List<Component> comps = new List<Component> ();
		internal bool prefab;
		public Transform transform { get { return GetComponent<Transform> (); } }
		public Renderer renderer { get { return GetComponent<Renderer> (); } }
		public Collider2D collider2D { get { return GetComponent<Collider2D> (); } }

		public GameObject (string name) : this (name, false) { }
		internal GameObject (string name, bool isPrefab) {
			this.name = name;
			prefab = isPrefab;
			Add (new Transform ());
			if (!prefab) Engine.objs.Add (this);
		}

		internal Component Add (Component c) {
			c.go = this;
			comps.Add (c);
			if (c is MonoBehaviour && !prefab) Engine.Call ((MonoBehaviour)c, "Awake");
			return c;
		}
		public T AddComponent<T> () where T : Component, new () { return (T)Add (new T ()); }
		public T GetComponent<T> () where T : class { return comps.OfType<T> ().FirstOrDefault (); }
		internal IEnumerable<T> GetComponentsInChildren<T> () where T : class {
			return comps.OfType<T> ().Concat (transform.kids.SelectMany (k => k.gameObject.GetComponentsInChildren<T> ()));
		}

		/// <summary>
		/// A name without slashes matches only root objects here. Unity finds an active object of
		/// that name anywhere in the hierarchy.
		/// </summary>
		public static GameObject Find (string path) {
			string[] parts = path.Split ('/');
			GameObject cur = Engine.objs.FirstOrDefault (o => o.transform.parent == null && o.name == parts[0]);
			for (int i = 1; i < parts.Length && cur != null; i++) {
				Transform t = cur.transform.kids.FirstOrDefault (k => k.name == parts[i]);
				cur = t == null ? null : t.gameObject;
			}
			return cur;
		}
	}

	public class Component : Object {
		internal GameObject go;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public Renderer renderer { get { return go.renderer; } }
		public Collider2D collider2D { get { return go.collider2D; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public T GetComponent<T> () where T : class { return go.GetComponent<T> (); }
	}

	public class Transform : Component, IEnumerable {
		Transform par;
		internal List<Transform> kids = new List<Transform> ();
		/// <summary>
		/// Stored as given and never moved with the parent. In Unity, position is world space and
		/// follows the parent.
		/// </summary>
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = new Vector3 (1f, 1f, 1f);
		public Transform parent {
			get { return par; }
			set {
				if (par != null) par.kids.Remove (this);
				par = value;
				if (par != null) par.kids.Add (this);
			}
		}
		public Vector3 lossyScale {
			get {
				Vector3 s = localScale;
				for (Transform p = par; p != null; p = p.par) s = new Vector3 (s.x * p.localScale.x, s.y * p.localScale.y, s.z * p.localScale.z);
				return s;
			}
		}
		public int childCount { get { return kids.Count; } }
		public Transform GetChild (int index) { return kids[index]; }
		public IEnumerator GetEnumerator () { return kids.ToArray ().GetEnumerator (); }
	}

	public class Behaviour : Component { public bool enabled = true; }
	public class MonoBehaviour : Behaviour { internal bool started; internal int guiDepth; }
	public class Renderer : Component { public bool enabled = true; }
	public class SpriteRenderer : Renderer { public Sprite sprite; }
	public class Collider2D : Behaviour { }
	public class Camera {
		public static Camera main = new Camera ();
		public float orthographicSize = 5f;
		public Vector3 ScreenToWorldPoint (Vector3 p) {
			float u = orthographicSize / (Screen.height / 2f);
			return new Vector3 ((p.x - Screen.width / 2f) * u, (p.y - Screen.height / 2f) * u, p.z);
		}
	}

	public struct Bounds { public Vector3 size; public Bounds (Vector3 center, Vector3 size) { this.size = size; } }
	public class Sprite : Object { public Bounds bounds; }
	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class AudioClip : Object { }
	public class GUIStyle { public string name = string.Empty; public int fontSize; public FontStyle fontStyle; }
	public class GUISkin : Object { public GUIStyle[] customStyles = new GUIStyle[0]; }
	public enum FontStyle { Normal, Bold }
	public enum ScaleMode { ScaleToFit }
	public enum KeyCode { Escape }
	public enum TouchPhase { Began }
	public struct Touch { public Vector2 position; public TouchPhase phase; }

	public struct Vector2 {
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector3 (Vector2 v) { return new Vector3 (v.x, v.y, 0f); }
	}
	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	}
	public struct Quaternion { public static Quaternion identity { get { return new Quaternion (); } } }
	public struct Rect {
		public float x, y, width, height;
		public Rect (float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public bool Contains (Vector2 p) { return p.x >= x && p.x < x + width && p.y >= y && p.y < y + height; }
	}

	public static class Mathf {
		public static int Abs (int v) { return Math.Abs (v); }
		public static float Floor (float v) { return (float)Math.Floor (v); }
	}
	public static class Random {
		/// <summary>
		/// Seeded with 1, so runs repeat. Unity seeds it differently on each start.
		/// </summary>
		static System.Random rnd = new System.Random (1);
		public static int seed { set { rnd = new System.Random (value); } }
		public static int Range (int min, int max) { return max <= min ? min : rnd.Next (min, max); }
	}
	public static class Time { public static float realtimeSinceStartup { get { return Engine.time; } } }
	public static class Screen {
		/// <summary>
		/// The resolution is fixed at 320x480. Unity reports the device's real screen size.
		/// </summary>
		public static int width { get; private set; } = 320;
		public static int height { get; private set; } = 480;
		public static void SetResolution (int width, int height, bool fullscreen) { Screen.width = width; Screen.height = height; }
	}
	public static class Debug {
		public static void Log (object message) { Engine.Print (message == null ? "Null" : message.ToString ()); }
		public static void LogError (object message) { Engine.Print ("ERROR: " + message); }
	}
	public static class PlayerPrefs {
		/// <summary>
		/// Kept only in memory and only as ints, so nothing outlives the process. Unity saves prefs
		/// to disk and also stores floats and strings.
		/// </summary>
		static Dictionary<string, int> ints = new Dictionary<string, int> ();
		public static bool HasKey (string key) { return ints.ContainsKey (key); }
		public static int GetInt (string key) { int v; return ints.TryGetValue (key, out v) ? v : 0; }
		public static void SetInt (string key, int value) { ints[key] = value; }
		public static void DeleteAll () { ints.Clear (); }
	}
	public static class Application {
		public static int loadedLevel { get; internal set; }
		public static void LoadLevel (int index) { Engine.pending = index; }
		public static void OpenURL (string url) { Engine.Print ("open URL: " + url); }
		public static void Quit () { Engine.quit = true; Engine.Print ("quit"); }
	}
	public static class AudioListener { public static float volume = 1f; }
	public class AudioSource : Behaviour {
		public static void PlayClipAtPoint (AudioClip clip, Vector3 position) { Engine.Print ("sound: " + (clip ? clip.name : "none")); }
	}
	public class WWW { public static string EscapeURL (string s) { return System.Net.WebUtility.UrlEncode (s); } }

	public static class Input {
		/// <summary>
		/// There is never a touch here; input comes only as a simulated left mouse click.
		/// </summary>
		public static int touchCount { get { return 0; } }
		public static Touch GetTouch (int index) { throw new ArgumentOutOfRangeException ("index"); }
		public static Vector3 mousePosition { get { return Engine.click == null ? new Vector3 () : new Vector3 (Engine.click.Value.x, Screen.height - Engine.click.Value.y, 0f); } }
		public static bool GetMouseButtonDown (int button) { return button == 0 && Engine.click != null; }
		public static bool GetKey (string name) { return Engine.key == name; }
		public static bool GetKey (KeyCode key) { return Engine.key == key.ToString ().ToLower (); }
	}

	public static class Physics2D {
		/// <summary>
		/// Tests a box the size of the object's lossy scale around its position, not the collider's
		/// shape as Unity does. It returns the first hit in object creation order.
		/// </summary>
		public static Collider2D OverlapPoint (Vector2 point) {
			foreach (GameObject o in Engine.objs.ToArray ()) {
				Collider2D c = o.collider2D;
				if (!c || !c.enabled) continue;
				Vector3 p = o.transform.position, s = o.transform.lossyScale;
				if (Math.Abs (point.x - p.x) <= Math.Abs (s.x) / 2f && Math.Abs (point.y - p.y) <= Math.Abs (s.y) / 2f) return c;
			}
			return null;
		}
	}

	public static class GUI {
		public static int depth;
		static List<Vector2> groups = new List<Vector2> ();
		static Rect At (Rect r) { foreach (Vector2 g in groups) { r.x += g.x; r.y += g.y; } return r; }
		static void Draw (string kind, Rect r, string text, string style) {
			if (Engine.drawing != null) Engine.drawing.Add (new Engine.Drawn { kind = kind, rect = At (r), text = text, style = style });
		}
		public static void Box (Rect r, string text, GUIStyle style) { Draw ("Box", r, text, style.name); }
		public static void Label (Rect r, string text, GUIStyle style) { Draw ("Label", r, text, style.name); }
		/// <summary>
		/// Returns true only in the click pass, for the first button containing the click point.
		/// Unity reports a button press when the mouse is released inside it.
		/// </summary>
		public static bool Button (Rect r, string text, GUIStyle style) {
			Draw ("Button", r, text, style.name);
			if (Engine.drawing != null || Engine.used || Engine.click == null || !At (r).Contains (Engine.click.Value)) return false;
			Engine.used = true;
			return true;
		}
		public static void DrawTexture (Rect r, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect) { Draw ("Texture", r, image ? image.name : string.Empty, string.Empty); }
		public static void BeginGroup (Rect r) { groups.Add (new Vector2 (r.x, r.y)); }
		public static void EndGroup () { groups.RemoveAt (groups.Count - 1); }
		internal static void Reset () { groups.Clear (); }
	}

	/// <summary>The host's hook: the scene table and the frame loop.</summary>
	public static class Engine {
		public class Drawn {
			public string kind, text, style;
			public Rect rect;
			public override string ToString () { return kind + " [" + rect.x.ToString ("0") + "," + rect.y.ToString ("0") + " " + rect.width.ToString ("0") + "x" + rect.height.ToString ("0") + "] " + style + (string.IsNullOrEmpty (text) ? "" : " \"" + text.Replace ("\n", "\\n") + "\""); }
		}

		public static List<Action> scenes = new List<Action> ();
		const float step = 0.05f;
		public static Action<string> output = Console.WriteLine;
		public static bool quit;
		public static List<Drawn> drawn = new List<Drawn> ();
		internal static List<GameObject> objs = new List<GameObject> ();
		internal static List<Drawn> drawing;
		internal static float time;
		internal static int pending = -1;
		internal static Vector2? click;
		internal static bool used;
		internal static string key;
		static List<Action> later = new List<Action> ();
		static Dictionary<string, MethodInfo> msgs = new Dictionary<string, MethodInfo> ();

		public static void Print (string line) { output (line); }

		/// <summary>An object outside the scene, for Instantiate: it takes no part in frames.</summary>
		public static GameObject Prefab (string name) { return new GameObject (name, true); }

		/// <summary>Destroys every scene object and builds the scene with that index.</summary>
		public static void Load (int index) {
			pending = -1;
			foreach (GameObject o in objs.ToArray ()) if (o && o.transform.parent == null) Object.Destroy (o);
			objs.Clear ();
			later.Clear ();
			Application.loadedLevel = index;
			Print ("-- scene " + index);
			scenes[index] ();
		}

		/// <summary>
		/// Advances a fixed 0.05 s, then runs deferred actions, Start for new behaviours and then
		/// Update. OnGUI runs once for a pending click, lowest depth first, and once to record
		/// drawing, highest depth first. Any requested scene load runs last. Unity uses real time
		/// and calls OnGUI per event.
		/// </summary>
		public static void Frame () {
			time += step;
			Action[] due = later.ToArray ();
			later.Clear ();
			foreach (Action a in due) a ();
			List<MonoBehaviour> bs = Behaviours ();
			foreach (MonoBehaviour b in bs) if (b && !b.started) { b.started = true; Call (b, "Start"); }
			foreach (MonoBehaviour b in bs) if (b && b.enabled) Call (b, "Update");
			bs = Behaviours ();
			if (click != null) {
				used = false;
				foreach (MonoBehaviour b in bs.OrderBy (b => b.guiDepth)) Gui (b);
			}
			drawing = new List<Drawn> ();
			foreach (MonoBehaviour b in bs.OrderByDescending (b => b.guiDepth)) Gui (b);
			drawn = drawing;
			drawing = null;
			click = null;
			key = null;
			if (pending >= 0) Load (pending);
		}

		public static void Wait (float seconds) { for (float t = 0f; t < seconds - step / 2f; t += step) Frame (); }
		public static void Click (float x, float y) { click = new Vector2 (x, y); Frame (); }
		public static void Key (string name) { key = name; Frame (); }

		internal static void Later (Action a) { later.Add (a); }

		static void Gui (MonoBehaviour b) {
			if (!b || !b.enabled || !b.started) return;
			GUI.Reset ();
			GUI.depth = b.guiDepth;
			Call (b, "OnGUI");
			b.guiDepth = GUI.depth;
		}

		static List<MonoBehaviour> Behaviours () {
			return objs.ToArray ().Where (o => o).SelectMany (o => o.comps.OfType<MonoBehaviour> ()).ToList ();
		}

		internal static void Call (MonoBehaviour b, string message) {
			string k = b.GetType ().FullName + "." + message;
			MethodInfo m;
			if (!msgs.TryGetValue (k, out m)) msgs[k] = m = b.GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			if (m != null) m.Invoke (b, null);
		}

		internal static GameObject Clone (GameObject src, Transform parent) {
			GameObject go = new GameObject (src.name);
			Transform t = go.transform;
			t.position = src.transform.position;
			t.rotation = src.transform.rotation;
			t.localScale = src.transform.localScale;
			t.parent = parent;
			foreach (Component c in src.comps) {
				if (c is Transform) continue;
				Component n = (Component)c.Copy ();
				if (n is MonoBehaviour) ((MonoBehaviour)n).started = false;
				n.go = go;
				go.comps.Add (n);
			}
			foreach (Transform k in src.transform.kids) Clone (k.gameObject, t);
			return go;
		}
	}
}
