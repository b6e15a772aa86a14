/*
 * Turns a trigger zone into a fuel station where the player must park with both marked wheels
 * inside two parking colliders. Entering pauses the game timer and the fuel drain and shows a
 * progress circle; while the wheels stay aligned a repeating call fills the circle, and losing
 * alignment stops it. A full circle disables this zone's BoxCollider and asks the FuelBar to
 * refill. Leaving the zone resets the circle and resumes the timer and the drain. The wheel and
 * fuel bar objects are looked up by tag two seconds after start.
 */
using UnityEngine;
using UnityEngine.UI;

public class FuelParking : MonoBehaviour
{
    #region Serializable Field
    [Header("Parking Wheel")]
    [SerializeField]
    private Collider parkingFL;
    [SerializeField]
    private Collider parkingRR;


    [Header("bl Mini-Map Item")]
    [SerializeField]
    private GameObject blMiniMapItemObj;

    [Header("Move Target")]
    [SerializeField]
    private GameObject playerPositionTarget;
    [SerializeField]
    private GameObject otherObjects;

    [Header("UI Element")]
    [SerializeField]
    private GameObject parkingParent;
    [SerializeField]
    private Image parkingCircle;

    #endregion Serializable Field


    private GameObject currentPlayer;
    private GameObject WheelFLCollider;
    private GameObject WheelRRCollider;


    private bool isparked = false;
    private bool oneTimeOnly;
    private bool wheelBounded;

    private GameObject fuelBarGameObject;
    private FuelBar fuelBarObject;
    private void Awake()
    {
        INIT();
    }

    private void Start()
    {
        if (GameManager.Instance.gameMode == MODE.carrierMode)
        {
            // ParkedToRefillFuel needs this lookup, which runs only in carrier mode.
            Invoke("getFuelBarObject", 2f);
        }
        Invoke("GetVehicleWheels", 2f);
    }

    private void Update()
    {

    }



    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            GameController.isTimerPaused = true;
            FuelBar.isFuelRunning = false;
            currentPlayer = other.gameObject;
            parkingParent.SetActive(true);
        }
    }

    private void OnTriggerStay(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            isparked = true;
            // Accepts either orientation: front-left wheel on parkingFL and rear-right on
            // parkingRR, or the two swapped for a vehicle facing the other way. Needs the wheel
            // objects from GetVehicleWheels.
            if ((parkingFL.bounds.Intersects(WheelFLCollider.GetComponent<Collider>().bounds) && parkingRR.bounds.Intersects(WheelRRCollider.GetComponent<Collider>().bounds))
                || (parkingFL.bounds.Intersects(WheelRRCollider.GetComponent<Collider>().bounds) && parkingRR.bounds.Intersects(WheelFLCollider.GetComponent<Collider>().bounds)))
            {
                wheelBounded = true;
                // Starts the fill only once per alignment. Losing alignment stops it and clears the
                // flag so it can restart.
                if (!oneTimeOnly)
                {
                    oneTimeOnly = true;
                    // The first tick comes after 1 second, then one every 0.08 s; at 0.02 per tick
                    // the circle fills in 50 ticks, about 4 seconds.
                    InvokeRepeating("LoadingParking", 1f, 0.08f);
                }
            }
            else
            {
                wheelBounded = false;
                oneTimeOnly = false;
                CancelInvoke("LoadingParking");
            }
        }
    }


    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            parkingParent.SetActive(false);
            parkingCircle.fillAmount = 0;
            isparked = false;
            GameController.isTimerPaused = false;
            // Undoes what OnTriggerEnter paused.
            FuelBar.isFuelRunning = true;
            oneTimeOnly = false;
            CancelInvoke("LoadingParking");
        }
    }

    private void LoadingParking()
    {
        if (wheelBounded)
        {
            if (parkingCircle.fillAmount < 1f)
            {
                parkingCircle.fillAmount += 0.02f;
            }
            else
            {
                // After Parked At That Area Refill The Fuel
                CancelInvoke("LoadingParking");
                ParkingUI_INIT();
                // The circle is reset before the refill, which also disables this zone's trigger.
                ParkedToRefillFuel();
            }
        }
    }
    private void INIT()
    {
        ParkingUI_INIT();
    }
    private void ParkingUI_INIT()
    {
        parkingCircle.fillAmount = 0;
        parkingParent.SetActive(false);
    }

    private void ParkedToRefillFuel()
    {
        // FuelBar.fuelStationParkingMethod toggles the BoxColliders of the station objects it
        // lists.
        GetComponent<BoxCollider>().enabled = false;
        fuelBarObject.RefillTheFuel();
    }

    private void SetThePositionRotation(GameObject currentObject, GameObject targetObject)
    {
        // Copies x, z and rotation from currentObject, keeping targetObject's own height.
        targetObject.transform.position = new Vector3(currentObject.transform.position.x, targetObject.transform.position.y, currentObject.transform.position.z);
        targetObject.transform.rotation = currentObject.transform.rotation;
    }

    private bool isParkingWheelSet()
    {
        // Unity's object-to-bool conversion makes this true only when all four references are set
        // and not destroyed.
        return parkingFL && parkingRR && WheelRRCollider && WheelFLCollider;
    }
    public void HideMiniMapItem()
    {
        // Passes true to the mini-map item's DestroyItem; ShowMiniMapItem passes false.
        blMiniMapItemObj.GetComponent<bl_MiniMapItem>().DestroyItem(true);
    }

    public void ShowMiniMapItem()
    {
        blMiniMapItemObj.GetComponent<bl_MiniMapItem>().DestroyItem(false);
    }
    private void getFuelBarObject()
    {
        fuelBarGameObject = GameObject.FindGameObjectWithTag("FuelBarGameObject");
        fuelBarObject = fuelBarGameObject.GetComponent<FuelBar>();
    }

    private void GetVehicleWheels()
    {
        WheelFLCollider = GameObject.FindGameObjectWithTag("PlayerWheelFLCollider");
        WheelRRCollider = GameObject.FindGameObjectWithTag("PlayerWheelRRCollider");
    }
}
