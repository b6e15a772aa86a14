using UnityEngine;

/// <summary>
/// Deactivates its object timeToHide seconds (0 to 10) after each enable.
/// </summary>
public class HideObject : MonoBehaviour
{
    [Range(0, 10)]
    [SerializeField]
    private float timeToHide;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }


    private void OnEnable()
    {
        // Scheduled on every enable; disabling cancels it, so a quick re-enable waits the full time.
        Invoke("HideThisObject", timeToHide);
    }

    private void OnDisable()
    {
        CancelInvoke("HideThisObject");
    }

    private void HideThisObject()
    {
        gameObject.SetActive(false);
    }
}
