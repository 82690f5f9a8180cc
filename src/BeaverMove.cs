/*
 * Drives one beaver through a steal cycle. A Spawner sets targetBridge, and Start launches two
 * coroutines: one resolves the Bridge component, the other picks that bridge's top plank.
 * FixedUpdate walks toward the plank until the child BeaverVision sets isThere. Once targetBridge
 * is cleared, by goAwayPlank after a theft or by quacked on a honk, FixedUpdate sends the beaver
 * back to startPos, and re-entering the spawner trigger destroys it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BeaverMove : MonoBehaviour
{
    public GameObject targetBridge;
    public GameObject targetPlank;
    public float speed;
    private Bridge targetScriptBridge;
    public bool isThere;
    public Vector3 startPos;
    private bool outOfSpawn;
    private GameController gc;
    private SoundController sc;

    // Start is called before the first frame update
    void Start()
    {
        gc = GameObject.Find("Controller").GetComponent<GameController>();
        sc = GameObject.FindGameObjectWithTag("SoundController").GetComponent<SoundController>();
        startPos = gameObject.transform.position;
        StartCoroutine(waitForBridge());
        StartCoroutine(CheckForPlank());
       

    }

    // Update is called once per frame
    void FixedUpdate()
    {
        if (!gc.isPaused)
        {


            // While isThere is true and the bridge is still assigned, neither branch runs, so the
            // beaver stands still at the plank.
            if (targetPlank != null && !isThere)
            {
                gameObject.transform.position = Vector3.MoveTowards(gameObject.transform.position, targetPlank.transform.position, Time.deltaTime * speed);
                gameObject.transform.LookAt(new Vector3(targetPlank.transform.position.x, gameObject.transform.position.y, targetPlank.transform.position.z));
            }
            else if (targetBridge == null)
            {
                gameObject.transform.LookAt(new Vector3(startPos.x, gameObject.transform.position.y, startPos.z));
                // Twice the approach speed, so a beaver heading home moves faster than one heading
                // out.
                gameObject.transform.position = Vector3.MoveTowards(gameObject.transform.position, startPos, Time.deltaTime * speed * 2);
            }
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.CompareTag("BeaverSpawner"))
        {
            // The beaver spawns inside this trigger with targetBridge already set, so only a
            // beaver that has been sent home is removed here.
            if(targetBridge == null)
            {
                Destroy(gameObject);
            }
        }
    }
    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.CompareTag("BeaverSpawner"))
        {
            outOfSpawn = true;
        }
    }
    IEnumerator waitForBridge()
    {
        yield return new WaitForSeconds(0.01f);
        targetScriptBridge = targetBridge.GetComponent<Bridge>();
    }
    IEnumerator CheckForPlank()
    {
        yield return new WaitForSeconds(0.05f);
        if (targetScriptBridge.finished == false && targetScriptBridge.cPlanks > 0)
        {
            targetPlank = targetScriptBridge.getLastPlank();
        }
        // With no plank found, the coroutine restarts itself, so the bridge is polled about every
        // 1.05 s until a plank exists.
        yield return new WaitForSeconds(1.0f);
        if (targetPlank == null)
        {
            StartCoroutine(CheckForPlank());
        }
    }

    public void goAwayPlank()
    {
        if (targetScriptBridge.finished == false)
        {
            sc.beaverStealPlay();
            isThere = false;
            targetPlank = null;
            targetBridge = null;
            targetScriptBridge.removePlank();
            
        }
        else
        {
            targetBridge = null;
        }
        
    }
    public void quacked()
    {
        // A beaver honked at before leaving the spawner trigger is removed at once, because its
        // walk home would not re-enter a trigger it never left.
        if(!outOfSpawn)
        {
            Destroy(gameObject);
        }
        isThere = false;
        targetPlank = null;
        targetBridge = null;
    }
}
