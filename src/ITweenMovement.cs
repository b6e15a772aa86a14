/*
 * At Start, begins an endless ping-pong tween of the object's local position along one chosen
 * axis.
 */
using UnityEngine;

public class ITweenMovement : MonoBehaviour
{
    public enum AXIS
    {
        X,
        Y,
        Z
    }

    /// <summary>
    /// Picks which local coordinate the tween moves; X unless set otherwise.
    /// </summary>
    public AXIS movementAxis = AXIS.X;
    [SerializeField]
    private float startPosition, endPosition, timeTake;

    void Start()
    {
        GameObjectMovement();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void GameObjectMovement()
    {
        // Each case tweens only the chosen coordinate toward startPosition over timeTake seconds
        // and back; X and Z use a back ease, Y a bounce ease.
        switch (movementAxis)
        {
            case AXIS.X:
                iTween.MoveTo(gameObject, iTween.Hash("x", startPosition, "time", timeTake, "islocal", true, "easetype", iTween.EaseType.easeInOutBack, "looptype", iTween.LoopType.pingPong));
                break;
            case AXIS.Y:
                iTween.MoveTo(gameObject, iTween.Hash("y", startPosition, "time", timeTake, "islocal", true, "easetype", iTween.EaseType.easeInOutBounce, "looptype", iTween.LoopType.pingPong));
                break;
            case AXIS.Z:
                iTween.MoveTo(gameObject, iTween.Hash("z", startPosition, "time", timeTake, "islocal", true, "easetype", iTween.EaseType.easeInOutBack, "looptype", iTween.LoopType.pingPong));
                break;
        }
    }
}
