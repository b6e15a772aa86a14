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
        // Scheduled on every enable. An Invoke still pending survives disabling, so a quick
        // re-enable can hide the object early.
        Invoke("HideThisObject", timeToHide);
    }

    private void HideThisObject()
    {
        gameObject.SetActive(false);
    }
}
