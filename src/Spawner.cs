/*
 * Spawns a beaver here once the previous one is gone and intervalTime seconds of unpaused time
 * have passed, and gives it assignedBridge as its target. Without repeat, the spawner removes
 * itself after its first spawn.
 */
using UnityEngine;

public class Spawner : MonoBehaviour
{
    public GameObject spawnedObj;
    public float intervalTime; // in seconds
    public bool repeat;
    private float cTime;
    public GameObject spawned;
    private GameController gc;
    public GameObject assignedBridge;

    void Start()
    {
        gc = GameObject.Find("Controller").GetComponent<GameController>();
    }

    // Update is called once per frame
    void Update()
    {
        if (!gc.isPaused)
        {
            // A destroyed beaver compares equal to null, so the timer runs only while no beaver
            // from this spawner exists.
            if (spawned == null)
            {
                cTime += Time.deltaTime;

                //after certain time spawn object
                if (cTime >= intervalTime)
                {
                    spawnObj();

                    if (repeat)
                    {
                        cTime = 0f;
                    }
                    else
                    {
                        Destroy(gameObject);
                    }
                }
            }
        }

    }

    void spawnObj()
    {
        //spawn game Object
        spawned = Instantiate(spawnedObj, transform.position, Quaternion.identity);
        // Set before the new beaver's Start runs, so its bridge lookup finds it.
        spawned.GetComponent<BeaverMove>().targetBridge = assignedBridge;

    }
}
