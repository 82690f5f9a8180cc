/*
 * Patrol and chase for a bear whose body is this object's parent. Start collects the TravelPoint
 * children of pointsHolder and targets the first one, and each physics step walks the parent
 * toward desiredPoint, advancing on arrival. While the player is in the trigger, the parent's
 * Rigidbody turns non-kinematic and it chases instead. When the player leaves, the Rigidbody
 * becomes kinematic again and the patrol resumes toward the same point.
 */
using UnityEngine;

public class EnemyPoints : MonoBehaviour
{
    public float speed;
    public GameObject[] points;
    /// <summary>
    /// Count of travel points found in Start; only entries below it are filled.
    /// </summary>
    private int posInPointsArr;
    /// <summary>
    /// Index that NextPoint will hand out next.
    /// </summary>
    private int posInPoints;
    /// <summary>
    /// Height from Start that keeps the patrol target level.
    /// </summary>
    private float y;
    public Transform desiredPoint;
    private GameController gc;
    private bool playerAggro;
    public GameObject pointsHolder;
    private SoundController sc;
    private Rigidbody parentRB;

    // Start is called before the first frame update
    void Start()
    {
        y = gameObject.transform.position.y;
        gc = GameObject.Find("Controller").GetComponent<GameController>();
        sc = GameObject.FindGameObjectWithTag("SoundController").GetComponent<SoundController>();
        points = new GameObject[20];
        parentRB = gameObject.transform.parent.gameObject.GetComponent<Rigidbody>();
        parentRB.isKinematic = true;
        foreach (Transform point in pointsHolder.transform)
        {
            if(point.gameObject.CompareTag("TravelPoint"))
            {
                points[posInPointsArr] = point.gameObject;
                posInPointsArr += 1;
            }
        }
        NextPoint();
    }

    // Update is called once per frame
    void FixedUpdate()
    {
        if (!gc.isPaused)
        {
            if (!playerAggro)
            {
                Vector3 target = new Vector3(desiredPoint.transform.position.x, y, desiredPoint.gameObject.transform.position.z);
                gameObject.transform.parent.transform.LookAt(new Vector3(desiredPoint.transform.position.x, gameObject.transform.position.y, desiredPoint.transform.position.z));
                gameObject.transform.parent.transform.position = Vector3.MoveTowards(gameObject.transform.parent.transform.position, target, speed * Time.deltaTime);



                // Exact equality works here because MoveTowards returns the target itself once it
                // is within one step.
                if (gameObject.transform.parent.transform.position.x == desiredPoint.position.x && gameObject.transform.parent.transform.position.z == desiredPoint.position.z)
                {
                    NextPoint();


                }
            }
        }
    }
    private void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag("Player"))
        {
            sc.bearAggroPlay();
        }
    }
    private void OnTriggerStay(Collider other)
    {
        if(!gc.isPaused)
        {
            if (other.gameObject.CompareTag("Player"))
            {
                parentRB.isKinematic = false;
                playerAggro = true;
                Vector3 target = new Vector3(other.transform.position.x, gameObject.transform.position.y, other.transform.position.z);
                gameObject.transform.parent.transform.LookAt(new Vector3(other.transform.position.x, gameObject.transform.position.y, other.transform.position.z));
                gameObject.transform.parent.transform.position = Vector3.MoveTowards(gameObject.transform.parent.transform.position, target, speed * Time.deltaTime);
            }
        }
    }
    private void OnTriggerExit(Collider other)
    {
        if(other.gameObject.CompareTag("Player"))
        {
            playerAggro = false;
            parentRB.isKinematic = true;
        }
    }
    void NextPoint()
    {
        desiredPoint = points[posInPoints].transform;

        posInPoints += 1;

        // Wraps after the last point found. Example with 3 points: the call with posInPoints 2
        // targets points[2], and posInPoints goes from 3 to 0, so the loop restarts at points[0].
        if (posInPoints >= points.Length || posInPoints >= posInPointsArr)
            posInPoints = 0;
    }
}
