/*
 * Runs a fuel gauge held in an Image fill amount: on the player's bar a repeating timer drains it
 * by one hundredth per tick while isFuelRunning is set, and an empty tank ends the game through
 * GameManager.GameLoose. Below half fuel it enables the fuel station colliders and slides in an
 * alert whose message is typed out one character at a time. RefillTheFuel, called by FuelParking,
 * pauses the drain and refills in hundredth steps until full, then disables the stations again and
 * resumes both the drain and the game timer.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FuelBar : MonoBehaviour
{
    [SerializeField]
    private Image fuelImageFill;
    [SerializeField]
    private Text fuelAlertText;
    [SerializeField]
    private GameObject fuelRefilledDialog;
    [SerializeField]
    private GameObject fuelAlertDialog;
    [SerializeField]
    private GameObject[] fuelStationList;

    /// <summary>
    /// Cached waits: half a second before typing starts, then one hundredth of a second between
    /// characters.
    /// </summary>
    private WaitForSeconds fuelStartWait = new WaitForSeconds(0.5f);
    private WaitForSeconds fuelEndWait = new WaitForSeconds(0.01f);

    [SerializeField]
    private bool isUserFuelBar;

    /// <summary>
    /// Static and shared by every instance; FuelParking also sets it directly. Only the player's bar
    /// sets it at start.
    /// </summary>
    public static bool isFuelRunning;


    private const float fuelReduceRate = 0.01f;
    private const string fuelOutText = "you are running out of fuel go to fill station to refill, fuel icon indicating in map.";
    // Start is called before the first frame update
    void Start()
    {
        fuelRefilledDialog.SetActive(false);
        fuelImageFill.fillAmount = 1f;
        if (isUserFuelBar)
        {
            isFuelRunning = true;
            // The first drain comes after 5 seconds, then one per second; from full, 0.01 per tick
            // reaches half after about 50 ticks and empty after about 100.
            InvokeRepeating("fuelDecreasing", 5f, 1f);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }



    // When After Particular Time 
    public void fuelDecreasing() // reduce the fuel
    {
        if (isFuelRunning)
        {
            if (fuelImageFill.fillAmount > 0)
            {
                if (fuelImageFill.fillAmount < 0.5f)
                {
                    // The GameManager flag makes the alert and the station enabling happen only
                    // while it is still false.
                    if (!GameManager.Instance.fuelOutIndication)
                    {
                        GameManager.Instance.fuelOutIndication = true;
                        fuelStationParkingMethod(true);
                        // Slides the alert to y 400 over 2 s after a 0.6 s delay, and only then
                        // starts the typing.
                        LeanTween.moveY(fuelAlertDialog.GetComponent<RectTransform>(), 400, 2f).setEase(LeanTweenType.easeOutQuad).setDelay(0.6f).setOnComplete(ShowTheTextStartCoRoutine);
                    }
                }
                fuelImageFill.fillAmount -= fuelReduceRate;
            }
            else
            {
                GameManager.Instance.gameFailReason = "Ran Out of Fuel";
                GameManager.Instance.gameStatus = "asd";
                GameManager.Instance.GameLoose(0);
            }
        }
    }
    private void ShowTheTextStartCoRoutine()
    {
        StartCoroutine(FuelInstruction());
    }

    IEnumerator FuelInstruction() // Little type writer like effect on text
    {
        yield return fuelStartWait;
        fuelAlertText.text = string.Empty;
        foreach (char character in fuelOutText)
        {
            yield return fuelEndWait;
            fuelAlertText.text += character;
        }
        // Once every character is typed, the alert slides back up to y 950.
        LeanTween.moveY(fuelAlertDialog.GetComponent<RectTransform>(), 950, 2f).setEase(LeanTweenType.easeOutQuad).setDelay(0.6f).setOnComplete(ShowTheTextStopCoRoutine);
    }

    private void ShowTheTextStopCoRoutine()
    {
        StopCoroutine(FuelInstruction());
    }

    public void RefillTheFuel() // Auto Refill Method
    {
        isFuelRunning = false;
        // Refilling waits 2 seconds, then adds 0.01 per tick, so a tank at 0.4 takes about 60
        // ticks to fill.
        InvokeRepeating("FuelRefilling", 2f, 0.01f);
    }

    private void FuelRefilling() // Refill State Method
    {
        if (fuelImageFill.fillAmount < 1)
        {
            fuelImageFill.fillAmount += fuelReduceRate;
        }
        else
        {
            fuelStationParkingMethod(false);
            CancelInvoke("FuelRefilling");
            fuelRefilledDialog.SetActive(true);
            GameController.isTimerPaused = false;
            isFuelRunning = true;
        }
    }
    public void fuelStationParkingMethod(bool activeState)
    {
        foreach (GameObject item in fuelStationList)
        {
            item.GetComponent<BoxCollider>().enabled = activeState;
        }
    }
}
