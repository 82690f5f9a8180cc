/*
 * While the unpaused player stays inside this child trigger, it turns the parent enemy toward the
 * player and moves it there at speed units per second.
 */
using UnityEngine;

public class EnemyFollow : MonoBehaviour
{
    public float speed;
    private GameController gc;

    // Start is called before the first frame update
    void Start()
    {
        gc = GameObject.Find("Controller").GetComponent<GameController>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void OnTriggerStay(Collider other)
    {
        if(!gc.isPaused)
        {
            if (other.gameObject.CompareTag("Player"))
            {
                // The target uses this object's own height, so the chase stays level and ignores
                // the player's vertical position.
                Vector3 desiredPoint = new Vector3(other.transform.position.x, gameObject.transform.position.y, other.transform.position.z);
                gameObject.transform.parent.transform.LookAt(new Vector3(other.transform.position.x, gameObject.transform.position.y, other.transform.position.z));
                gameObject.transform.parent.transform.position = Vector3.MoveTowards(gameObject.transform.parent.transform.position, desiredPoint, speed * Time.deltaTime);
            }
        }
    }
}
