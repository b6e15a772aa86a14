using UnityEngine;

/// <summary>
/// Slides a door along its local Z between two configured values.
/// </summary>
public class DoorOpenByLeanTween : MonoBehaviour
{
    private Transform door;
    [SerializeField]
    private float ZAxisStartVal;
    [SerializeField]
    private float ZAxisEndVal;
    [SerializeField]
    private float XAxisVal;

    // Start is called before the first frame update
    void Start()
    {
        door = GetComponent<Transform>();
    }

    // Update is called once per frame
    void Update()
    {

    }
    public void DoorOpen()
    {
        // setSpeed overrides the 1 s duration, so travel time depends on the distance at 1.5 units
        // per second.
        LeanTween.moveLocalZ(gameObject, ZAxisEndVal, 1f).setSpeed(1.5f).setEase(LeanTweenType.easeOutExpo);
    }

    public void DoorClose()
    {
        LeanTween.moveLocalZ(gameObject, ZAxisStartVal, 1f).setSpeed(1.5f).setEase(LeanTweenType.easeOutExpo);
    }

}
