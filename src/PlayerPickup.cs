/*
 * Lets the player carry one Pickup-tagged object. Trigger contact marks a candidate, E lifts it to
 * heldObjPos as a kinematic trigger child, and E again releases it. Carrying halves the
 * PlayerController's speed and dropping doubles it back.
 */
using UnityEngine;

public enum pickUpType
{
    wood,
    ice
}
public class PlayerPickup : MonoBehaviour
{
    private bool canPickup = false;
    private GameObject pickupObj;
    public GameObject heldObj;
    public Transform heldObjPos;
    private PlayerController pc;

    // Start is called before the first frame update
    void Start()
    {
        pc = gameObject.transform.GetComponentInParent<PlayerController>();
    }

    // Update is called once per frame
    void Update()
    {

        // After a pickup pickupObj is null, so the next E press falls through to the drop branch.
        if (canPickup && pickupObj != null)
        {
            if (Input.GetKeyDown(KeyCode.E) && (heldObj == null))
            {
                toHead();
            }
        } 
        else if (heldObj != null && Input.GetKeyDown(KeyCode.E))
        {
            dropMe();
        }
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.CompareTag("Pickup") && heldObj == null)
        {
            pickupObj = other.gameObject;
            canPickup = true;
        }
    }

    void OnTriggerExit(Collider other)
    {
        // Enter and exit are ignored while holding, so the candidate only changes with empty
        // hands.
        if (other.gameObject.CompareTag("Pickup") && heldObj == null)
        {
            pickupObj = null;
            canPickup = false;
        }
    }

    void toHead()
    {
        // Halving here and doubling in dropMe restore the speed, e.g. 10 becomes 5 then 10, if
        // nothing else changes speed meanwhile.
        pc.speed = pc.speed / 2.0f;
        heldObj = pickupObj;
        pickupObj = null;
        heldObj.GetComponent<Rigidbody>().isKinematic = true;
        heldObj.GetComponent<BoxCollider>().isTrigger = true;
        heldObj.transform.parent = gameObject.transform;
        heldObj.transform.position = heldObjPos.position;
    }

    void dropMe()
    {
        pc.speed = pc.speed * 2.0f;
        heldObj.GetComponent<Rigidbody>().isKinematic = false;
        heldObj.GetComponent<BoxCollider>().isTrigger = false;
        heldObj.transform.parent = null;
        heldObj = null;
    }
}
