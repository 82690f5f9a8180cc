/*
 * Builds a bridge one plank at a time. Start gathers the child Plank objects and hides them, a
 * player carrying wood reveals the next one, and a beaver hides the top one through removePlank.
 * cPlanks counts the visible planks, which are always planks[0..cPlanks-1], and coli sits on the
 * next empty slot until the last plank finishes the bridge.
 */
using UnityEngine;

public class Bridge : MonoBehaviour
{

    public GameObject coli;
    public Plank[] planks;
    private int totalPlanks;
    public int cPlanks;
    public bool finished;

    private SoundController sc;

    // Start is called before the first frame update
    void Start()
    {
        sc = GameObject.FindGameObjectWithTag("SoundController").GetComponent<SoundController>();
        planks = gameObject.GetComponentsInChildren<Plank> ();
        totalPlanks = planks.Length;
        for (int i = 0; i < totalPlanks;  i++)
        {
            planks[i].gameObject.SetActive(false);
           
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player") && other.gameObject.GetComponentInChildren<PlayerPickup>().heldObj != null && !finished)
        {
            GameObject holdItem = other.gameObject.GetComponentInChildren<PlayerPickup>().heldObj;
            if (holdItem.GetComponent<PickUp>().type == pickUpType.wood)
            {
                addPlank();
                Destroy(holdItem);
                holdItem = null;
                other.gameObject.GetComponent<PlayerController>().speed = other.gameObject.GetComponent<PlayerController>().speed * 2;
            }
        }
    }

    public void addPlank()
    {
        if (!finished)
        {
            sc.placedWoodPlay();
            planks[cPlanks].gameObject.SetActive(true);
            cPlanks += 1;
            // Example with 3 planks: the first add moves coli to planks[1], and the third makes
            // cPlanks 3, sets finished and hides coli.
            if (cPlanks == totalPlanks)
            {
                finished = true;
                coli.SetActive(false);
            }
            else
            {
                coli.transform.position = planks[cPlanks].transform.position;
            }
        }
    }

    public void removePlank()
    {
        if (cPlanks > 0)
        {
            // Decrementing first makes cPlanks the index of the plank to hide, which is also the
            // empty slot that coli returns to.
            cPlanks--;
            planks[cPlanks].gameObject.SetActive(false);
            coli.transform.position = planks[cPlanks].transform.position;
        }
    }

    public GameObject getLastPlank()
    {
        // Needs cPlanks of at least 1; BeaverMove checks this before calling.
        return planks[cPlanks-1].gameObject;
    }
}
