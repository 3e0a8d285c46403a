using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each press of Space creates a new copy of myGameObject.
/// </summary>
public class SpawnText : MonoBehaviour {

	public GameObject myGameObject;

	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown(KeyCode.Space))
		{
			Instantiate(myGameObject);
		}
	}
}
