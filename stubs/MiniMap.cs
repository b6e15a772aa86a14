// Stand-in for the bl_MiniMap package: the map's target and a map item whose icon can be hidden
// and shown again.
using UnityEngine;

public class bl_MiniMap : MonoBehaviour {
	public GameObject m_Target;
}

public class bl_MiniMapItem : MonoBehaviour {
	public GameObject icon;

	/// <summary>true hides the item's map icon, false shows it.</summary>
	public void DestroyItem (bool hide) {
		icon.SetActive (!hide);
	}
}
