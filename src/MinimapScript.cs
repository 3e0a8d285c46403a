/*
 * Slides the minimap panel between two anchor positions and switches the minimap camera on or off
 * with it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MinimapScript : MonoBehaviour
{    
    public GameObject minimapObject;
    public Transform openPos, closedPos;
    GameObject minimapCam;
    bool isShowing;

    void Awake()
    {        
        // Looked up in Awake, before Start deactivates it, because a tag search does not find
        // inactive objects.
        minimapCam = GameObject.FindGameObjectWithTag("MinimapCam");
    }

    // Use this for initialization
    void Start ()
    {
        // isShowing true stands for the closed state with the camera off, so the first
        // ToggleMinimap call opens the panel.
        isShowing = true;
        minimapCam.SetActive(false);
    }

    // Called from Canvas, toggle minimap display
    public void ToggleMinimap()
    {
        isShowing = !isShowing;
        SetDestination();
    }

    void SetDestination()
    {
        if (isShowing == true)
        {
            minimapCam.SetActive(false);
            StartCoroutine(Move(transform.position, closedPos.position, 0.75f));
        }
        else if (isShowing == false)
        {
            minimapCam.SetActive(true);
            StartCoroutine(Move(transform.position, openPos.position, 0.75f));
        }
    }

    IEnumerator Move(Vector3 from, Vector3 to, float overTime)
    {
        float startTime = Time.time;
        while (Time.time < startTime + overTime)
        {
            // The fraction grows from 0 to 1 over overTime; at 0.375 s of 0.75 s the panel is
            // halfway, and the assignment after the loop lands exactly on the target.
            transform.position = Vector3.Lerp(from, to, (Time.time - startTime)/overTime);
            yield return null;
        }
        transform.position = to;
    }
}
