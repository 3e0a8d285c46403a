using UnityEngine;

public class LookAtCamera : MonoBehaviour
{
    public Vector3 offset;
	// Use this for initialization
	void Start ()
	{
	    
	}
	
	// Update is called once per frame
	void Update ()
	{
	    transform.position = transform.parent.transform.position + offset;
        // Matches the main camera's rotation, so it always faces the view; requires a parent.
        transform.rotation = Camera.main.transform.rotation;
	}
}
