/*
 * Hands the turn to the next player three seconds after SwitchPlayer is called, through a
 * coroutine that then calls PlayerController.SwitchPlayers.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class SwitchPlayers : MonoBehaviour {

    public PlayerController playerController;

    private int playerCount;
	
	void Start ()
    {
        playerController = playerController.GetComponent<PlayerController>();
        playerCount = PlayerManager.instance.player_Count;
	}

    public void SwitchPlayer()
    {
        StartCoroutine(Switch());
    }

    IEnumerator Switch()
    {
        yield return new WaitForSeconds(3);
        playerController.SwitchPlayers();
    }
}
