using UnityEngine;

public class DeathPlane : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerEnter(Collider other)
    {
        //Respawn pickups
        if(other.gameObject.CompareTag("Pickup"))
        {
            // Only ice pickups go back to their start position; a pickup of any other type that
            // falls in stays where it landed.
            if(other.GetComponent<PickUp>().type == pickUpType.ice)
                other.transform.position = other.GetComponent<PickUp>().startPosition;
        }
        //Destroy enemies
        if (other.gameObject.CompareTag("Bear"))
        {
            Destroy(other.gameObject);
        }
        if (other.gameObject.CompareTag("Beaver"))
        {
            Destroy(other.gameObject);
        }
        //Respawn player
        if(other.gameObject.CompareTag("Player"))
        {
            // Only the position is reset, so the player keeps whatever velocity it had when it
            // touched the plane.
            other.gameObject.transform.position = other.gameObject.GetComponent<PlayerController>().startPos;
        }
    }
}
