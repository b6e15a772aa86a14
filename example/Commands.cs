// The host's commands: click, send, drive, key, wait, load, net and show, as README.md lists them.
// An unknown command or name is reported and play goes on.
using System;
using System.Collections;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Commands {
	public static void Say (string line) {
		Debug.Flush ();
		Console.WriteLine (line);
	}

	/// <summary>
	/// Words are split on spaces with empty entries dropped, so a blank line does nothing. A
	/// missing argument throws IndexOutOfRangeException; that and every other failure is reported
	/// by the catch below, and the next line still runs.
	/// </summary>
	public static void Run (string line) {
		string[] words = line.Split (new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return;
		try {
			switch (words [0]) {
			case "click":
				if (!EventSystem.Click (Find (words [1]))) Say (words [1] + " is not an active, interactable button");
				break;
			case "send":
				// All words after the method name, possibly none, become its arguments.
				SendMessage (Find (words [1]), words [2], words [3..]);
				break;
			case "drive":
				Drive (Find (words [1]), Number (words [2]), Number (words [3]), Number (words [4]));
				break;
			case "key":
				// Case is ignored ("space" gives KeyCode.Space). The key is held for one frame,
				// then every held key is released.
				Engine.heldKeys.Add ((KeyCode)Enum.Parse (typeof(KeyCode), words [1], true));
				Engine.Frame ();
				Engine.heldKeys.Clear ();
				break;
			case "wait":
				Engine.Run (Number (words [1]));
				break;
			case "load":
				SceneManager.LoadScene (words [1]);
				Engine.Frame ();
				break;
			case "net":
				// Any word but "on" makes the network unreachable.
				Application.internetReachability = words [1] == "on" ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
				break;
			case "show":
				if (words.Length > 1) ShowObject (Find (words [1])); else ShowScene ();
				break;
			default:
				Say ("unknown command: " + words [0]);
				break;
			}
		} catch (Exception e) {
			Say ("cannot run '" + line + "': " + e.Message);
		}
	}

	/// <summary>The live object of that name, an active one first.</summary>
	public static GameObject Find (string name) {
		GameObject found = null;
		foreach (GameObject g in Engine.objects)
			if (g.name == name && (found == null || g.activeInHierarchy && !found.activeInHierarchy)) found = g;
		if (found == null) throw new ArgumentException ("no object named " + name);
		return found;
	}

	/// <summary>
	/// Invariant culture, so "2.5" is two and a half in any locale.
	/// </summary>
	static float Number (string text) { return float.Parse (text, CultureInfo.InvariantCulture); }

	/// <summary>
	/// Calls a public method or property setter (set_IsWalk) on the object's scripts, or on the
	/// object itself (SetActive), as scene and animation events do.
	/// </summary>
	static void SendMessage (GameObject target, string method, string[] args) {
		// The search takes the first public method with this name that fits the word count, trying
		// scripts before the GameObject. That call ends the search, even if it throws.
		foreach (object receiver in Receivers (target)) {
			foreach (MethodInfo m in receiver.GetType ().GetMethods (BindingFlags.Instance | BindingFlags.Public)) {
				ParameterInfo[] ps = m.GetParameters ();
				// A method fits when no word is left over and the first unfilled parameter is
				// optional. For example, one word fits Foo(int a, bool b = true), and b takes its
				// default.
				if (m.Name != method || args.Length > ps.Length || (args.Length < ps.Length && !ps [args.Length].IsOptional)) continue;
				object[] values = new object[ps.Length];
				for (int i = 0; i < ps.Length; i++)
					values [i] = i < args.Length ? Convert.ChangeType (args [i], ps [i].ParameterType, CultureInfo.InvariantCulture) : ps [i].DefaultValue;
				try {
					object result = m.Invoke (receiver, values);
					// Calling an iterator method runs none of its body, so a returned IEnumerator
					// is started as a coroutine on the script.
					if (result is IEnumerator) ((MonoBehaviour)receiver).StartCoroutine ((IEnumerator)result);
				} catch (TargetInvocationException e) {
					// The error is logged, not rethrown, so Run does not report the command as
					// failed.
					Debug.LogError (e.InnerException.GetType ().Name + ": " + e.InnerException.Message + " (" + m.DeclaringType.Name + "." + method + ")");
				}
				return;
			}
		}
		throw new MissingMemberException (target.name + " has no public " + method + " taking " + args.Length + " arguments");
	}

	static IEnumerable Receivers (GameObject target) {
		foreach (MonoBehaviour b in target.GetComponents<MonoBehaviour> ()) yield return b;
		yield return target;
	}

	/// <summary>
	/// Moves the object to (x, z) over that many seconds, frame by frame; a car moves only while
	/// its controller lets it.
	/// </summary>
	static void Drive (GameObject target, float x, float z, float seconds) {
		RCC_CarControllerV3 car = target.GetComponent<RCC_CarControllerV3> ();
		Vector3 end = new Vector3 (x, target.transform.position.y, z);
		// Frames are seconds divided by the step, rounded, and at least 1. Each frame covers the
		// remaining distance divided by the frames left, so 8 units in 4 frames is 2 per frame and
		// the drive ends on (x, z). Frames in which the controller forbids control still count
		// down, so later frames cover more.
		for (int frames = Math.Max (1, Mathf.RoundToInt (seconds / Engine.step)); frames > 0; frames--) {
			if (car == null || car.canControl) {
				Vector3 p = target.transform.position;
				target.transform.position = Vector3.MoveTowards (p, end, Vector3.Distance (p, end) / frames);
			}
			Engine.Frame ();
		}
	}

	/// <summary>The active scene's active objects, with what they show.</summary>
	static void ShowScene () {
		Say ("scene " + SceneManager.GetActiveScene ().name + ", time " + Time.time.ToString ("0.00", CultureInfo.InvariantCulture) + " s, timeScale " + Time.timeScale);
		foreach (GameObject g in Engine.objects.ToArray ()) {
			if (!g.activeInHierarchy) continue;
			StringBuilder line = new StringBuilder ("  " + g.name);
			if (g.transform.position.magnitude > 0f) line.Append (" at " + g.transform.position);
			Text text = g.GetComponent<Text> ();
			if (text != null) line.Append (" text=\"" + text.text + "\"");
			Image image = g.GetComponent<Image> ();
			// Fill and alpha appear only below 1, and the button only when it is not interactable,
			// so full, opaque, usable UI prints nothing extra. A CanvasGroup always prints, so
			// alpha can appear twice.
			if (image != null && image.fillAmount < 1f) line.Append (" fill=" + image.fillAmount.ToString ("0.00", CultureInfo.InvariantCulture));
			if (image != null && image.sprite != null) line.Append (" sprite=" + image.sprite.name);
			Graphic graphic = g.GetComponent<Graphic> ();
			if (graphic != null && graphic.color.a < 1f) line.Append (" alpha=" + graphic.color.a.ToString ("0.00", CultureInfo.InvariantCulture));
			CanvasGroup group = g.GetComponent<CanvasGroup> ();
			if (group != null) line.Append (" alpha=" + group.alpha + " interactable=" + group.interactable);
			Button button = g.GetComponent<Button> ();
			if (button != null && !button.interactable) line.Append (" interactable=False");
			Say (line.ToString ());
		}
	}

	/// <summary>One object in full: its state and every field of its components.</summary>
	static void ShowObject (GameObject g) {
		Say (g.name + " tag=" + g.tag + " activeSelf=" + g.activeSelf + " activeInHierarchy=" + g.activeInHierarchy
			+ " position=" + g.transform.position + " rotation=" + g.transform.rotation);
		foreach (Component c in g.GetComponents<Component> ()) {
			StringBuilder line = new StringBuilder ("  " + c.GetType ().Name + ":");
			// This walks from the component's own type up its base types, stopping at Component or
			// MonoBehaviour, so engine base fields are left out. DeclaredOnly lists each field
			// once, private ones too, and names containing '<' (auto-property backing fields) are
			// skipped.
			for (Type t = c.GetType (); t != typeof(Component) && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.Name.Contains ("<")) line.Append (" " + f.Name + "=" + Format (f.GetValue (c)));
			// Properties come from the component's own type only: public ones without index
			// parameters.
			foreach (PropertyInfo p in c.GetType ().GetProperties (BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
				if (p.CanRead && p.GetIndexParameters ().Length == 0) line.Append (" " + p.Name + "=" + Format (p.GetValue (c)));
			Say (line.ToString ());
		}
	}

	static string Format (object value) {
		if (value == null) return "null";
		// A destroyed Unity object still has that type but tests false, so it prints "destroyed".
		if (value is UnityEngine.Object) return (UnityEngine.Object)value ? ((UnityEngine.Object)value).name : "destroyed";
		if (value is string) return "\"" + value + "\"";
		// Up to three decimals: 1.5f gives "1.5", 2f gives "2".
		if (value is float) return ((float)value).ToString ("0.###", CultureInfo.InvariantCulture);
		if (value is IList) {
			StringBuilder list = new StringBuilder ("[");
			// Arrays are ILists too and print as [a, b]. The comma is added once the buffer holds
			// more than "[".
			foreach (object item in (IList)value) list.Append ((list.Length > 1 ? ", " : "") + Format (item));
			return list + "]";
		}
		return value.ToString ();
	}
}
