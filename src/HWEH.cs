/*
 * Honk input attached below the player. It tracks one beaver inside its trigger. Pressing F while
 * unpaused sets the player's animator trigger and plays the honk sound, and it calls quacked on
 * the tracked beaver if there is one.
 */
using System.Collections.Generic;
using UnityEngine;

public class HWEH : MonoBehaviour
{
    private List<BeaverMove> beaves = new List<BeaverMove>();
    private PlayerController pc;
    private GameController gc;
    private bool toScreech;
    public GameObject activeBeaver;
    public SoundController sc;

    // Start is called before the first frame update
    void Start()
    {
        sc = GameObject.FindGameObjectWithTag("SoundController").GetComponent<SoundController>();
        pc = gameObject.GetComponentInParent<PlayerController>();
        gc = GameObject.Find("Controller").GetComponent<GameController>();
    }

    // Update is called once per frame
    void Update()
    {
        if (!gc.isPaused && Input.GetKeyDown(KeyCode.F))
        {
            pc.playerAnim.SetTrigger("QuakNow");
            screech();
        }
    }

    void screech()
    {
        
        if(activeBeaver != null)
        {
            // quacked turns the beaver homeward, or destroys it if it is still inside its spawner
            // trigger.
            activeBeaver.GetComponent<BeaverMove>().quacked();
            sc.beaverScaredPlay();
        }
        sc.honkPlay();
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.CompareTag("Beaver"))
        {
            // The first beaver in range is kept and later ones are ignored until it leaves or is
            // destroyed; a destroyed object compares equal to null.
            if(activeBeaver == null)
                activeBeaver = other.gameObject;
        }
    }
    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject.CompareTag("Beaver"))
        {
            // Only the tracked beaver leaving clears the slot.
            if (activeBeaver == other.gameObject)
                activeBeaver = null;
        }
    }
}
