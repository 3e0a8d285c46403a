using UnityEngine;

public class GameManager : MonoBehaviour
{
	
	// Use this for initialization
	void Start ()
	{
		// Only keeps this object across scene loads.
		DontDestroyOnLoad(this.gameObject);
	}
	
	// Update is called once per frame
	void Update ()
	{
	    
	}
}
