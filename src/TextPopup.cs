/*
 * Shows a message on the popup and slides its panel between the canvas position and the end
 * transform while fading it. Start caches components and hides the popup. Each SpawnText call
 * stops the running move, shows the new text at full alpha and starts a fresh move.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TextPopup : MonoBehaviour {

	Canvas popupCanvas;

	Text popupText;

	public GameObject popupPanel;

	CanvasGroup popupGroup;

	Transform start;

	public Transform end;

	// Instance
	private static TextPopup _instance;

	// Creating some properties.
	public static TextPopup instance {
		get {
			if (_instance == null) {
				_instance = FindObjectOfType<TextPopup>();
			}
			return _instance;
		}
	}

	// Use this for initialization
	void Start () {
		popupCanvas = GetComponent<Canvas>();
		popupText = GetComponentInChildren<Text>();
		popupGroup = GetComponent<CanvasGroup>();
		popupText.text = string.Empty;
		start = popupCanvas.transform;
		popupGroup.alpha = 0;
	}

	public void SpawnText (string message, bool addPoints)
	{
		// An earlier popup's move would end first and hide this one.
		StopAllCoroutines();
		popupText.text = message;
		popupGroup.alpha = 1;	// makes sure the text is visible
		if (addPoints == true) {
			// True moves from the canvas position to end, and false moves back.
			StartCoroutine(MoveToTarget(start, end, 1.5f));
		}
		else if (addPoints == false) { 
			StartCoroutine(MoveToTarget(end, start, 1.5f));
		}
	}

	IEnumerator MoveToTarget(Transform _start, Transform _end, float time)  
	{ 
		float i = 0.0f; 
		// With time 1.5 the rate is 0.6 per second, so i passes 1 after about 1.67 s. Alpha falls
		// 0.2 per second, to about 0.67, before being cleared.
		float rate = 0.9f / time; 
		while (i < 1.0f) { 
			i += Time.deltaTime * rate; 
			popupPanel.transform.position = Vector3.Slerp(_start.position, _end.position, i);
			popupGroup.alpha -= 0.2f * Time.deltaTime;
			yield return null; 
		} 
		popupGroup.alpha = 0;
	}

}
