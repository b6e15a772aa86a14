using UnityEngine; // Import For accessing UnityEngine 
/// <summary>
/// Sets the minimap target and steering mode, and fails the level on contact with pedestrians, with
/// passengers outside a completed park, or with water.
/// </summary>
public class Player : MonoBehaviour {


    #region Serialize Fields

    [Header ("Camera Attributes")]
    private GameObject player;

    [Header ("bl_MiniMap")]
    [SerializeField]
    bl_MiniMap blMiniMap;
    #endregion Serialize Fields

    /// <summary>
    /// Getting Reference of thr Player GameObject And Then Initialize INIT Method
    /// which is Fundamental to GameLogic
    /// </summary>
    void Start () {
        player = this.gameObject;
        INIT ();
    }

    // Update is called once per frame
    void Update () {

    }

    /// <summary>
    /// Assign the mini map target and initialize the car control system
    /// after loading of Scene
    /// </summary>
    private void INIT() {

       blMiniMap.m_Target = this.gameObject;

        Switchcontrols(); //Initialize The Car Control System By Method
    }

    private void OnTriggerEnter(Collider other) {
        if (other.gameObject.CompareTag("Pedestrain")) {
            // Sets the vehicle's speed value on impact before the level is failed.
            player.GetComponent<RCC_CarControllerV3>().speed = 10f;
            other.gameObject.SetActive(false);
            GameManager.Instance.gameFailReason = "You Kill the Pedestrian";
            GameManager.Instance.gameStatus = "asdas";
            GameManager.Instance.GameLoose(0); // Call Game Loose And other Necessary Method
        }
        else if (other.gameObject.CompareTag("PickUp")) {
            // passenger
            if (GameManager.Instance.canPickUp)
            {
                other.gameObject.SetActive(false);
            }
            else
            {
                GameManager.Instance.gameFailReason = "You Kill the Passenger";
                other.gameObject.SetActive(false);
                GameManager.Instance.gameStatus = "asdas";
                GameManager.Instance.GameLoose(0); // Call Game Loose And other Necessary Method
            }
           
        }
        else if(other.gameObject.tag == "Water")
        {
            // Untagging the water stops it failing the level a second time while the car keeps
            // touching it.
            other.gameObject.tag = "Untagged";
            // Detaching the camera keeps it from following the sinking car.
            Object.FindObjectOfType<RCC_Camera>().playerCar = null;
            GameManager.Instance.gameStatus = "asdas";
            GameManager.Instance.GameLoose(0); // Call Game Loose And other Necessary Method
        }
    }

    public RCC_Settings rccSetting;

    /// <summary>
    /// Method Needed To Check Weather Steering Wheel or Accelerator 
    /// Or Normal Working Choice Done By Player
    /// </summary>
    public void Switchcontrols() {


        // Steering wheel takes priority over tilt. With neither set, both are off. The shared RCC
        // settings and the serialized rccSetting are set separately, but the steering-wheel branch
        // leaves rccSetting's accelerometer flag as it was.
        if (GameManager.Instance.isSteering) {
            RCC_Settings.Instance.useSteeringWheelForSteering = true;
            RCC_Settings.Instance.useAccelerometerForSteering = false;
            rccSetting.useSteeringWheelForSteering = true;
        } else if (GameManager.Instance.isTilt) {
            rccSetting.useAccelerometerForSteering = true;
            RCC_Settings.Instance.useAccelerometerForSteering = true;
            RCC_Settings.Instance.useSteeringWheelForSteering = false;
        } else {
            rccSetting.useSteeringWheelForSteering = false;
            rccSetting.useAccelerometerForSteering = false;
            RCC_Settings.Instance.useSteeringWheelForSteering = false;
            RCC_Settings.Instance.useAccelerometerForSteering = false;
        }
    }

    private void OnDestroy() {


    }
}
