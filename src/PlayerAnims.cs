using UnityEngine;

public class PlayerAnims : MonoBehaviour
{
    private Animator playerAnim;
    // Start is called before the first frame update
    void Start()
    {
        playerAnim = gameObject.GetComponent<Animator>();
    }

    /// <summary>
    /// Clears the QuakNow trigger so a quack does not play again.
    /// </summary>
    public void AnimReset()
    {
        playerAnim.ResetTrigger("QuakNow");
    }
}
