using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;   // To Access Different Methods of Unity UI
/// <summary>
/// Runs the pickup and drop sequence after Parking reports a completed park. It swaps which cargo
/// or passenger objects are shown, under a screen fade.
/// </summary>
public class GameLogic : MonoBehaviour {

    #region Serializable Field    
    [Header ("Controls")]

    [SerializeField]
    private GameObject controls;
    /// <summary>
    /// Indexed by the Parking indexNumber (range 1 to 20), so the list needs at least indexNumber +
    /// 1 entries.
    /// </summary>
    [SerializeField]
    private List <GameObject>   playerObjectMaterials; // SErialized Refernece To Game Objects to Enabled Which Will Be Attacked To Player

    #endregion Serializable Field
    private GameObject carPlayer;
    private GameObject playerTransform;
    private GameObject faderObject;
    private ScreenFader screenFaderObject;

    private GameObject currentMaterial;
    private bool isObjectUnload;
    int currentIndex;
    private void Awake () {
        // Runs in Awake, before Start, so every object in the list is hidden before any Parking
        // can trigger.
        INIT ();
    }

    // Get Reference of ScreenFader Object and Script from Scene
    private void Start () {
        // Finds the fader by tag. If no object carries the tag, this throws.
        faderObject = GameObject.FindGameObjectWithTag ("FaderObject");
        screenFaderObject = faderObject.GetComponent<ScreenFader> ();
    }

    private void Update () {

    }

    private void INIT () {
        
        controls.SetActive (true);
        HideAllObjects ();
    }

    /// the below functionlity is to set all the game objects as false at first so that we can active only the object we want
    /// This need to be called once when game starts.

    private void HideAllObjects () {
        foreach (GameObject go in playerObjectMaterials) {
            go.SetActive (false);
        }
    }
    /// <summary>
    /// Method to parked vehicle after invoking the parking zone Method
    /// </summary>
    public void PlayAnimationOnTruckParked (GameObject currentPlayer, bool isDroped, GameObject playerPositionTarget, GameObject currentMat, int objectIndex) {
        currentMaterial = currentMat;
        currentIndex = objectIndex;
        isObjectUnload = isDroped;
        carPlayer = currentPlayer;
        playerTransform = playerPositionTarget;
        GameController.isTimerPaused = true;
        // The fields above are shared, so a second park before the coroutine ends overwrites them.
        StartCoroutine (AfterVehicleParked ());
    }

    // Co-Routine Step By Step Task after player parked in designated parking place
    IEnumerator AfterVehicleParked () {
        controls.SetActive (false);
        yield return new WaitForSeconds (1f);
        screenFaderObject.FadeOut ();
        yield return new WaitForSeconds (0.5f);
        SetThePositionRotation (playerTransform, carPlayer);
        // On pickup, the object at the bay hides and the matching object on the vehicle appears.
        // On drop it is the other way round.
        if (!isObjectUnload) // i.e if not loading
        {
            currentMaterial.SetActive (false);
            playerObjectMaterials[currentIndex].SetActive (true);
        } else // enable the current material i.e spawned empty material 
        {
            currentMaterial.SetActive (true);
            playerObjectMaterials[currentIndex].SetActive (false);
        }

        yield return new WaitForSeconds (2.5f);
        screenFaderObject.FadeIn ();
        yield return new WaitForSeconds (1f);

        GameManager.Instance.TaskComplete ();
        // Control and physics come back only while objectives remain. On the last task the car
        // stays frozen.
        if (GameManager.Instance.objectives > 0)
        {
            GameController.isTimerPaused = false;
            carPlayer.GetComponent<RCC_CarControllerV3>().canControl = true;
            carPlayer.GetComponent<Rigidbody>().isKinematic = false;
            controls.SetActive (true);
        }
    }

    private void SetThePositionRotation (GameObject currentObject, GameObject targetObject) {
        // Keeps the car's own height and copies only the x and z of the target, so it is not
        // dropped into or lifted above the ground.
        targetObject.transform.position = new Vector3 (currentObject.transform.position.x, targetObject.transform.position.y, currentObject.transform.position.z);
        targetObject.transform.rotation = currentObject.transform.rotation;
    }

    private void EnableMainCamera()
    {
        GameManager.Instance.mainCamera.SetActive(true);
    }

    private void EnableAnimatedCamera()
    {
        GameManager.Instance.mainCamera.SetActive(false);
    }

    private void PlayerControls(bool controlsState)
    {
        if (!controlsState)
        {
            CanvasGroupMethod (0 , controlsState );
        }
        else
        {
            CanvasGroupMethod(1 , controlsState);
        }
    }

    private void CanvasGroupMethod(int alphaValue, bool interactableValue)
    {
        controls.GetComponent<CanvasGroup>().alpha = alphaValue;
        controls.GetComponent<CanvasGroup>().interactable = interactableValue;
    }
}
