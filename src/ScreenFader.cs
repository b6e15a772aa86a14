using UnityEngine;

/// <summary>
/// Full-screen image on the object tagged "FaderObject": FadeOut darkens the screen and FadeIn
/// clears it, each over half a second.
/// </summary>
public class ScreenFader : MonoBehaviour {
	const float fadeTime = 0.5f;

	public void FadeOut() {
		LeanTween.alpha (GetComponent<RectTransform> (), 1f, fadeTime);
	}

	public void FadeIn() {
		LeanTween.alpha (GetComponent<RectTransform> (), 0f, fadeTime);
	}
}
