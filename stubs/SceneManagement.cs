// Stand-in for the Unity engine's scene manager (UnityEngine.SceneManagement): the host registers a
// builder for each scene in build order; a load destroys every object not kept by
// DontDestroyOnLoad and runs the builder at the end of the frame.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement {
	public struct Scene {
		public string name;
		public int buildIndex;
	}

	public static class SceneManager {
		static readonly List<KeyValuePair<string, Action>> builders = new List<KeyValuePair<string, Action>> ();
		static Scene active = new Scene { buildIndex = -1 };
		static int pending = -1;
		static AsyncOperation pendingAsync;

		public static void AddScene (string name, Action build) {
			builders.Add (new KeyValuePair<string, Action> (name, build));
		}

		public static Scene GetActiveScene () { return active; }

		public static void LoadScene (int buildIndex) { pending = buildIndex; }

		public static void LoadScene (string name) { pending = IndexOf (name); }

		/// <summary>Progress rises over a few frames, then the scene loads and the operation is done.</summary>
		public static AsyncOperation LoadSceneAsync (string name) {
			pendingAsync = new AsyncOperation ();
			pending = IndexOf (name);
			return pendingAsync;
		}

		static int IndexOf (string name) {
			int index = builders.FindIndex (b => b.Key == name);
			if (index < 0) Debug.LogError ("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
			return index;
		}

		internal static void Reset () {
			active = new Scene { buildIndex = -1 };
			pending = -1;
			pendingAsync = null;
		}

		internal static void Tick () {
			if (pending < 0) return;
			if (pendingAsync != null && pendingAsync.progress < 0.9f) {
				pendingAsync.progress = Math.Min (0.9f, pendingAsync.progress + 0.3f);
				return;
			}
			int index = pending;
			pending = -1;
			foreach (GameObject g in Engine.objects.ToArray ())
				if (!g.transform.root.gameObject.kept) Engine.DestroyNow (g);
			active = new Scene { name = builders [index].Key, buildIndex = index };
			Engine.loading = true;
			try {
				builders [index].Value ();
			} finally {
				Engine.loading = false;
			}
			Engine.WakeAll ();
			if (pendingAsync != null) {
				pendingAsync.progress = 1f;
				pendingAsync.isDone = true;
				pendingAsync = null;
			}
		}
	}
}
