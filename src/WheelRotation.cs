using UnityEngine;

/// <summary>
/// Spins the object at a rate proportional to the car's speed, using the direction last chosen on
/// the mobile buttons.
/// </summary>
public class WheelRotation : MonoBehaviour
{
    public bool isWheelRotate;

    public RCC_CarControllerV3 rccCarControllerV3;

    public float smooth = 2.0F;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (MobileButton.isReverse)
        {
            // 10 times the speed per second: at speed 30 that is 300 degrees per second.
            transform.Rotate(Vector3.left * rccCarControllerV3.speed * 10 * Time.deltaTime);
            print("Moving Backword");
        }
        else
        {
            transform.Rotate(Vector3.right * rccCarControllerV3.speed * 10 * Time.deltaTime);
            print("Moving Forward");
        }
    }
}
