// Stand-in for the Unity engine's built-in components and services (UnityEngine): transforms,
// colliders, rigidbody, animator, canvas group, input, application, audio listener, PlayerPrefs
// and the inspector attributes. Plain state, with the few rules the scripts rest on.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {
	public class Transform : Component {
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform> ();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent { get { return parentTransform; } set { SetParent (value); } }
		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild (int index) { return children [index]; }
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		/// <summary>Keeps the world position and rotation, as the engine does by default.</summary>
		public void SetParent (Transform p) {
			Vector3 pos = position;
			Quaternion rot = rotation;
			if (parentTransform != null) parentTransform.children.Remove (this);
			parentTransform = p;
			if (p != null) p.children.Add (this);
			position = pos;
			rotation = rot;
		}

		public Vector3 position {
			// World position here ignores scale, which these transforms lack; Unity's also applies
			// each parent's scale.
			get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
			set { localPosition = parentTransform == null ? value : Quaternion.Inverse (parentTransform.rotation) * (value - parentTransform.position); }
		}

		public Quaternion rotation {
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse (parentTransform.rotation) * value; }
		}

		public void Rotate (Vector3 eulers) { localRotation = localRotation * Quaternion.Euler (eulers.x, eulers.y, eulers.z); }
	}

	public class RectTransform : Transform {
		public Vector2 anchoredPosition {
			// Simply localPosition's x and y here; in Unity anchoredPosition is measured from the
			// anchors, so the two can differ.
			get { return new Vector2 (localPosition.x, localPosition.y); }
			set { localPosition = new Vector3 (value.x, value.y, localPosition.z); }
		}
	}

	public abstract class Collider : Component {
		public bool enabled = true;
		public bool isTrigger;
		public abstract Bounds bounds { get; }
	}

	/// <summary>Bounds: world position plus center, and size; no scale or rotation.</summary>
	public class BoxCollider : Collider {
		public Vector3 center;
		public Vector3 size = Vector3.one;
		public override Bounds bounds { get { return new Bounds (transform.position + center, size); } }
	}

	public class Rigidbody : Component {
		public bool isKinematic;
	}

	public class Animator : Component {
		public string lastTrigger;
		public void SetTrigger (string name) { lastTrigger = name; }
	}

	public class CanvasGroup : Component {
		public float alpha = 1f;
		public bool interactable = true;
		public bool blocksRaycasts = true;
	}

	public class Sprite : Object {
		public Sprite (string name) { this.name = name; }
	}

	public enum KeyCode { None, Escape }

	public static class Input {
		/// <summary>The host holds a key for a single frame, so it is down on that frame.</summary>
		public static bool GetKeyDown (KeyCode key) { return Engine.heldKeys.Contains (key); }
	}

	public enum RuntimePlatform { Android, IPhonePlayer }

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application {
		/// <summary>
		/// Always Android and never the editor here; Unity reports the platform the player really
		/// runs on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static bool isEditor { get { return false; } }
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
	}

	public static class AudioListener {
		public static bool pause;
	}

	/// <summary>Ints kept in a small text file, one "key=value" a line, written on each set.</summary>
	public static class PlayerPrefs {
		static string filePath = "playerprefs.txt";
		static Dictionary<string, int> values;

		public static string path {
			get { return filePath; }
			set { filePath = value; values = null; }
		}

		static Dictionary<string, int> Values {
			get {
				if (values == null) {
					values = new Dictionary<string, int> ();
					if (File.Exists (filePath))
						foreach (string line in File.ReadAllLines (filePath)) {
							int eq = line.LastIndexOf ('=');
							if (eq > 0) values [line.Substring (0, eq)] = int.Parse (line.Substring (eq + 1));
						}
				}
				return values;
			}
		}

		public static bool HasKey (string key) { return Values.ContainsKey (key); }
		public static int GetInt (string key) { return GetInt (key, 0); }
		public static int GetInt (string key, int defaultValue) { int v; return Values.TryGetValue (key, out v) ? v : defaultValue; }

		/// <summary>
		/// Rewrites the whole file on every set; Unity keeps changes in memory until
		/// PlayerPrefs.Save or a normal quit.
		/// </summary>
		public static void SetInt (string key, int value) {
			Values [key] = value;
			List<string> lines = new List<string> ();
			foreach (KeyValuePair<string, int> pair in values) lines.Add (pair.Key + "=" + pair.Value);
			File.WriteAllLines (filePath, lines);
		}
	}

	[AttributeUsage (AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	[AttributeUsage (AttributeTargets.Field)]
	public class HideInInspector : Attribute { }

	[AttributeUsage (AttributeTargets.Field)]
	public class HeaderAttribute : Attribute { public HeaderAttribute (string header) { } }

	[AttributeUsage (AttributeTargets.Field)]
	public class TooltipAttribute : Attribute { public TooltipAttribute (string tooltip) { } }

	[AttributeUsage (AttributeTargets.Field)]
	public class RangeAttribute : Attribute { public RangeAttribute (float min, float max) { } }
}
