using UnityEngine;

/// <summary>
/// One instance of T, found in the scene or created on first use, and kept across scene loads.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour {
	static T instance;

	public static T Instance {
		get {
			if (!instance) {
				instance = FindObjectOfType<T> ();
				if (!instance) {
					GameObject singletonObject = new GameObject (typeof(T).Name);
					instance = singletonObject.AddComponent<T> ();
				}
				DontDestroyOnLoad (instance.gameObject);
			}
			return instance;
		}
	}
}
