using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows queued messages one at a time on a fading canvas group; messagesToDisplay is the queue,
/// and index 0 is shown.
/// </summary>
public class GameInfoManager : MonoBehaviour {

    Canvas infoCanvas;
    Text infoText;
    GraphicRaycaster gRaycast;
    Image infoImage;
    CanvasGroup infoGroup;
    Messages currentMessage;

    public List<Messages> messagesToDisplay = new List<Messages>();

    /// <summary>
    /// Found in the scene on first access and cached afterwards.
    /// </summary>
    public static GameInfoManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<GameInfoManager>();
            }
            return _instance;
        }
    }
    private static GameInfoManager _instance;
    
    // Use this for initialization
    void Awake ()
    {
        infoCanvas = GetComponent<Canvas>();
        infoText = infoCanvas.GetComponentInChildren<Text>();        
        gRaycast = infoCanvas.GetComponent<GraphicRaycaster>();
        infoGroup = GetComponent<CanvasGroup>();

        // Initially disable raycaster as it blocks the player
        gRaycast.enabled = false;

        // Initially hide info group
        infoGroup.alpha = 0f;
    }

    public void CreateNewMessage(string newMessage, bool autoHide)
    {
        messagesToDisplay.Add(new Messages(newMessage, autoHide));
        // The raycaster is on from a FadeIn until FadeOut finds the queue empty. Meanwhile a new
        // message waits in the queue, and FadeOut shows it next.
        if (!gRaycast.enabled)
            StartCoroutine(FadeIn());
	}

    public void CloseMessage()
    {
        StartCoroutine(FadeOut());        
    }

    void ShowGameInfo(string message)
	{
		
	}
	
	IEnumerator FadeIn()
	{
        gRaycast.enabled = true;
        // Camera view switching stays off from the first fade-in until FadeOut finds the queue
        // empty.
        WowCamera.switchView = false;

        currentMessage = messagesToDisplay[0];

        // Display messages while there ARE messages to display
        if (messagesToDisplay.Count > 0)
        {
            infoText.text = currentMessage.message;
            
            while (infoGroup.alpha < 1.0f)
            {
                // Fade in
                infoGroup.alpha += (3.5f * Time.deltaTime);
                
                yield return new WaitForEndOfFrame();
            }
        }

        // If we need to autohide the message, we start a coroutine for it
        if (currentMessage.autoHide == true)
        {
            // Show message for 5 seconds
            yield return new WaitForSeconds(5.0f);

            StartCoroutine(FadeOut());
        }
        else
        {
            // Or just wait 30 seconds before fading out
            yield return new WaitForSeconds(30.0f);

            StartCoroutine(FadeOut());
        }
	}
	
	IEnumerator FadeOut()
	{            
        while (infoGroup.alpha > 0.0f)
        {
            // Fade out
            infoGroup.alpha -= (3.5f * Time.deltaTime);

            yield return new WaitForEndOfFrame();
        }      
             
        yield return new WaitForEndOfFrame();                
        // The shown message leaves the queue only after it has faded out, so the next FadeIn reads
        // the following message at index 0.
        messagesToDisplay.Remove(currentMessage);
        yield return new WaitForEndOfFrame();

        // If we have more messages to display, FadeIn gets called
        if (messagesToDisplay.Count > 0)
		{
			yield return StartCoroutine(FadeIn());

		}
		else
		{

            gRaycast.enabled = false;
            WowCamera.switchView = true;

		}
	}
	
	IEnumerator Wait(float time)
	{
		yield return new WaitForSeconds(time);
	}
}

/// <summary>
/// Plain data for one queued message.
/// </summary>
public class Messages
{
    public string message;
    public bool autoHide;

    public Messages(string _message, bool _autoHide)
    {
        message = _message;
        autoHide = _autoHide;
    }
}
