/*
 * Plays a one-shot UI animation each time the object is enabled, then hides the object and resets
 * its anchored position for the next enable.
 */
using UnityEngine;

public class LeanTweenMove : MonoBehaviour
{
    RectTransform rectTransform;
    public float YAxisStartVal;
    public float YAxisEndVal;
    public float XAxisVal;

    private void Awake()
    {
        rectTransform = GetComponent<RectTransform>();
    }

    // Start is called before the first frame update
    void Start()
    {
    }

    private void OnEnable()
    {
        LeanTween.alpha(rectTransform, 0, 2f).setFrom(1).setDelay(1).setEase(LeanTweenType.easeOutQuad);
        // The move ends 2.6 s after enabling, before the fade, which runs from 1 s to 3 s.
        LeanTween.moveY(rectTransform, YAxisEndVal, 2f).setEase(LeanTweenType.easeOutQuad).setDelay(0.6f).setOnComplete(HideObject);
    }

    private void OnDisable()
    {
    }


    // Update is called once per frame
    void Update()
    {

    }

    private void HideObject()
    {
        rectTransform.anchoredPosition = new Vector2(XAxisVal, YAxisStartVal);
        gameObject.SetActive(false);
    }
}
