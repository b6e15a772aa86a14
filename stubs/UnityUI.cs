// Stand-in for the Unity engine's UI package (UnityEngine.UI) and its event system
// (UnityEngine.EventSystems): images, texts, buttons and the click that reaches a button. Nothing
// is drawn; the host reads the values.
using System.Collections.Generic;

namespace UnityEngine.UI {
	public class Graphic : MonoBehaviour {
		public Color color = Color.white;
	}

	public class Image : Graphic {
		public Sprite sprite;
		float fill = 1f;
		public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01 (value); } }
	}

	public class Text : Graphic {
		public string text = "";
	}

	public class Button : MonoBehaviour {
		public bool interactable = true;
		public ButtonClickedEvent onClick = new ButtonClickedEvent ();

		public class ButtonClickedEvent {
			readonly List<Events.UnityAction> listeners = new List<Events.UnityAction> ();
			public void AddListener (Events.UnityAction call) { listeners.Add (call); }
			public void Invoke () { foreach (Events.UnityAction call in listeners.ToArray ()) call (); }
		}
	}
}

namespace UnityEngine.Events {
	public delegate void UnityAction ();
}

namespace UnityEngine.EventSystems {
	public static class EventSystem {
		/// <summary>
		/// A click reaches the object's Button only while it is active and interactable, and no
		/// CanvasGroup above it blocks interaction.
		/// </summary>
		public static bool Click (GameObject target) {
			UI.Button button = target.GetComponent<UI.Button> ();
			if (button == null || !target.activeInHierarchy || !button.interactable) return false;
			for (Transform t = target.transform; t != null; t = t.parent) {
				CanvasGroup group = t.GetComponent<CanvasGroup> ();
				if (group != null && !group.interactable) return false;
			}
			button.onClick.Invoke ();
			return true;
		}
	}
}
