// Stand-in for the LeanTween tweening package: moveY, moveLocalZ and alpha with the LTDescr
// settings the scripts chain. Tweens move their values each frame, run by one MonoBehaviour kept
// across scene loads; a tween whose target is destroyed is dropped.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// This stub has only three ease curves, while the real LeanTweenType has many more (easeInOutSine,
/// easeOutBounce and others), so setEase with any other curve does not compile here.
/// </summary>
public enum LeanTweenType { linear, easeOutQuad, easeOutExpo }

public class LTDescr {
	internal UnityEngine.Object target;
	internal Func<float> get;
	internal Action<float> set;
	internal float from, to, time, delay, speed, elapsed;
	internal bool hasFrom, begun;
	internal LeanTweenType ease = LeanTweenType.linear;
	internal Action onComplete;

	public LTDescr setEase (LeanTweenType easeType) { ease = easeType; return this; }
	public LTDescr setDelay (float seconds) { delay = seconds; return this; }
	public LTDescr setSpeed (float unitsPerSecond) { speed = unitsPerSecond; return this; }
	public LTDescr setFrom (float value) { from = value; hasFrom = true; return this; }
	public LTDescr setOnComplete (Action action) { onComplete = action; return this; }

	/// <summary>Advances by dt; true once finished.</summary>
	internal bool Advance (float dt) {
		if (delay > 0f) { delay -= dt; return false; }
		if (!begun) {
			begun = true;
			if (!hasFrom) from = get ();
			if (speed > 0f) time = Math.Abs (to - from) / speed;
		}
		elapsed += dt;
		float t = time <= 0f ? 1f : Math.Min (1f, elapsed / time);
		if (ease == LeanTweenType.easeOutQuad) t = 1f - (1f - t) * (1f - t);
		else if (ease == LeanTweenType.easeOutExpo) t = t >= 1f ? 1f : 1f - (float)Math.Pow (2.0, -10.0 * t);
		set (from + (to - from) * t);
		return elapsed >= time;
	}
}

public class LeanTween : MonoBehaviour {
	static LeanTween runner;
	static readonly List<LTDescr> tweens = new List<LTDescr> ();

	public static LTDescr moveY (RectTransform rectTransform, float to, float time) {
		return Add (rectTransform, to, time, () => rectTransform.anchoredPosition.y,
			y => rectTransform.anchoredPosition = new Vector2 (rectTransform.anchoredPosition.x, y));
	}

	public static LTDescr moveLocalZ (GameObject gameObject, float to, float time) {
		Transform t = gameObject.transform;
		return Add (t, to, time, () => t.localPosition.z, z => t.localPosition = new Vector3 (t.localPosition.x, t.localPosition.y, z));
	}

	/// <summary>The alpha of the Image or Text on the object.</summary>
	public static LTDescr alpha (RectTransform rectTransform, float to, float time) {
		Graphic g = rectTransform.GetComponent<Graphic> ();
		return Add (g, to, time, () => g.color.a, a => g.color = new Color (g.color.r, g.color.g, g.color.b, a));
	}

	static LTDescr Add (UnityEngine.Object target, float to, float time, Func<float> get, Action<float> set) {
		if (!runner) {
			tweens.Clear ();
			GameObject go = new GameObject ("~LeanTween");
			runner = go.AddComponent<LeanTween> ();
			DontDestroyOnLoad (go);
		}
		LTDescr d = new LTDescr { target = target, to = to, time = time, get = get, set = set };
		tweens.Add (d);
		return d;
	}

	void Update () {
		foreach (LTDescr d in tweens.ToArray ()) {
			if (!d.target) { tweens.Remove (d); continue; }
			if (d.Advance (Time.deltaTime)) {
				tweens.Remove (d);
				if (d.onComplete != null) d.onComplete ();
			}
		}
	}
}
