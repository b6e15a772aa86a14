using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Gas and brake buttons set a shared reverse flag that WheelRotation reads to choose the spin
/// direction.
/// </summary>
public class MobileButton : MonoBehaviour
{
    public static bool isReverse = false;
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    public void ClickOnGasButton()
    {
        isReverse = false;
        print("Reverse = " + isReverse);
    }
    public void ClickOnBrakeButton()
    {
        isReverse = true;
        print("Reverse = " + isReverse);
    }
}
