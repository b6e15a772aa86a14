// Stand-in for the iTween tweening package: MoveTo with the x|y|z, time, islocal, easetype and
// looptype keys. The tween is a component on the moved object; pingPong moves back and forth for
// ever.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	public enum EaseType { linear, easeInOutBack, easeInOutBounce }
	public enum LoopType { none, pingPong }

	Vector3 start, end;
	float time, elapsed;
	bool isLocal;
	LoopType loopType;

	public static Hashtable Hash (params object[] args) {
		Hashtable table = new Hashtable ();
		for (int i = 0; i + 1 < args.Length; i += 2) table [args [i]] = args [i + 1];
		return table;
	}

	public static void MoveTo (GameObject target, Hashtable args) {
		iTween tween = target.AddComponent<iTween> ();
		tween.isLocal = args ["islocal"] is bool && (bool)args ["islocal"];
		tween.start = tween.isLocal ? target.transform.localPosition : target.transform.position;
		tween.end = tween.start;
		if (args.ContainsKey ("x")) tween.end.x = Convert.ToSingle (args ["x"]);
		if (args.ContainsKey ("y")) tween.end.y = Convert.ToSingle (args ["y"]);
		if (args.ContainsKey ("z")) tween.end.z = Convert.ToSingle (args ["z"]);
		tween.time = args.ContainsKey ("time") ? Convert.ToSingle (args ["time"]) : 1f;
		tween.loopType = args ["looptype"] is LoopType ? (LoopType)args ["looptype"] : LoopType.none;
	}

	void Update () {
		elapsed += Time.deltaTime;
		float t = Math.Min (1f, elapsed / time);
		if (loopType == LoopType.pingPong) {
			float cycle = elapsed / time % 2f;
			t = cycle <= 1f ? cycle : 2f - cycle;
		}
		// The easetype key is ignored here, and every tween follows the same smoothstep curve,
		// unlike iTween, which eases by the easetype given.
		float eased = t * t * (3f - 2f * t);
		Vector3 p = start + (end - start) * eased;
		if (isLocal) transform.localPosition = p; else transform.position = p;
		if (loopType == LoopType.none && t >= 1f) Destroy (this);
	}
}
