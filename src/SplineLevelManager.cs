using UnityEngine;

public class SplineLevelManager : MonoBehaviour
{
    [SerializeField]
    private GameObject[] splineArray;
    // Start is called before the first frame update
    void Start()
    {
        // Delayed 0.5 s, presumably so GameManager has set currentLevel first.
        Invoke("EnableSplineOnLevel", 0.5f);
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Keeps only the spline at index currentLevel - 1 and destroys all the others. Level 3, for
    /// example, keeps entry 2. currentLevel must be at least 1 and no larger than the array length.
    /// </summary>
    private void EnableSplineOnLevel()
    {
        for (int i = 0; i < splineArray.Length; i++)
        {
            if (splineArray[i] != splineArray[GameManager.Instance.currentLevel - 1])
            {
                Destroy(splineArray[i]);
            }
        }
    }
}
