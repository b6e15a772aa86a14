// Stand-in for the Unity engine (UnityEngine): objects, components, the script lifecycle, frames,
// invokes, coroutines and trigger messages, run by the host through Engine. No rendering and no
// real physics; written from the scripts' calls, not from the engine's source.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		static int lastId;
		internal readonly int id = ++lastId;
		public string name;
		internal bool destroyed;

		public static implicit operator bool (Object o) { return o != null && !o.destroyed; }

		public static void Destroy (Object o) { if (o) Engine.destroyQueue.Add (o); }

		public static void DontDestroyOnLoad (Object o) {
			// A child here marks its root as kept; Unity accepts only root objects and components
			// on them, and warns for others.
			GameObject g = o as GameObject ?? ((Component)o).gameObject;
			g.transform.root.gameObject.kept = true;
		}

		public static T FindObjectOfType<T> () where T : Object {
			foreach (GameObject g in Engine.objects) {
				T found = g.activeInHierarchy ? g.GetComponent<T> () : null;
				if (found != null) return found;
			}
			return null;
		}
	}

	public sealed class GameObject : Object {
		public string tag = "Untagged";
		public bool activeSelf { get; private set; }
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component> ();
		internal bool kept;

		public GameObject (string name) {
			this.name = name;
			activeSelf = true;
			Engine.objects.Add (this);
			// Every object gets a RectTransform here, where Unity gives a plain Transform to
			// objects made by script.
			transform = AddComponent<RectTransform> ();
		}

		public bool activeInHierarchy {
			get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public T AddComponent<T> () where T : Component {
			T c = Activator.CreateInstance<T> ();
			c.gameObject = this;
			c.name = name;
			components.Add (c);
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null) b.Wake ();
			return c;
		}

		public T GetComponent<T> () {
			foreach (Component c in components)
				if (c is T) return (T)(object)c;
			return default (T);
		}

		public T[] GetComponents<T> () {
			List<T> list = new List<T> ();
			foreach (Component c in components) if (c is T) list.Add ((T)(object)c);
			return list.ToArray ();
		}

		public bool CompareTag (string t) { return tag == t; }

		public void SetActive (bool value) {
			if (activeSelf == value) return;
			bool was = activeInHierarchy;
			activeSelf = value;
			if (was != activeInHierarchy) Activation (this, value);
		}

		static void Activation (GameObject g, bool on) {
			foreach (Component c in g.components.ToArray ()) {
				MonoBehaviour b = c as MonoBehaviour;
				if (b == null) continue;
				if (on) b.Wake (); else b.Sleep ();
			}
			foreach (Transform t in g.transform.children.ToArray ())
				if (t.gameObject.activeSelf) Activation (t.gameObject, on);
		}

		public static GameObject FindGameObjectWithTag (string t) {
			// An undefined tag just gives null here; Unity throws for a tag that is not defined in
			// the tag list.
			foreach (GameObject g in Engine.objects)
				if (g.tag == t && g.activeInHierarchy) return g;
			return null;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T> () { return gameObject.GetComponent<T> (); }
	}

	public class MonoBehaviour : Component {
		internal bool awoken, isOn, started;

		internal void Wake () {
			if (Engine.loading || !gameObject.activeInHierarchy) return;
			if (!awoken) { awoken = true; Engine.Call (this, "Awake"); }
			if (!isOn && gameObject.activeInHierarchy) { isOn = true; Engine.Call (this, "OnEnable"); }
		}

		internal void Sleep () {
			if (!isOn) return;
			isOn = false;
			Engine.Call (this, "OnDisable");
			foreach (Coroutine c in Engine.coroutines) if (c.owner == this) c.done = true;
		}

		public void Invoke (string method, float time) { InvokeRepeating (method, time, -1f); }

		public void InvokeRepeating (string method, float time, float repeatRate) {
			Engine.invokes.Add (new Engine.Invocation { target = this, method = method, due = Time.time + time, repeat = repeatRate });
		}

		public void CancelInvoke () { CancelInvoke (null); }

		public void CancelInvoke (string method) {
			foreach (Engine.Invocation i in Engine.invokes)
				if (i.target == this && (method == null || i.method == method)) i.cancelled = true;
		}

		public Coroutine StartCoroutine (IEnumerator routine) {
			if (!gameObject.activeInHierarchy) {
				Debug.LogError ("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { owner = this, routine = routine };
			Engine.coroutines.Add (c);
			c.Step ();
			return c;
		}

		public void StopCoroutine (IEnumerator routine) {
			foreach (Coroutine c in Engine.coroutines) if (c.routine == routine) c.done = true;
		}

		public static void print (object message) { Debug.Log (message); }
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction {
		internal readonly float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public class AsyncOperation : YieldInstruction {
		public float progress;
		public bool isDone;
	}

	public sealed class Coroutine : YieldInstruction {
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal bool done;
		float waitUntil;
		object waitFor;
		int frame;

		internal bool Ready {
			get {
				// Only WaitForSeconds and AsyncOperation hold a routine back here; a yielded
				// Coroutine lets its caller resume the next frame, while Unity waits for the
				// nested routine to finish.
				return !done && frame != Time.frameCount && Time.time >= waitUntil
					&& !(waitFor is AsyncOperation && !((AsyncOperation)waitFor).isDone);
			}
		}

		internal void Step () {
			frame = Time.frameCount;
			try {
				if (!routine.MoveNext ()) { done = true; return; }
			} catch (Exception e) {
				Debug.LogError (e.GetType ().Name + ": " + e.Message + " (" + owner.GetType ().Name + " coroutine)");
				done = true;
				return;
			}
			waitFor = routine.Current;
			if (waitFor is WaitForSeconds) waitUntil = Time.time + ((WaitForSeconds)waitFor).seconds;
		}
	}

	/// <summary>
	/// The host's side of the engine: a fixed step of 0.02 s, run as fast as the machine allows.
	/// </summary>
	public static class Engine {
		public const float step = 0.02f;
		public static readonly List<GameObject> objects = new List<GameObject> ();
		public static readonly HashSet<KeyCode> heldKeys = new HashSet<KeyCode> ();
		internal static readonly List<Object> destroyQueue = new List<Object> ();
		internal static readonly List<Invocation> invokes = new List<Invocation> ();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine> ();
		internal static bool loading;
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)> ();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo> ();

		internal class Invocation {
			public MonoBehaviour target;
			public string method;
			public float due, repeat;
			public bool cancelled;
		}

		/// <summary>Drops every object, kept ones too, and starts the clock again.</summary>
		public static void Reset () {
			foreach (GameObject g in objects.ToArray ()) DestroyNow (g);
			destroyQueue.Clear ();
			invokes.Clear ();
			coroutines.Clear ();
			touching.Clear ();
			heldKeys.Clear ();
			Time.time = 0f;
			Time.timeScale = 1f;
			Time.frameCount = 0;
			AudioListener.pause = false;
			SceneManagement.SceneManager.Reset ();
		}

		public static void Run (float seconds) {
			for (int i = Mathf.RoundToInt (seconds / step); i > 0; i--) Frame ();
		}

		/// <summary>
		/// One frame: Start for new components, trigger messages, Update, due invokes, due
		/// coroutines, then deferred destroys and scene loads.
		/// </summary>
		public static void Frame () {
			Time.frameCount++;
			Time.time += Time.deltaTime;
			foreach (MonoBehaviour b in Behaviours ())
				if (b.isOn && !b.started) { b.started = true; Call (b, "Start"); }
			Triggers ();
			foreach (MonoBehaviour b in Behaviours ())
				if (b.isOn && b.started) Call (b, "Update");
			foreach (Invocation i in invokes.ToArray ()) {
				while (!i.cancelled && i.due <= Time.time) {
					if (!i.target) { i.cancelled = true; break; }
					if (i.repeat < 0f) i.cancelled = true; else i.due += i.repeat;
					Call (i.target, i.method);
				}
			}
			invokes.RemoveAll (i => i.cancelled);
			foreach (Coroutine c in coroutines.ToArray ())
				if (c.Ready && c.owner) c.Step ();
			coroutines.RemoveAll (c => c.done || !c.owner);
			foreach (Object o in destroyQueue.ToArray ()) {
				if (o is GameObject) DestroyNow ((GameObject)o);
				else if (o is Component && o) {
					((Component)o).gameObject.components.Remove ((Component)o);
					o.destroyed = true;
				}
			}
			destroyQueue.Clear ();
			SceneManagement.SceneManager.Tick ();
		}

		static List<MonoBehaviour> Behaviours () {
			List<MonoBehaviour> list = new List<MonoBehaviour> ();
			foreach (GameObject g in objects.ToArray ())
				if (g.activeInHierarchy)
					foreach (Component c in g.components) if (c is MonoBehaviour) list.Add ((MonoBehaviour)c);
			return list;
		}

		internal static void DestroyNow (GameObject g) {
			if (g.destroyed) return;
			foreach (Transform t in g.transform.children.ToArray ()) DestroyNow (t.gameObject);
			foreach (Component c in g.components) {
				if (c is MonoBehaviour) ((MonoBehaviour)c).Sleep ();
				c.destroyed = true;
			}
			g.destroyed = true;
			g.transform.SetParent (null);
			objects.Remove (g);
		}

		/// <summary>Wakes what a scene load created, once all its fields are set.</summary>
		internal static void WakeAll () {
			foreach (GameObject g in objects.ToArray ())
				foreach (Component c in g.components.ToArray ())
					if (c is MonoBehaviour) ((MonoBehaviour)c).Wake ();
		}

		/// <summary>
		/// Pairs of enabled colliders on active objects, one of them a trigger, whose bounds
		/// overlap: OnTriggerEnter once, then OnTriggerStay, and OnTriggerExit when they part.
		/// </summary>
		static void Triggers () {
			List<Collider> cols = new List<Collider> ();
			foreach (GameObject g in objects)
				if (g.activeInHierarchy)
					foreach (Component c in g.components)
						if (c is Collider && ((Collider)c).enabled) cols.Add ((Collider)c);
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)> ();
			for (int i = 0; i < cols.Count; i++) {
				for (int j = i + 1; j < cols.Count; j++) {
					Collider a = cols [i].id < cols [j].id ? cols [i] : cols [j];
					Collider b = a == cols [i] ? cols [j] : cols [i];
					// No Rigidbody is needed here; in Unity a trigger message needs one on at
					// least one of the two objects.
					if ((!a.isTrigger && !b.isTrigger) || a.gameObject == b.gameObject || !a.bounds.Intersects (b.bounds)) continue;
					now.Add ((a, b));
					Message (a, b, touching.Contains ((a, b)) ? "OnTriggerStay" : "OnTriggerEnter");
				}
			}
			foreach ((Collider a, Collider b) in touching)
				if (!now.Contains ((a, b)) && Live (a) && Live (b)) Message (a, b, "OnTriggerExit");
			touching = now;
		}

		static bool Live (Collider c) { return c && c.enabled && c.gameObject.activeInHierarchy; }

		static void Message (Collider a, Collider b, string method) {
			foreach (Component c in a.gameObject.components.ToArray ())
				if (c is MonoBehaviour && ((MonoBehaviour)c).isOn) Call ((MonoBehaviour)c, method, b);
			foreach (Component c in b.gameObject.components.ToArray ())
				if (c is MonoBehaviour && ((MonoBehaviour)c).isOn) Call ((MonoBehaviour)c, method, a);
		}

		/// <summary>
		/// Calls a script method by name, private ones too, as the engine's messages do; an
		/// IEnumerator result runs as a coroutine, and an exception is logged, not thrown.
		/// </summary>
		internal static object Call (MonoBehaviour target, string method, params object[] args) {
			MethodInfo m = Method (target.GetType (), method);
			if (m == null) return null;
			ParameterInfo[] ps = m.GetParameters ();
			object[] values = new object[ps.Length];
			for (int i = 0; i < ps.Length; i++)
				values [i] = args != null && i < args.Length ? args [i] : ps [i].DefaultValue;
			try {
				object result = m.Invoke (target, values);
				if (result is IEnumerator) return target.StartCoroutine ((IEnumerator)result);
				return result;
			} catch (TargetInvocationException e) {
				Debug.LogError (e.InnerException.GetType ().Name + ": " + e.InnerException.Message + " (" + target.GetType ().Name + "." + method + ")");
				return null;
			}
		}

		static MethodInfo Method (Type type, string name) {
			MethodInfo m;
			if (methods.TryGetValue ((type, name), out m)) return m;
			for (Type t = type; t != null && m == null; t = t.BaseType) {
				foreach (MethodInfo candidate in t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (candidate.Name == name) { m = candidate; break; }
			}
			methods [(type, name)] = m;
			return m;
		}
	}

	public static class Time {
		public static float time { get; internal set; }
		public static int frameCount { get; internal set; }
		public static float timeScale = 1f;
		public static float deltaTime { get { return Engine.step * timeScale; } }
	}

	/// <summary>
	/// Writes to the console; identical lines in a row are collapsed into one with a count.
	/// </summary>
	public static class Debug {
		static string last;
		static int repeats;

		public static void Log (object message) { Write (message == null ? "Null" : message.ToString ()); }

		public static void LogError (object message) { Write ("ERROR: " + message); }

		/// <summary>
		/// Draws nothing here; Unity draws the ray in the Scene view.
		/// </summary>
		public static void DrawRay (Vector3 start, Vector3 dir, Color color) { }

		static void Write (string line) {
			if (line == last) { repeats++; return; }
			Flush ();
			Console.WriteLine (line);
			last = line;
		}

		/// <summary>Prints the count of a collapsed line; the host calls it before its own output.</summary>
		public static void Flush () {
			if (repeats > 0) Console.WriteLine ("  (the line above " + repeats + " more times)");
			repeats = 0;
			last = null;
		}
	}
}
