/*
 * Moves the player from keyboard axes. Update reads input into vel, a jump request and the
 * last-direction vector ld, and FixedUpdate applies them through the Rigidbody. Both skip work
 * while the GameController reports a pause. A positive stun blocks input and movement until Update
 * counts it down. Touching a Bear-tagged object plays a hit sound and puts the player back at its
 * start position.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{

    private GameController gc;
    public float jumpPwr;
    public Rigidbody body;

    public float speed = 10.0f;
    public Vector3 vel = Vector3.zero;

    Vector3 jump;

    // Start is called before the first frame update
    private SoundController sc;
    void Start()
    {
        sc = GameObject.FindGameObjectWithTag("SoundController").GetComponent<SoundController>();
        playerAnim = this.gameObject.transform.GetComponentInChildren<Animator>();
        startPos = this.gameObject.transform.position;
        // The impulse is built once here, so changing jumpPwr after Start does not change jumps.
        jump = new Vector3(0.0f, jumpPwr, 0.0f);
        gc = GameObject.Find("Controller").GetComponent<GameController>();
        ld = vel;
    }

    bool toJump = false;
    public Vector3 ld;
    public float stun;
    public Vector3 startPos;
    public Animator playerAnim;
    // Update is called once per frame
    void Update()
    {
        if (!gc.isPaused)
        {
            if (stun <= 0)
            {

                if (onGround())
                {
                    // Both branches set vel the same way; being grounded only decides whether the
                    // running flag is updated, so the flag keeps its last value while airborne.
                    vel = transform.forward * Input.GetAxis("Vertical");

                    if (vel.magnitude > 0.2f)
                    {
                        playerAnim.SetBool("IsRunning", true);
                    }
                    else
                    {
                        playerAnim.SetBool("IsRunning", false);
                    }
                }
                else
                {
                    vel = transform.forward * Input.GetAxis("Vertical");
                }

                // ld keeps the last nonzero movement made without S or the down arrow held, so
                // stopping or backing up leaves it at the earlier heading.
                if (vel.magnitude != 0 && !Input.GetKey(KeyCode.S) && !Input.GetKey(KeyCode.DownArrow))
                {
                    ld = vel;
                }

                if (Input.GetKey(KeyCode.Space) && onGround())
                {
                    toJump = true;
                }
            }
            else
            {
                stun -= Time.deltaTime;
            }
        }

        
    }

    private void FixedUpdate()
    {
        if (!gc.isPaused)
        {

            if (stun <= 0)
            {
                body.MovePosition(body.position + vel * Time.deltaTime * speed);
                // At full axis the turn rate is speed times 12 degrees per second, e.g. speed 10
                // gives 120, so halving speed also halves turning.
                transform.Rotate(0, Input.GetAxis("Horizontal") * Time.deltaTime * speed * 12, 0);
                if (toJump)
                {
                    body.AddForce(jump, ForceMode.Impulse);
                    toJump = false;
                }
            }
        }
    }

    public bool onGround()
    {
        // Grounded means any collider lies within 0.75 units straight below the transform's
        // position.
        if (Physics.Raycast(transform.position, new Vector3(0.0f, -1.0f, 0.0f), 0.75f))
        {
            return true;
        }
        return false;
    }

    void OnCollisionEnter(Collision collision)
    {
        
        if (collision.gameObject.CompareTag("Bear"))
        {
            Debug.Log("Respawn");
            sc.playerHitPlay();
            transform.position = startPos;
       }
    }
}
