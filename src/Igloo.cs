/*
 * Builds the igloo from the blocks array the way Bridge builds planks, but from carried ice. Start
 * hides every block, each delivery shows the next one, and cBlocks counts the visible prefix. Once
 * the igloo is finished, Update waits briefly and then reports the win.
 */
using UnityEngine;


public class Igloo : MonoBehaviour
{

    public GameObject[] blocks;
    private int totalBlocks;
    public int cBlocks;
    private float wTime;
    public bool finished;
    public GameController gc;
    private SoundController sc;

    // Start is called before the first frame update
    void Start()
    {
        sc = GameObject.FindGameObjectWithTag("SoundController").GetComponent<SoundController>();
        gc = GameObject.Find("Controller").GetComponent<GameController>();
        totalBlocks = blocks.Length;
        for (int i = 0; i < totalBlocks; i++)
        {
            blocks[i].gameObject.SetActive(false);


        }


    }






    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Player") && other.gameObject.GetComponentInChildren<PlayerPickup>().heldObj != null)
        {
            GameObject holdItem = other.gameObject.GetComponentInChildren<PlayerPickup>().heldObj;
            if (holdItem.GetComponent<PickUp>().type == pickUpType.ice)
            {
                AddBlock();
                Destroy(holdItem);
                holdItem = null;
                // Doubles the carrier's speed once the ice is consumed, as Bridge does for wood.
                other.gameObject.GetComponent<PlayerController>().speed *= 2;
            }
        }
    }

    public void AddBlock()
    {
        if (!finished)
        {
            sc.placedIcePlay();
            blocks[cBlocks].gameObject.SetActive(true);
            cBlocks += 1;

            // With 4 blocks, the fourth delivery makes cBlocks 4 and sets finished.
            if (cBlocks == totalBlocks)
            {
                finished = true;
            }

        }
    }

    public void removeBlock()
    {
        if (cBlocks > 0)
        {
            cBlocks -= 1;

            blocks[cBlocks].gameObject.SetActive(false);


        }

    }

    public GameObject getLastBlock()
    {
        // Needs at least one visible block.
        return blocks[cBlocks - 1].gameObject;

    }
    void Update()
    {
        if(finished)
        {
            wTime += Time.deltaTime;
            // After 0.75 s, win is called every frame; it only re-sets the same flags, panels and
            // text.
            if (wTime > 0.75)
            {
                gc.win();
            }
        }
    }
}
