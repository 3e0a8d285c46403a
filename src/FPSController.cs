/*
 * Toggles the Canvas on this object with the backquote key and keeps the object alive across scene
 * loads; Update reapplies the stored flag to the canvas every frame.
 */
using UnityEngine;

public class FPSController : MonoBehaviour
{
	Canvas canvas;
    bool showCanvas;

	// Use this for initialization
	void Start ()
	{
		canvas = GetComponent<Canvas>();
        DontDestroyOnLoad(gameObject);
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (Input.GetKeyDown(KeyCode.BackQuote)) {
			showCanvas = !showCanvas;	
		}
	    ShowHideCanvas();
	}

    void ShowHideCanvas() {
        if (showCanvas == true) {
            canvas.enabled = true;
        } else {
            canvas.enabled = false;
        }
    }
}
