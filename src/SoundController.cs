/*
 * Central audio. Start plays menu music in scene 0 and game music in scene 1. Each play method is
 * called by gameplay scripts and fires one randomly chosen AudioSource from the AudioSource
 * components on its GameObject.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SoundController : MonoBehaviour
{
    //Variables
    public AudioSource menuMusic;
    public AudioSource gameMusic;
    public GameObject honk;
    public GameObject bearAggro;
    public GameObject beaverSteal;
    public GameObject beaverScared;
    public GameObject placedWood;
    public GameObject hitTree;
    public GameObject placedIce;
    public GameObject hitIce;
    public GameObject playerHit;
    /// <summary>
    /// Holds the source picked by the latest play call.
    /// </summary>
    AudioSource sound;


    // Start is called before the first frame update
    void Start()
    {
        // Build index 0 is the scene that GameController returns to, and 1 is the scene that
        // StartMenu loads.
        if (SceneManager.GetActiveScene().buildIndex == 0)
        {
            menuMusic.Play();
        }
        if (SceneManager.GetActiveScene().buildIndex == 1)
        {
            gameMusic.Play();
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    [System.Obsolete]
    public void honkPlay()
    {
        // The integer Random.Range excludes its upper bound, so with three attached sources the
        // index is 0, 1 or 2.
        sound = honk.GetComponents<AudioSource>()[Random.Range(0, honk.GetComponents<AudioSource>().Length)];
        sound.Play();
    }
    public void bearAggroPlay()
    {
        // Every effect below follows the same pattern: the owning GameObject's AudioSource
        // components form the pool.
        sound = bearAggro.GetComponents<AudioSource>()[Random.Range(0, bearAggro.GetComponents<AudioSource>().Length)];
        sound.Play();
    }
    public void beaverStealPlay()
    {
        sound = beaverSteal.GetComponents<AudioSource>()[Random.Range(0, beaverSteal.GetComponents<AudioSource>().Length)];
        sound.Play();
    }
    public void beaverScaredPlay()
    {
        sound = beaverScared.GetComponents<AudioSource>()[Random.Range(0, beaverScared.GetComponents<AudioSource>().Length)];
        sound.Play();
    }
    public void placedWoodPlay()
    {
        sound = placedWood.GetComponents<AudioSource>()[Random.Range(0, placedWood.GetComponents<AudioSource>().Length)];
        sound.Play();
    }
    public void hitTreePlay()
    {
        sound = hitTree.GetComponents<AudioSource>()[Random.Range(0, hitTree.GetComponents<AudioSource>().Length)];
        sound.Play();
    }
    public void placedIcePlay()
    {
        sound = placedIce.GetComponents<AudioSource>()[Random.Range(0, placedIce.GetComponents<AudioSource>().Length)];
        sound.Play();
    }
    public void hitIcePlay()
    {
        sound = hitIce.GetComponents<AudioSource>()[Random.Range(0, hitIce.GetComponents<AudioSource>().Length)];
        sound.Play();
    }
    public void playerHitPlay()
    {
        sound = playerHit.GetComponents<AudioSource>()[Random.Range(0, playerHit.GetComponents<AudioSource>().Length)];
        sound.Play();
    }


    
}
