/*
 * Loads a scene asynchronously while showing a loading canvas whose slider tracks the load
 * percentage. Before returning to "MainMenu", it resets the PlayerManager and destroys its object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LoadingScreen : MonoBehaviour 
{

    public Canvas loadingCanvas;
    public Slider loadingSlider;

    public void LoadScene(string sceneName)
    {
        if (sceneName == "MainMenu")
        {
            // If no PlayerManager exists, calling ResetPlayers on the missing object throws; the
            // catch logs this and the menu still loads.
            try
            {
                PlayerManager p = FindObjectOfType<PlayerManager>();
                p.ResetPlayers();
                Destroy(p.gameObject);
            }
            catch
            {
                Debug.Log("Couldn't find PlayerManager, skipping action.");
            }
            StartCoroutine(DisplayLoadingScreen(sceneName));
        }
        else
        {
            StartCoroutine(DisplayLoadingScreen(sceneName));
        }
    }

    IEnumerator DisplayLoadingScreen(string sceneName)
    {
        loadingCanvas.enabled = true;

        AsyncOperation async = SceneManager.LoadSceneAsync(sceneName);

        while (!async.isDone)
        {
            int loadProgress = (int)(async.progress * 100);
            loadingSlider.value = loadProgress;
            yield return null;
        }
    }
}
