/*
 * Offers the active player a paid extra profession, or lets them decline, and ends the turn either
 * way. ShowCanvas opens the canvas and enables only the buttons of professions still marked
 * available. ChooseProfession checks which of four players is active. If that player has a coin in
 * PointManager, it takes one, records the extra profession in PlayerManager, marks that profession
 * taken for everyone and refreshes PlayerController's professions. Both ChooseProfession and
 * DeclineRequalify finish through EndTurn, which hides the canvas, checks for an extra throw and
 * only then switches players.
 */
using UnityEngine;
using UnityEngine.UI;

public class Requalify : MonoBehaviour
{
    public Canvas requalifyCanvas;
    /// <summary>
    /// One button per profession, in the order of PlayerManager's _professionList.
    /// </summary>
    public Button[] professionButtons;
    public SwitchPlayers switchPlayers;

	// Use this for initialization
	void Start ()
    {
        // Calls GetComponent on the assigned reference, so the field must already be set in the
        // Inspector or this line throws.
        switchPlayers = switchPlayers.GetComponent<SwitchPlayers>();
        requalifyCanvas.enabled = false;
	}

    /// <summary>
    /// Only professions that nobody holds can be chosen.
    /// </summary>
    public void ShowCanvas()
    {
        requalifyCanvas.enabled = true;
        // Button i is paired with profession i, so professionButtons needs at least as many
        // entries as _professionList, or the indexing throws.
        for (int i = 0; i < PlayerManager.instance._professionList.Count; i++)
        {
            professionButtons[i].interactable = PlayerManager.instance._professionList[i].isAvailable;
        }
    }

    /// <summary>
    /// An extra profession costs one volmarini coin, as a donation does. With no coins, only a
    /// message is shown.
    /// </summary>
    public void ChooseProfession(string profession)
    {
        // Stays false when the active player has no coins or matches none of the four players;
        // nothing is then recorded.
        bool hasPaid = false;
        if (PlayerController.instance.activePlayer == PlayerController.player1)
        {
            if (PointManager.p1_volmariniPoints > 0)
            {
                PointManager.p1_volmariniPoints--;
                PlayerManager.instance.player1_ProfessionExtra = profession;
                PlayerManager.instance.player1_HasExtra = true;
                hasPaid = true;
            }
        }
        else if (PlayerController.instance.activePlayer == PlayerController.player2)
        {
            if (PointManager.p2_volmariniPoints > 0)
            {
                PointManager.p2_volmariniPoints--;
                PlayerManager.instance.player2_ProfessionExtra = profession;
                PlayerManager.instance.player2_HasExtra = true;
                hasPaid = true;
            }
        }
        else if (PlayerController.instance.activePlayer == PlayerController.player3)
        {
            if (PointManager.p3_volmariniPoints > 0)
            {
                PointManager.p3_volmariniPoints--;
                PlayerManager.instance.player3_ProfessionExtra = profession;
                PlayerManager.instance.player3_HasExtra = true;
                hasPaid = true;
            }
        }
        else if (PlayerController.instance.activePlayer == PlayerController.player4)
        {
            if (PointManager.p4_volmariniPoints > 0)
            {
                PointManager.p4_volmariniPoints--;
                PlayerManager.instance.player4_ProfessionExtra = profession;
                PlayerManager.instance.player4_HasExtra = true;
                hasPaid = true;
            }
        }

        if (hasPaid)
        {
            TextPopup.instance.SpawnText("-1 Volmarīns", false);
            // Every entry with a matching profession name is marked unavailable, so ShowCanvas
            // disables its button for all players from then on.
            for (int i = 0; i < PlayerManager.instance._professionList.Count; i++)
            {
                if (PlayerManager.instance._professionList[i].profession == profession)
                {
                    PlayerManager.instance._professionList[i].isAvailable = false;
                }
            }
            PlayerController.instance.UpdateProfessions();
        }
        else
        {
            GameInfoManager.instance.CreateNewMessage("Nepietiek volmarīnu!", false);
        }
        // Runs after both outcomes, so a purchase that fails for lack of coins still ends the
        // turn.
        EndTurn();
    }

    public void DeclineRequalify()
    {
        EndTurn();
    }

    /// <summary>
    /// The turn ends the same way whatever was chosen, with the extra-throw check before the switch.
    /// </summary>
    void EndTurn()
    {
        requalifyCanvas.enabled = false;
        DiceThrowScript.CheckForExtraThrow();
        switchPlayers.SwitchPlayer();
    }
}
