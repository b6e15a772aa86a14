/*
 * Moves a character toward a target each frame while IsWalk is set, turning it to face the target;
 * other scripts toggle walking, animator triggers and visibility through the public methods.
 */
using UnityEngine;

//                      MAIN PERSON SCRIPT

public class Person : MonoBehaviour
{
    private Animator personAnimator;
    private Collider personCollider;

    [SerializeField]
    private Transform targetPosition;

    private Vector3 targetDir;
    private Vector3 newDir;

    private Vector3 getScale;


    [SerializeField]
    private bool isWalk;

    [SerializeField]
    private float speed;
    [SerializeField]
    private float step;

    private void Awake()
    {

    }

    // Start is called before the first frame update
    private void Start()
    {
        INIT();
    }

    // Update is called once per frame
    private void Update()
    {
        PersonWalk();
    }

    private void INIT()
    {
        // Walking always starts off, whatever the inspector shows.
        isWalk = false;
        personAnimator = GetComponent<Animator>();
        personCollider = GetComponent<Collider>();
    }
    public bool IsWalk
    {
        get { return isWalk; }
        set
        {
            isWalk = value;
        }
    }

    public void PersonWalkAnim()
    {
        personAnimator.SetTrigger("Walk");
    }

    public void PersonIdleAnim()
    {
        personAnimator.SetTrigger("Idle");
    }
    public void PersonHide()
    {
        gameObject.SetActive(false);
    }

    private void PersonWalk()
    {
        if (IsWalk)
        {
            // The Walk trigger is set again on every walking frame.
            PersonWalkAnim();
            // The serialized step is overwritten on each walking frame: at speed 2 and 60 frames
            // per second it is about 0.033.
            step = speed * Time.deltaTime;

            transform.position = Vector3.MoveTowards(transform.position, targetPosition.position, step);

            targetDir = targetPosition.position - transform.position;
            // The same step caps the turn, in radians, so turning speed scales with speed.
            newDir = Vector3.RotateTowards(transform.forward, targetDir, step, 0.0f);

            Debug.DrawRay(transform.position, newDir, Color.red);
            transform.rotation = Quaternion.LookRotation(newDir);
        }
    }

    public void PersonScaling()
    {
    }
    public void PersonEnable()
    {
        gameObject.SetActive(true);
    }
}
