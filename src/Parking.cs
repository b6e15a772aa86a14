/*
 * Turns a trigger zone into a pickup, drop or plain parking spot that completes when the player
 * holds both marked wheels inside two parking colliders until a progress circle fills. Awake
 * resets the circle, clears GameManager.canPickUp and shows the zone's material unless it is a
 * drop zone. On completion the mini-map marker and other objects are removed and canPickUp is set;
 * a parking-only zone completes the task directly, otherwise the car is frozen and GameLogic plays
 * the load or unload sequence. Leaving the zone resets the circle and clears canPickUp.
 */
using UnityEngine;
using UnityEngine.UI;

public class Parking : MonoBehaviour
{
    #region Serializable Field
    [Header("Parking Wheel")]
    [SerializeField]
    private Collider parkingFL;
    [SerializeField]
    private Collider parkingRR;


    [Header("GameLogic Script")]
    [SerializeField]
    private GameLogic gameLogic;

    [Header("bl Mini-Map Item")]
    [SerializeField]
    private bl_MiniMapItem blMiniMapItemObj;

    [Header("Move Target")]
    [SerializeField]
    private GameObject playerPositionTarget;
    [SerializeField]
    private GameObject otherObjects;
    [SerializeField]
    private GameObject materialObject;

    [Header("UI Element")]
    [SerializeField]
    private GameObject parkingParent;
    [SerializeField]
    private Image parkingCircle;

    /// <summary>
    /// Passed to GameLogic as a direct index into its player material list, so 1 selects the second
    /// entry.
    /// </summary>
    [Range(1, 20)]
    [SerializeField]
    private int indexNumber;
    /// <summary>
    /// When set, the zone finishes with TaskComplete instead of the GameLogic sequence.
    /// </summary>
    [SerializeField]
    private bool isParkingOnly;
    /// <summary>
    /// Drop zones start with the material hidden; in GameLogic they show it while hiding the one
    /// carried by the player, and pickups do the reverse.
    /// </summary>
    [SerializeField]
    private bool isDrop;
    #endregion Serializable Field


    private GameObject currentPlayer;
    private GameObject WheelFLCollider;
    private GameObject WheelRRCollider;


    private bool isparked = false;
    private bool oneTimeOnly;
    private bool wheelBounded;
    private void Awake()
    {
        INIT();
    }

    private void Start()
    {
        Invoke("GetVehicleWheels", 2f);
    }

    private void Update()
    {

    }



    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            currentPlayer = other.gameObject;
            parkingParent.SetActive(true);
        }
    }

    private void OnTriggerStay(Collider other)
    {
        if (other.gameObject.CompareTag("Player"))
        {
            isparked = true;
            // Same alignment test as the fuel station: either wheel may sit on either parking
            // collider, as long as both are covered. Depends on GetVehicleWheels having run, two
            // seconds after Start.
            if ((parkingFL.bounds.Intersects(WheelFLCollider.GetComponent<Collider>().bounds) && parkingRR.bounds.Intersects(WheelRRCollider.GetComponent<Collider>().bounds))
                || (parkingFL.bounds.Intersects(WheelRRCollider.GetComponent<Collider>().bounds) && parkingRR.bounds.Intersects(WheelFLCollider.GetComponent<Collider>().bounds)))
            {
                wheelBounded = true;
                if (!oneTimeOnly)
                {
                    oneTimeOnly = true;
                    // Ticks every 0.05 s after 1 s; 50 ticks of 0.02 fill the circle in about 2.5
                    // s.
                    InvokeRepeating("LoadingParking", 1f, 0.05f);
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
            // Player treats a PickUp contact while this flag is false as a failure.
            GameManager.Instance.canPickUp = false;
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
                // After Parked At That Area Pick Up or Drop 
                blMiniMapItemObj.DestroyItem(true);
                CancelInvoke("LoadingParking");
                otherObjects.SetActive(false);
                // Lets Player collect PickUp objects without failing the level.
                GameManager.Instance.canPickUp = true;
                ParkingUI_INIT();
                if (isParkingOnly)
                {
                    ParkedSuccessfully(true);
                }
                else
                {
                    VehicleParkedGetPassengers();
                }
            }
        }
    }
    private void INIT()
    {
        ParkingUI_INIT();
        GameManager.Instance.canPickUp = false;
        SetMaterialActiveOrInactive();
    }
    private void ParkingUI_INIT()
    {
        parkingCircle.fillAmount = 0;
        parkingParent.SetActive(false);
    }

    private void SetMaterialActiveOrInactive()
    {
        if (isDrop)
        {
            materialObject.SetActive(false);
        }
        else
        {
            materialObject.SetActive(true);
        }
    }


    private void GetVehicleWheels()
    {
        WheelFLCollider = GameObject.FindGameObjectWithTag("PlayerWheelFLCollider");
        WheelRRCollider = GameObject.FindGameObjectWithTag("PlayerWheelRRCollider");
    }

    private void VehicleParkedGetPassengers()
    {
        // Freezes the car so GameLogic can reposition it; GameLogic gives control back only while
        // objectives remain.
        currentPlayer.GetComponent<RCC_CarControllerV3>().canControl = false;
        currentPlayer.GetComponent<Rigidbody>().isKinematic = true;
        // Disabling the trigger keeps the zone from completing twice.
        GetComponent<BoxCollider>().enabled = false;
        gameLogic.PlayAnimationOnTruckParked(currentPlayer, isDrop, playerPositionTarget, materialObject, indexNumber);

    }
    private void ParkedSuccessfully(bool status)
    {
        if (status)
        {
            GetComponent<BoxCollider>().enabled = false;
            GameManager.Instance.TaskComplete();
        }
    }

    private void SetThePositionRotation(GameObject currentObject, GameObject targetObject)
    {
        targetObject.transform.position = new Vector3(currentObject.transform.position.x, targetObject.transform.position.y, currentObject.transform.position.z);
        targetObject.transform.rotation = currentObject.transform.rotation;
    }
}
