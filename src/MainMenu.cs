/*
 * Drives the main menu: Start shows only the main page, hides the loading canvas and creates an
 * FPS counter if no instantiated copy is found by name, and the Show methods switch which of the
 * three panels is active. StartGame loads a scene asynchronously while the slider tracks progress.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour {

    public GameObject mainMenu, rulesMenu, optionsPanel;
    public Canvas loadingCanvas;
    public Slider loadingSlider;
    public GameObject fpsCounter;

	// Use this for initialization
	void Start () {
        rulesMenu.SetActive(false);
        optionsPanel.SetActive(false);
        mainMenu.SetActive(true);
        // The loading canvas stays hidden until StartGame begins a load.
        loadingCanvas.enabled = false;

        // If FPS counter doesn't exist
        if (GameObject.Find("Canvas_FPSCounter(Clone)") == null)
        {
            // Instantiate it
            Instantiate(fpsCounter);
        }
	}
    // Show rules page
    public void ShowRules()
    {
        rulesMenu.SetActive(true);
        mainMenu.SetActive(false);
        optionsPanel.SetActive(false);
    }
    // Show main page
    public void ShowMain()
    {
        rulesMenu.SetActive(false);
        mainMenu.SetActive(true);
        optionsPanel.SetActive(false);
    }
    // Show options page
    public void ShowOptions()
    {
        rulesMenu.SetActive(false);
        mainMenu.SetActive(false);
        optionsPanel.SetActive(true);
    }
    // Quit game
    public void Quit()
    {
        Application.Quit();
    }
    // Start the game
    public void StartGame(string levelName)
    {
        StartCoroutine(DisplayLoadingScreen(levelName));
    }
    // Display loading screen while loading game
    IEnumerator DisplayLoadingScreen(string levelName)
    {
        loadingCanvas.enabled = true;
        AsyncOperation async = SceneManager.LoadSceneAsync(levelName);
		
        while (!async.isDone)
        {
            // Progress from 0 to 1 is scaled to a whole percent, truncated, so 0.456 becomes 45.
            int loadProgress = (int)(async.progress * 100);
            loadingSlider.value = loadProgress;

            // Waits one frame between slider updates; the loop ends once the load reports done.
            yield return null;
        }   
    }
}
