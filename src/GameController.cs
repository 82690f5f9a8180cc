/*
 * Runs the round: a countdown in timeTxt, the isPaused flag that enemies, beavers, spawners and
 * honk input read, and the end screens. Update switches between three states. While playing, the
 * timer runs when unpaused, and Escape, P or Return toggles pause. Once time runs out the round is
 * lost, and after win() it is won; in both end states Return loads scene 0.
 */
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameController : MonoBehaviour
{
    public bool isPaused;
    public GameObject pausePanel;


    public GameObject deathPanel;
    public GameObject winPanel;

    public Text timeTxt;
    public Text winTxt;
    public  int timerInSeconds;
    public float timeIntoGame;
    /// <summary>
    /// Set only by TimerUpdate when the countdown reaches the limit.
    /// </summary>
    bool gameIsOver;
    private bool hasWon;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (!gameIsOver && !hasWon)
        {

            if (!isPaused)
            {
                TimerUpdate();
            }

            // Return acts as a pause key during play and as the back-to-menu key on the end
            // screens.
            if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.P) || Input.GetKeyDown(KeyCode.Return))
            {


                if (!isPaused)
                {
                    isPaused = true;
                    pausePanel.SetActive(true);
                    Debug.Log("Paused");

                }

                else if (isPaused)
                {
                    Unpause();
                }
            }
        }
        else if(gameIsOver && !hasWon)
        {
            isPaused = true;
            deathPanel.SetActive(true);
            timeTxt.transform.parent.gameObject.SetActive(false);
            if(Input.GetKeyDown(KeyCode.Return))
            {
                BackToMenu();
            }
        }
        else if(hasWon)
        {
            if(Input.GetKeyDown(KeyCode.Return))
            {
                BackToMenu(); 
            }
        }
    }

    public void Unpause()
    {
        if (isPaused)
        {
            isPaused = false;
            pausePanel.SetActive(false);
            Debug.Log("Unpaused");
        }
    }

    void TimerUpdate()
    {
        if (timeIntoGame < timerInSeconds)
        {
            timeIntoGame += Time.deltaTime;
            // Shows the time remaining. Example with 150 s total and 30.4 s elapsed: 119.6 s
            // remain, giving minutes 1.99 and seconds 59.6, both floored to "1:59".
            float minutes = (timerInSeconds - timeIntoGame) / 60;
            float seconds = (timerInSeconds - timeIntoGame) % 60;
            timeTxt.text = string.Format("{0:0}:{1:00}", Mathf.Floor(minutes), Mathf.Floor(seconds));
        }

        if (timeIntoGame >= timerInSeconds)
        {
            gameIsOver = true;
        }
    }

    public void BackToMenu()
    {
        SceneManager.LoadScene(0);
    }
    public void win()
    {
        hasWon = true;
        isPaused = true;
        winPanel.SetActive(true);
        deathPanel.SetActive(false);
        timeTxt.transform.parent.gameObject.SetActive(false);
        pausePanel.SetActive(false);
        // The win text shows elapsed time rather than time remaining; hasWon stops TimerUpdate, so
        // this value no longer changes.
        float minutes = timeIntoGame / 60;
        float seconds = timeIntoGame % 60;
        winTxt.text = string.Format("{0:0}:{1:00}", Mathf.Floor(minutes), Mathf.Floor(seconds));
    }
}
