/*
 * Sets up and rotates the turn order for up to four players. Awake finds the objects named Player1
 * to Player4, reads the player count from PlayerManager, shows that many and places them at spawn
 * points. It then takes the starting player from DiceThrowScript_PlayerOrder and copies that
 * player's name, profession, extra profession and piece colour into the active fields shown in the
 * UI. SwitchPlayers passes the turn to the next player, wrapping back to player 1, unless an extra
 * throw is pending. UpdateProfessions re-reads all player data from PlayerManager.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayerController : MonoBehaviour
{
    public Text playerName_Text;
    public Text playerProf_Text;
    public Text playerProfExtra_Text;

    public Transform spawnPointP1;
    public Transform spawnPointP2;
    public Transform spawnPointP3;
    public Transform spawnPointP4;

    /// <summary>
    /// Static and filled in Awake; the active player is compared against these by reference to find
    /// whose turn it is.
    /// </summary>
    public static GameObject player1;
    public static GameObject player2;
    public static GameObject player3;
    public static GameObject player4;
    public GameObject activePlayer;

    private string player1_name;
    private string player2_name;
    private string player3_name;
    private string player4_name;
    [SerializeField]
    public static string activePlayer_Name;

    private string player1_prof;
    private string player2_prof;
    private string player3_prof;
    private string player4_prof;
    public static string activeProf;

    /// <summary>
    /// Only UpdateProfessions fills these, so they stay null until it first runs.
    /// </summary>
    private string player1_profExtra;
    private string player2_profExtra;
    private string player3_profExtra;
    private string player4_profExtra;
    [SerializeField]
    public string activeProfExtra;
    public bool activeHasExtraProf;

    public Image playerPiece;
    public Color player1_PlayerPiece;
    public Color player2_PlayerPiece;
    public Color player3_PlayerPiece;
    public Color player4_PlayerPiece;
    public Color active_PlayerPiece;

    /// <summary>
    /// Copied from PlayerManager in Awake; it decides how many players are shown and where the turn
    /// wraps.
    /// </summary>
    private int playerCount;

    private static PlayerController _instance;

    public PlayerIngameProfesionIcons playerIcons;
    public string activeTag;
    public string inactiveTag;

    /// <summary>
    /// Finds the controller on first use and caches it; if none exists it returns null and searches
    /// again on the next call.
    /// </summary>
    public static PlayerController instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<PlayerController>();
            }
            return _instance;
        }
    }

    private void Awake()
    {
        // GameObject.Find only returns active objects, so all four players must be active in the
        // scene when Awake runs; SpawnPlayers hides the unused ones afterwards.
        player1 = GameObject.Find("Player1");
        player2 = GameObject.Find("Player2");
        player3 = GameObject.Find("Player3");
        player4 = GameObject.Find("Player4");

        // Requires playerIcons to be assigned in the inspector, since GetComponent is called on
        // it.
        playerIcons = playerIcons.GetComponent<PlayerIngameProfesionIcons>();

        playerCount = PlayerManager.instance.player_Count;
        // The count must be read before spawning, because SpawnPlayers switches on it.
        SpawnPlayers();

        // A starting number outside 1 to 4 leaves activePlayer unset, and the UI shows empty
        // values. The extra-profession fields have not been filled yet, so activeProfExtra is null
        // until UpdateProfessions runs.
        switch (DiceThrowScript_PlayerOrder.setActivePlayer)
        {
            case 1:
                activePlayer = player1;
                activeProf = player1_prof;
                activePlayer_Name = player1_name;
                activeProfExtra = player1_profExtra;
                active_PlayerPiece = player1_PlayerPiece;
                activeHasExtraProf = PlayerManager.instance.player1_HasExtra;
                break;
            case 2:
                activePlayer = player2;
                activeProf = player2_prof;
                activePlayer_Name = player2_name;
                activeProfExtra = player2_profExtra;
                active_PlayerPiece = player2_PlayerPiece;
                activeHasExtraProf = PlayerManager.instance.player2_HasExtra;
                break;
            case 3:
                activePlayer = player3;
                activeProf = player3_prof;
                activePlayer_Name = player3_name;
                activeProfExtra = player3_profExtra;
                active_PlayerPiece = player3_PlayerPiece;
                activeHasExtraProf = PlayerManager.instance.player3_HasExtra;
                break;
            case 4:
                activePlayer = player4;
                activeProf = player4_prof;
                activePlayer_Name = player4_name;
                activeProfExtra = player4_profExtra;
                active_PlayerPiece = player4_PlayerPiece;
                activeHasExtraProf = PlayerManager.instance.player4_HasExtra;
                break;
        }
        UpdateUI();
    }

    private void UpdateUI()
    {
        playerName_Text.text = activePlayer_Name;
        playerProf_Text.text = activeProf;
        playerProfExtra_Text.text = activeProfExtra;
        playerPiece.color = active_PlayerPiece;
    }

    /// <summary>
    /// For a count n, activates players 1 to n, copies their name and profession, and moves them to
    /// their spawn points; the rest are deactivated. With a count of 3, player4 is hidden and its
    /// name and profession stay null. Counts outside 1 to 4 change nothing.
    /// </summary>
    private void SpawnPlayers()
    {
        switch (playerCount)
        {
            case 1:
                player1.SetActive(true);
                player2.SetActive(false);
                player3.SetActive(false);
                player4.SetActive(false);
                player1_prof = PlayerManager.instance.player1_Profession;
                player1_name = PlayerManager.instance.player1_Name;
                player1.transform.position = spawnPointP1.position;
                break;
            case 2:
                player1.SetActive(true);
                player2.SetActive(true);
                player3.SetActive(false);
                player4.SetActive(false);
                player1_prof = PlayerManager.instance.player1_Profession;
                player1_name = PlayerManager.instance.player1_Name;
                player2_prof = PlayerManager.instance.player2_Profession;
                player2_name = PlayerManager.instance.player2_Name;
                player1.transform.position = spawnPointP1.position;
                player2.transform.position = spawnPointP2.position;
                break;
            case 3:
                player1.SetActive(true);
                player2.SetActive(true);
                player3.SetActive(true);
                player4.SetActive(false);
                player1_prof = PlayerManager.instance.player1_Profession;
                player1_name = PlayerManager.instance.player1_Name;
                player2_prof = PlayerManager.instance.player2_Profession;
                player2_name = PlayerManager.instance.player2_Name;
                player3_prof = PlayerManager.instance.player3_Profession;
                player3_name = PlayerManager.instance.player3_Name;
                player1.transform.position = spawnPointP1.position;
                player2.transform.position = spawnPointP2.position;
                player3.transform.position = spawnPointP3.position;
                break;
            case 4:
                player1.SetActive(true);
                player2.SetActive(true);
                player3.SetActive(true);
                player4.SetActive(true);
                player1_prof = PlayerManager.instance.player1_Profession;
                player1_name = PlayerManager.instance.player1_Name;
                player2_prof = PlayerManager.instance.player2_Profession;
                player2_name = PlayerManager.instance.player2_Name;
                player3_prof = PlayerManager.instance.player3_Profession;
                player3_name = PlayerManager.instance.player3_Name;
                player4_prof = PlayerManager.instance.player4_Profession;
                player4_name = PlayerManager.instance.player4_Name;
                player1.transform.position = spawnPointP1.position;
                player2.transform.position = spawnPointP2.position;
                player3.transform.position = spawnPointP3.position;
                player4.transform.position = spawnPointP4.position;
                break;
        }
    }

    /// <summary>
    /// Reads all four players even when fewer are playing, then picks the active player's values by
    /// comparing object references. The active name is not re-read here; it stays as Awake or
    /// SwitchPlayers set it.
    /// </summary>
    public void UpdateProfessions()
    {
        player1_prof = PlayerManager.instance.player1_Profession;
        player1_name = PlayerManager.instance.player1_Name;
        player2_prof = PlayerManager.instance.player2_Profession;
        player2_name = PlayerManager.instance.player2_Name;
        player3_prof = PlayerManager.instance.player3_Profession;
        player3_name = PlayerManager.instance.player3_Name;
        player4_prof = PlayerManager.instance.player4_Profession;
        player4_name = PlayerManager.instance.player4_Name;

        player1_profExtra = PlayerManager.instance.player1_ProfessionExtra;
        player2_profExtra = PlayerManager.instance.player2_ProfessionExtra;
        player3_profExtra = PlayerManager.instance.player3_ProfessionExtra;
        player4_profExtra = PlayerManager.instance.player4_ProfessionExtra;

        if(activePlayer == player1)
        {
            activeProf = player1_prof;
            activeProfExtra = player1_profExtra;
            activeHasExtraProf = PlayerManager.instance.player1_HasExtra;
        }
        else if (activePlayer == player2)
        {
            activeProf = player2_prof;
            activeProfExtra = player2_profExtra;
            activeHasExtraProf = PlayerManager.instance.player2_HasExtra;
        }
        else if (activePlayer == player3)
        {
            activeProf = player3_prof;
            activeProfExtra = player3_profExtra;
            activeHasExtraProf = PlayerManager.instance.player3_HasExtra;
        }
        else if (activePlayer == player4)
        {
            activeProf = player4_prof;
            activeProfExtra = player4_profExtra;
            activeHasExtraProf = PlayerManager.instance.player4_HasExtra;
        }

        // Icons are applied before the text refresh; both read the active fields just set.
        playerIcons.ApplyIcon();
        UpdateUI();
    }

    /// <summary>
    /// During an extra throw the same player keeps the turn, but the UI, professions and dice are
    /// still refreshed below.
    /// </summary>
    public void SwitchPlayers()
    {
        if (DiceThrowScript.extraThrow)
        {
        }

        else
        {
            // The next player depends on the current one and on the count. With 3 players, player2
            // passes to player3 and player3 back to player1; with 1 player, player1 keeps the
            // turn. A pairing not listed, such as player3 active with a count of 2, leaves the
            // active player unchanged.
            if (activePlayer == player1)
            {
                switch (playerCount)
                {
                    case 1:
                        activePlayer = player1;
                        activeProf = player1_prof;
                        activeProfExtra = player1_profExtra;
                        activePlayer_Name = player1_name;
                        active_PlayerPiece = player1_PlayerPiece;
                        break;
                    case 2:
                    case 3:
                    case 4:
                        activePlayer = player2;
                        activeProf = player2_prof;
                        activeProfExtra = player2_profExtra;
                        activePlayer_Name = player2_name;
                        active_PlayerPiece = player2_PlayerPiece;
                        break;
                }
            }
            else if (activePlayer == player2)
            {
                switch (playerCount)
                {
                    case 2:
                        activePlayer = player1;
                        activeProf = player1_prof;
                        activePlayer_Name = player1_name;
                        activeProfExtra = player1_profExtra;
                        active_PlayerPiece = player1_PlayerPiece;
                        break;
                    case 3:
                    case 4:
                        activePlayer = player3;
                        activeProf = player3_prof;
                        activePlayer_Name = player3_name;
                        activeProfExtra = player3_profExtra;
                        active_PlayerPiece = player3_PlayerPiece;
                        break;
                }
            }
            else if (activePlayer == player3)
            {
                switch (playerCount)
                {
                    case 3:
                        activePlayer = player1;
                        activeProf = player1_prof;
                        activePlayer_Name = player1_name;
                        activeProfExtra = player1_profExtra;
                        active_PlayerPiece = player1_PlayerPiece;
                        break;
                    case 4:
                        activePlayer = player4;
                        activeProf = player4_prof;
                        activePlayer_Name = player4_name;
                        activeProfExtra = player4_profExtra;
                        active_PlayerPiece = player4_PlayerPiece;
                        break;
                }
            }
            else if (activePlayer == player4)
            {
                switch (playerCount)
                {
                    case 4:
                        activePlayer = player1;
                        activeProf = player1_prof;
                        activeProfExtra = player1_profExtra;
                        activePlayer_Name = player1_name;
                        active_PlayerPiece = player1_PlayerPiece;
                        break;
                }
            }

            // Clears the previous turn's point message before the next player is announced.
            PointManager.instance.info.text = string.Empty;

            // The next-player message is skipped in a single-player game.
            if (playerCount > 1)
            {
                GameInfoManager.instance.CreateNewMessage("Met " + activePlayer_Name, true);
            }
        }
        // The switch above does not set activeHasExtraProf; UpdateProfessions sets it from
        // PlayerManager and redraws the UI with the fresh values.
        UpdateUI();
        UpdateProfessions();

        // Dice are re-enabled only after the active player is settled, so the next throw belongs
        // to the new player.
        DiceThrowScript.diceEnabled = true;
    }

}
