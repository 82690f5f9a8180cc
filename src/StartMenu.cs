/*
 * Keyboard menu for the title scene. activeBtn names the selected button, and the matching
 * highlight object is the one shown. Return or E activates the selection. W/S/A/D or the arrow
 * keys move between buttons, but only while the start panel is visible. On the controls or credits
 * panel, Return or E goes back to the start panel.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class StartMenu : MonoBehaviour
{
    public GameObject startPanel;
    public GameObject controlsPanel;
    public GameObject creditsPanel;
    public GameObject starthl;
    public GameObject controlshl;  
    public GameObject creditshl;
    public GameObject quithl;
   
    /// <summary>
    /// Compared against "Play", "Credits", "Controls" and "Quit"; any other value matches no branch
    /// below.
    /// </summary>
    public string activeBtn = "Play";
    public void StartGame()
    {
        // Scene 1 is the game scene; GameController's BackToMenu loads scene 0.
        SceneManager.LoadScene(1);
    }

    private void Update()
    {
        if(Input.GetKeyDown(KeyCode.Return)||Input.GetKeyDown(KeyCode.E))
        {
            // Opening credits or controls here hides the start panel, so the navigation block
            // below is skipped for the rest of this frame.
            if(startPanel.activeSelf)
            {
                if(activeBtn == "Play")
                {
                    StartGame();
                }
                if (activeBtn == "Credits")
                {
                    ShowCredits();
                }
                if (activeBtn == "Controls")
                {
                    ShowControls();
                }
                if (activeBtn == "Quit")
                {
                    QuitGame();
                }
            }
            else if(controlsPanel.activeSelf || creditsPanel.activeSelf)
            {
                BackToMenu();
            }
        }

        if(startPanel.activeSelf)
        {
            // Down: Play goes to Credits, Credits and Controls both go to Quit, and Quit stays.
            if(Input.GetKeyDown(KeyCode.S)|| Input.GetKeyDown(KeyCode.DownArrow))
            {
                if(activeBtn == "Play")
                {
                    TurnOffHighlights();
                    creditshl.SetActive(true);
                    activeBtn = "Credits";
                }
                else if (activeBtn == "Credits")
                {
                    TurnOffHighlights();
                    quithl.SetActive(true);
                    activeBtn = "Quit";
                }
                else if (activeBtn == "Controls")
                {
                    TurnOffHighlights();
                    quithl.SetActive(true);
                    activeBtn = "Quit";
                }
            }

            // Up: Quit goes to Credits, Credits and Controls both go to Play, and Play stays.
            if (Input.GetKeyDown(KeyCode.W) || Input.GetKeyDown(KeyCode.UpArrow))
            {
                if (activeBtn == "Quit")
                {
                    TurnOffHighlights();
                    creditshl.SetActive(true);
                    activeBtn = "Credits";
                }
                else if (activeBtn == "Credits")
                {
                    TurnOffHighlights();
                    starthl.SetActive(true);
                    activeBtn = "Play";
                }
                else if (activeBtn == "Controls")
                {
                    TurnOffHighlights();
                    starthl.SetActive(true);
                    activeBtn = "Play";
                }
            }

            // Right: Credits goes to Controls and Controls to Quit; Play and Quit stay.
            if(Input.GetKeyDown(KeyCode.D) || Input.GetKeyDown(KeyCode.RightArrow))
            {
                if (activeBtn == "Credits")
                {
                    TurnOffHighlights();
                    controlshl.SetActive(true);
                    activeBtn = "Controls";
                }
                else if (activeBtn == "Controls")
                {
                    TurnOffHighlights();
                    quithl.SetActive(true);
                    activeBtn = "Quit";
                }
            }

            // Left only moves Controls back to Credits.
            if(Input.GetKeyDown(KeyCode.A)|| Input.GetKeyDown(KeyCode.LeftArrow))
            {
             if (activeBtn == "Controls")
                {
                    TurnOffHighlights();
                    creditshl.SetActive(true);
                    activeBtn = "Credits";
                }
            }

        }
    }

    public void QuitGame()
    {
        // Closes a built player; it has no effect in the editor.
        Application.Quit();
    }

    public void BackToMenu()
    {
        startPanel.SetActive(true);
        controlsPanel.SetActive(false);
        creditsPanel.SetActive(false);
    }

    public void ShowCredits()
    {
        startPanel.SetActive(false);
        controlsPanel.SetActive(false);
        creditsPanel.SetActive(true);
    }

    public void ShowControls()
    {
        startPanel.SetActive(false);
        controlsPanel.SetActive(true);
        creditsPanel.SetActive(false);
    }

    void TurnOffHighlights()
    {
        // Clears every highlight so the caller can light exactly one.
        starthl.SetActive(false);
        creditshl.SetActive(false);
        controlshl.SetActive(false);
        quithl.SetActive(false);
    }

}
