/*
 * Slides the scoreboard between its open and closed positions when ToggleState flips the state.
 * Start sets the state to true, so the first toggle opens it.
 */
using UnityEngine;
using System.Collections;

public class ToggleScoreboard : MonoBehaviour {

	public Transform openPos;
	public Transform closedPos;

	Animator scoreboardAnimator;

	bool scoreboardState = false;

	// Use this for initialization
	void Start () {
		scoreboardState = true;
	}

	public void ToggleState ()
	{
		scoreboardState = !scoreboardState;
		SetDestination();
	}

	void SetDestination ()
	{
		if (scoreboardState == true) {
			StartCoroutine(Move(this.transform.position, closedPos.position, 0.75f));
		} 
		else if (scoreboardState == false) {
			StartCoroutine(Move(this.transform.position, openPos.position, 0.75f));
		}
	}

	IEnumerator Move(Vector3 from, Vector3 to, float overTime) {
		var startTime = Time.time;
		while (Time.time < startTime + overTime) {
			// At 0.375 s into 0.75 s the panel is halfway. The final assignment lands exactly on
			// the target.
			transform.position = Vector3.Lerp(from, to, (Time.time - startTime) / overTime);
			yield return null;
		}
		transform.position = to;
	}

}
