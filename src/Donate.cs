/*
 * Runs the donation prompt: showDonateWindow opens the canvas, and the yes and no buttons close it
 * and end the turn. On yes, the active player among the four trades one volmarini point for two
 * labd points, or gets a message if they have none. Both buttons then call
 * DiceThrowScript.CheckForExtraThrow before SwitchPlayers.SwitchPlayer.
 */
using UnityEngine;
using UnityEngine.UI;

public class Donate : MonoBehaviour
{
    public Canvas donateCanvas;
    public GameObject playerController;
    public PointManager pointManager;
    public SwitchPlayers switchPlayers;

	// Use this for initialization
	void Start ()
    {
        // Replaces the inspector references with the components on their GameObjects, and the
        // canvas stays hidden until showDonateWindow.
        switchPlayers = switchPlayers.GetComponent<SwitchPlayers>();
        pointManager = pointManager.GetComponent<PointManager>();
        donateCanvas.enabled = false;
	}

    public void showDonateWindow()
    {
        donateCanvas.enabled = true;
    }

    public void donateYes()
    {
        // For example, player 3 with 2 volmarini points ends with 1 and gains 2 labd points. With
        // 0, only the message shows and no points change. An active player matching none of the
        // four changes nothing.
        if (PlayerController.instance.activePlayer == PlayerController.player1)
        {
            if(PointManager.p1_volmariniPoints > 0)
            {
                pointManager.PointPopup("Ziedo",1);
                PointManager.p1_volmariniPoints--;
                PointManager.p1_labdPoints += 2;
            }
            else
            {
                GameInfoManager.instance.CreateNewMessage("Nepietiek volmarīnu!",false);
            }
        }
        else if (PlayerController.instance.activePlayer == PlayerController.player2)
        {
            if(PointManager.p2_volmariniPoints > 0)
            {
                pointManager.PointPopup("Ziedo",1);
                PointManager.p2_volmariniPoints--;
                PointManager.p2_labdPoints += 2;
            }
            else
            {
                GameInfoManager.instance.CreateNewMessage("Nepietiek volmarīnu!",false);
            }
        }
        else if (PlayerController.instance.activePlayer == PlayerController.player3)
        {
            if(PointManager.p3_volmariniPoints > 0)
            {
                pointManager.PointPopup("Ziedo",1);
                PointManager.p3_volmariniPoints--;
                PointManager.p3_labdPoints += 2;
            }
            else
            {
                GameInfoManager.instance.CreateNewMessage("Nepietiek volmarīnu!",false);
            }
        }
        else if (PlayerController.instance.activePlayer == PlayerController.player4)
        {
            if(PointManager.p4_volmariniPoints > 0)
            {
                pointManager.PointPopup("Ziedo",1);
                PointManager.p4_volmariniPoints--;
                PointManager.p4_labdPoints += 2;
            }
            else
            {
                GameInfoManager.instance.CreateNewMessage("Nepietiek volmarīnu!",false);
            }
        }

        // Runs whether or not the donation went through, so a refused donation still ends the
        // turn.
        donateCanvas.enabled = false;
        DiceThrowScript.CheckForExtraThrow();
        switchPlayers.SwitchPlayer();
    }

    /// <summary>
    /// Declining skips the transfer but ends the turn the same way as donateYes.
    /// </summary>
    public void donateNo()
    {
        donateCanvas.enabled = false;
        DiceThrowScript.CheckForExtraThrow();
        switchPlayers.SwitchPlayer();
    }
}
