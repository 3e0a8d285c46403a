/*
 * Pauses and resumes the game with Escape or with buttons by setting Time.timeScale and showing
 * the pause canvas. It also swaps the button panel for the rules or options panel. Leaving for the
 * main menu closes the database and restores time before the scene loads.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseMenu : MonoBehaviour
{
    public LoadingScreen loadingScreen;
    public Canvas PauseCanvas;
    public GameObject rulesPanel;
    public GameObject optionsPanel;
    public GameObject buttonsPanel;

    private bool isPaused;
    private Database database;
    
    private void Start()
    {
        // The first Database found in the scene; BackToMainMenu needs it.
        database = FindObjectOfType<Database>().GetComponent<Database>();
        PauseCanvas.enabled = false;
        rulesPanel.SetActive(false);
        optionsPanel.SetActive(false);
        isPaused = false;
    }

    private void Update()
    {
        // Update still runs at a time scale of 0, so Escape can also unpause.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (!isPaused)
            {
                PauseGame();
            }
            else
            {
                UnpauseGame();
            }
        }
    }

    public void PauseGame()
    {
        Time.timeScale = 0;
        isPaused = true;
        PauseCanvas.enabled = true;
    }

    public void UnpauseGame()
    {
        Time.timeScale = 1f;
        isPaused = false;
        PauseCanvas.enabled = false;
    }

    public void BackToMainMenu(string levelName)
    {
        database.CloseDatabase();
        // Time scale carries over between scenes, so it is reset before loading to keep the next
        // scene from starting frozen.
        Time.timeScale = 1f;
        loadingScreen.LoadScene(levelName);
        Destroy(GameObject.Find("PlayerManager"));
    }

    public void ShowRules()
    {
        rulesPanel.SetActive(true);
        buttonsPanel.SetActive(false);
    }

    public void CloseRules()
    {
        rulesPanel.SetActive(false);
        buttonsPanel.SetActive(true);
    }

    public void ShowHideOptions(bool show)
    {
        optionsPanel.SetActive(show);
        buttonsPanel.SetActive(!show);
    }
}
