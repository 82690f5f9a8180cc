/*
 * A tree or ice source that drops one wood pickup when the player hits it while airborne. The
 * player bounces back stunned, and the pickup appears one unit above the source.
 */
using UnityEngine;

public class ResourceSource : MonoBehaviour
{
    private GameObject spawnedObj;

    public GameObject wood;

    public bool destroyOnHit;
    private SoundController sc;
    // Start is called before the first frame update
    void Start()
    {
        sc = GameObject.FindGameObjectWithTag("SoundController").GetComponent<SoundController>();
    }
    // Update is called once per frame
    void Update()
    {

    }

    private void OnTriggerEnter(Collider other)
    {
        // spawnedObj blocks further drops until the previous pickup is destroyed, for example when
        // it is delivered to a bridge or igloo.
        if (other.CompareTag("Player") && spawnedObj == null)
        {
            PlayerController player = other.GetComponent<PlayerController>();
            if (!player.onGround() && player.vel.magnitude > 0)
            {
                player.stun = 0.75f;
                // Example: a velocity of (2,0,3) becomes (-2,0,-3), and the impulse becomes
                // (-200,0,-300).
                player.vel = player.vel * -1;
                player.body.AddForce(player.vel * 100, ForceMode.Impulse);


                spawnWood();
            }
        }
    }

    void spawnWood()
    {
        if(destroyOnHit)
        {
            sc.hitIcePlay();
        }
        if(!destroyOnHit)
        {
            sc.hitTreePlay();
        }
        spawnedObj = Instantiate(wood, new Vector3(transform.position.x, transform.position.y+1, transform.position.z), Quaternion.identity);
        if (destroyOnHit)
        {
            Destroy(gameObject);
        }
    }
}
