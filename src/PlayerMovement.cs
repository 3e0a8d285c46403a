/*
 * Moves whichever of four player pieces is active along a board of tiles, using a NavMeshAgent on
 * each piece to walk it to the tile its position index selects. PlayTurn adds the thrown dice
 * value to the active player's static index and sends its agent off. Update watches that agent;
 * once it is at rest, WaitAndSetHasReachedTile raises the arrival flag and a second later
 * TestForPos applies any jump tile, which clears the flag and sends the agent on again. Reaching
 * index 76 closes the database, shows the finish canvas and loads another scene three seconds
 * later. PlayerController.instance.activePlayer decides which player every method acts on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

/// <summary>
/// Expects player1 to player4, boardPosition, playerController, pointManager, finishCanvas,
/// finishInfoText and loadingScreen to be set in the Inspector, since Start and the later methods
/// dereference them without null checks.
/// </summary>
public class PlayerMovement : MonoBehaviour {

    public GameObject player1;
    public GameObject player2;
    public GameObject player3;
    public GameObject player4;

    /// <summary>
    /// Tile anchors in board order; a position index picks the tile whose transform position the
    /// agent walks to, so the list must hold at least 77 entries because indices go up to 76.
    /// </summary>
    public List<GameObject> boardPosition = new List<GameObject>();

    /// <summary>
    /// Board index of each player, from 0 at the start up to 76 at the finish; static, so other
    /// classes can read them without a reference to this component.
    /// </summary>
    public static int p1_currentPos;
    public static int p2_currentPos;
    public static int p3_currentPos;
    public static int p4_currentPos;
    public int diceValue;
    public int posToMoveTo;

    private string info;

    /// <summary>
    /// Cached in Start from the four player objects, each of which must carry a NavMeshAgent.
    /// </summary>
    private NavMeshAgent p1_agent;
    private NavMeshAgent p2_agent;
    private NavMeshAgent p3_agent;
    private NavMeshAgent p4_agent;

    public PlayerController playerController;
    public PointManager pointManager;
    private Database database;

    public Canvas finishCanvas;
    public Text finishInfoText;
    public LoadingScreen loadingScreen;

    /// <summary>
    /// Seconds between the periodic SetAgentDestination calls in Update; timeLeft counts down from
    /// it and is reset to it after each call.
    /// </summary>
    private float defaultTimeLeft = 2;
    private float timeLeft = 2;

    /// <summary>
    /// Arrival flag for the active player's current move: false while moving, set true by
    /// WaitAndSetHasReachedTile one second after the agent is seen at rest, which ends Update's
    /// arrival check for that tile. PlayTurn and every jump in TestForPos set it false again to
    /// re-arm the check.
    /// </summary>
    public static bool hasReachedTile;
    private bool hasPath;

    private int playerCount;

    /// <summary>
    /// Prepares a new board; PlayTurn and Update rely on the agent and database fields filled here.
    /// </summary>
    void Start()
    {
        playerCount = PlayerManager.instance.player_Count;

        // Re-reads the component from the Inspector reference, so the field must already be
        // assigned or this line throws.
        playerController = playerController.GetComponent<PlayerController>();
        pointManager = pointManager.GetComponent<PointManager>();
        // A Database object must exist in the scene; otherwise FindObjectOfType returns null and
        // the chained GetComponent throws.
        database = FindObjectOfType<Database>().GetComponent<Database>();

        p1_agent = player1.GetComponent<NavMeshAgent>();
        p2_agent = player2.GetComponent<NavMeshAgent>();
        p3_agent = player3.GetComponent<NavMeshAgent>();
        p4_agent = player4.GetComponent<NavMeshAgent>();

        // Static fields keep their values across scene loads, so every new board starts all four
        // pieces back on index 0.
        p1_currentPos = 0;
        p2_currentPos = 0;
        p3_currentPos = 0;
        p4_currentPos = 0;
        diceValue = 0;
        posToMoveTo = 0;

        // The finish screen stays hidden and blank until a player reaches index 76 in PlayTurn.
        finishCanvas.enabled = false;
        finishInfoText.text = string.Empty;
    }

    /// <summary>
    /// Does two independent jobs each frame: a countdown that re-sends the active agent's
    /// destination, and an arrival check for the active player's agent only.
    /// </summary>
    void Update()
    {
        timeLeft -= Time.deltaTime;
        if(timeLeft <= 0)
        {
            // Re-sends the active agent's target every two seconds, so it follows the current
            // index even if that changed after the last call. Example: at 60 frames per second
            // timeLeft drops by about 0.0167 per frame and reaches 0 after about 120 frames.
            SetAgentDestination();
            timeLeft = defaultTimeLeft;
        }

        // Check if player1 has reached tile
        if(PlayerController.instance.activePlayer == player1)
        {
            // Arrival test: skip while the path is still being computed, since remainingDistance
            // is not reliable then; then require the agent to be within its stoppingDistance and
            // either have no path or zero velocity, so a move counts as done only once the piece
            // has come to rest.
            if (!p1_agent.pathPending)
            {
                if (!hasReachedTile)
                {
                    if (p1_agent.remainingDistance <= p1_agent.stoppingDistance)
                    {
                        if (!p1_agent.hasPath || p1_agent.velocity.sqrMagnitude == 0f)
                        {
                            StartCoroutine(WaitAndSetHasReachedTile());
                        }
                    }
                }
            }
        }

        // Check if player2 has reached tile
        else if (PlayerController.instance.activePlayer == player2)
        {
            // The player2 to player4 branches repeat the same test on their own agents; the
            // else-if chain means at most one agent is checked per frame.
            if (!p2_agent.pathPending)
            {
                if (!hasReachedTile)
                {
                    if (p2_agent.remainingDistance <= p2_agent.stoppingDistance)
                    {
                        if (!p2_agent.hasPath || p2_agent.velocity.sqrMagnitude == 0f)
                        {
                            StartCoroutine(WaitAndSetHasReachedTile());
                        }
                    }
                }
            }
        }

        // Check if player3 has reached tile
        else if (PlayerController.instance.activePlayer == player3)
        {
            if (!p3_agent.pathPending)
            {
                if (!hasReachedTile)
                {
                    if (p3_agent.remainingDistance <= p3_agent.stoppingDistance)
                    {
                        if (!p3_agent.hasPath || p3_agent.velocity.sqrMagnitude == 0f)
                        {
                            StartCoroutine(WaitAndSetHasReachedTile());
                        }
                    }
                }
            }
        }

        // Check if player4 has reached tile
        else if (PlayerController.instance.activePlayer == player4)
        {
            if (!p4_agent.pathPending)
            {
                if (!hasReachedTile)
                {
                    if (p4_agent.remainingDistance <= p4_agent.stoppingDistance)
                    {
                        if (!p4_agent.hasPath || p4_agent.velocity.sqrMagnitude == 0f)
                        {
                            StartCoroutine(WaitAndSetHasReachedTile());
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Advances the active player by the rolled value and starts the move. When
    /// DiceThrowScript.diceIsThrown is false no index changes, but the arrival flag is still
    /// cleared and the agent is still sent to its current tile. Example: player2 on 70 rolls 4, the
    /// index becomes 74 and the agent walks to boardPosition[74].
    /// </summary>
    public void PlayTurn()
    {
        // Cleared first so Update's arrival check runs again for this move.
        hasReachedTile = false;

        if (DiceThrowScript.diceIsThrown)
        {
            diceValue = DiceThrowScript.diceRolledValue;

            if (PlayerController.instance.activePlayer == player1)
            {
                
                p1_currentPos = p1_currentPos + diceValue;
                // Landing on or past the last tile clamps the index to 76 and ends the game; for
                // example 73 + 5 = 78 becomes 76, which keeps the index inside boardPosition for
                // SetAgentDestination below.
                if(p1_currentPos >= 76)
                {
                    p1_currentPos = 76;
                    // Closed as soon as a player finishes, before the three-second finish delay
                    // starts.
                    database.CloseDatabase();

                    // The player's name from PlayerManager followed by a fixed message, shown once
                    // WaitAndFinish enables finishCanvas.
                    finishInfoText.text = PlayerManager.instance.player1_Name + " finišēja!";

                    StartCoroutine(WaitAndFinish("FinishScene"));
                }
            }

            else if (PlayerController.instance.activePlayer == player2)
            {
                
                // Same rule as for player1: add the roll, clamp at 76 and start the finish
                // sequence.
                p2_currentPos = p2_currentPos + diceValue;
                if (p2_currentPos >= 76)
                {
                    p2_currentPos = 76;
                    database.CloseDatabase();

                    finishInfoText.text = PlayerManager.instance.player2_Name + " finišēja!";

                    StartCoroutine(WaitAndFinish("FinishScene"));
                }
            }

            else if (PlayerController.instance.activePlayer == player3)
            {
                
                p3_currentPos = p3_currentPos + diceValue;
                if (p3_currentPos >= 76)
                {
                    p3_currentPos = 76;
                    database.CloseDatabase();

                    finishInfoText.text = PlayerManager.instance.player3_Name + " finišēja!";

                    StartCoroutine(WaitAndFinish("FinishScene"));
                }
            }

            else if (PlayerController.instance.activePlayer == player4)
            {
                
                p4_currentPos = p4_currentPos + diceValue;
                if (p4_currentPos >= 76)
                {
                    p4_currentPos = 76;
                    database.CloseDatabase();

                    finishInfoText.text = PlayerManager.instance.player4_Name + " finišēja!";

                    StartCoroutine(WaitAndFinish("FinishScene"));
                }
            }
        }

        // Runs after a finish too, so the finishing piece walks to tile 76 while the three-second
        // finish delay runs.
        SetAgentDestination();
        hasPath = true;
    }

    /// <summary>
    /// Points the active player's agent at the tile its current index selects; the other three
    /// agents keep their last destinations. Called from PlayTurn, from the Update countdown and
    /// from every jump in TestForPos; an index outside boardPosition throws
    /// ArgumentOutOfRangeException.
    /// </summary>
    void SetAgentDestination()
    {
        // StartCoroutine returns straight away, so the destination below is set in this same frame
        // whatever the coroutine waits for.
        StartCoroutine(WaitAndSetHasReachedTileExtra());
        if (PlayerController.instance.activePlayer == player1)
        {
            p1_agent.destination = boardPosition[p1_currentPos].transform.position;
        }

        else if (PlayerController.instance.activePlayer == player2)
        {
            p2_agent.destination = boardPosition[p2_currentPos].transform.position;
        }

        else if (PlayerController.instance.activePlayer == player3)
        {
            
            p3_agent.destination = boardPosition[p3_currentPos].transform.position;
        }

        else if (PlayerController.instance.activePlayer == player4)
        {
            
            p4_agent.destination = boardPosition[p4_currentPos].transform.position;
        }
    }

    /// <summary>
    /// Applies the board's jump tiles to the active player after arrival: ten fixed indices move
    /// the piece forwards or backwards and every other index leaves it alone. The pairs are 5 to 8,
    /// 11 to 10, 22 to 14, 30 to 38, 34 to 26, 43 to 40, 46 to 49, 53 to 47, 64 to 68 and 75 to 71.
    /// No target is itself a jump tile, so a chain stops after one jump: a piece landing on 22 goes
    /// to 14, and when TestForPos runs again at 14 nothing changes.
    /// </summary>
    void TestForPos()
    {
        if (PlayerController.instance.activePlayer == player1)
        {
            switch (p1_currentPos)
            {
                // Each case sets the new index, clears hasReachedTile so Update detects arrival at
                // the new tile, sends the agent there and posts a message naming both tiles
                // through GameInfoManager.
                case 5:
                    p1_currentPos = 8;
                    hasReachedTile = false;

                    SetAgentDestination();
                    GameInfoManager.instance.CreateNewMessage("Ej uz priekšu no 5 uz 8!", true);
                    break;

                case 11:
                    p1_currentPos = 10;
                    hasReachedTile = false;

                    SetAgentDestination();
                    GameInfoManager.instance.CreateNewMessage("Ej atpakaļ no 11 uz 10!", true);
                    break;

                case 22:
                    p1_currentPos = 14;
                    hasReachedTile = false;

                    SetAgentDestination();
                    GameInfoManager.instance.CreateNewMessage("Ej atpakaļ no 22 uz 14!", true);
                    break;

                case 30:
                    p1_currentPos = 38;
                    hasReachedTile = false;

                    SetAgentDestination();
                    GameInfoManager.instance.CreateNewMessage("Ej uz priekšu no 30 uz 38!", true);
                    break;

                case 34:
                    p1_currentPos = 26;
                    hasReachedTile = false;

                    SetAgentDestination();
                    GameInfoManager.instance.CreateNewMessage("Ej atpakaļ no 34 uz 26!", true);
                    break;

                case 43:
                    p1_currentPos = 40;
                    hasReachedTile = false;

                    SetAgentDestination();
                    GameInfoManager.instance.CreateNewMessage("Ej atpakaļ no 43 uz 40!", true);
                    break;

                case 46:
                    p1_currentPos = 49;
                    hasReachedTile = false;

                    SetAgentDestination();
                    GameInfoManager.instance.CreateNewMessage("Ej uz priekšu no 46 uz 49!", true);
                    break;

                case 53:
                    p1_currentPos = 47;
                    hasReachedTile = false;

                    SetAgentDestination();
                    GameInfoManager.instance.CreateNewMessage("Ej atpakaļ no 53 uz 47!", true);
                    break;

                case 64:
                    p1_currentPos = 68;
                    hasReachedTile = false;

                    SetAgentDestination();
                    GameInfoManager.instance.CreateNewMessage("Ej uz priekšu no 64 uz 68!", true);
                    break;

                // Index 75 is the last jump tile, one short of the finish at 76; landing there
                // sends the piece back to 71.
                case 75:
                    p1_currentPos = 71;
                    hasReachedTile = false;

                    SetAgentDestination();
                    GameInfoManager.instance.CreateNewMessage("Ej atpakaļ no 75 uz 71!", true);
                    break;

                default:
                    break;
            }
        }

        else if (PlayerController.instance.activePlayer == player2)
        {
            // Players 2 to 4 use the same ten jumps, so any change to the board layout must be
            // made in all four switches.
            switch (p2_currentPos)
            {
                case 5:
                    p2_currentPos = 8;
                    hasReachedTile = false;

                    SetAgentDestination();
                    GameInfoManager.instance.CreateNewMessage("Ej uz priekšu no 5 uz 8!", true);
                    break;

                case 11:
                    p2_currentPos = 10;
                    hasReachedTile = false;

                    SetAgentDestination();
                    GameInfoManager.instance.CreateNewMessage("Ej atpakaļ no 11 uz 10!", true);
                    break;

                case 22:
                    p2_currentPos = 14;
                    hasReachedTile = false;

                    SetAgentDestination();
                    GameInfoManager.instance.CreateNewMessage("Ej atpakaļ no 22 uz 14!", true);
                    break;

                case 30:
                    p2_currentPos = 38;
                    hasReachedTile = false;

                    SetAgentDestination();
                    GameInfoManager.instance.CreateNewMessage("Ej uz priekšu no 30 uz 38!", true);
                    break;

                case 34:
                    p2_currentPos = 26;
                    hasReachedTile = false;

                    SetAgentDestination();
                    GameInfoManager.instance.CreateNewMessage("Ej atpakaļ no 34 uz 26!", true);
                    break;

                case 43:
                    p2_currentPos = 40;
                    hasReachedTile = false;

                    SetAgentDestination();
                    GameInfoManager.instance.CreateNewMessage("Ej atpakaļ no 43 uz 40!", true);
                    break;

                case 46:
                    p2_currentPos = 49;
                    hasReachedTile = false;

                    SetAgentDestination();
                    GameInfoManager.instance.CreateNewMessage("Ej uz priekšu no 46 uz 49!", true);
                    break;

                case 53:
                    p2_currentPos = 47;
                    hasReachedTile = false;

                    SetAgentDestination();
                    GameInfoManager.instance.CreateNewMessage("Ej atpakaļ no 53 uz 47!", true);
                    break;

                case 64:
                    p2_currentPos = 68;
                    hasReachedTile = false;

                    SetAgentDestination();
                    GameInfoManager.instance.CreateNewMessage("Ej uz priekšu no 64 uz 68!", true);
                    break;

                case 75:
                    p2_currentPos = 71;
                    hasReachedTile = false;

                    SetAgentDestination();
                    GameInfoManager.instance.CreateNewMessage("Ej atpakaļ no 75 uz 71!", true);
                    break;

                default:
                    break;
            }
        }

        else if (PlayerController.instance.activePlayer == player3)
        {
            switch (p3_currentPos)
            {
                case 5:
                    p3_currentPos = 8;
                    hasReachedTile = false;

                    SetAgentDestination();
                    GameInfoManager.instance.CreateNewMessage("Ej uz priekšu no 5 uz 8!", true);
                    break;

                case 11:
                    p3_currentPos = 10;
                    hasReachedTile = false;

                    SetAgentDestination();
                    GameInfoManager.instance.CreateNewMessage("Ej atpakaļ no 11 uz 10!", true);
                    break;

                case 22:
                    p3_currentPos = 14;
                    hasReachedTile = false;

                    SetAgentDestination();
                    GameInfoManager.instance.CreateNewMessage("Ej atpakaļ no 22 uz 14!", true);
                    break;

                case 30:
                    p3_currentPos = 38;
                    hasReachedTile = false;

                    SetAgentDestination();
                    GameInfoManager.instance.CreateNewMessage("Ej uz priekšu no 30 uz 38!", true);
                    break;

                case 34:
                    p3_currentPos = 26;
                    hasReachedTile = false;

                    SetAgentDestination();
                    GameInfoManager.instance.CreateNewMessage("Ej atpakaļ no 34 uz 26!", true);
                    break;

                case 43:
                    p3_currentPos = 40;
                    hasReachedTile = false;

                    SetAgentDestination();
                    GameInfoManager.instance.CreateNewMessage("Ej atpakaļ no 43 uz 40!", true);
                    break;

                case 46:
                    p3_currentPos = 49;
                    hasReachedTile = false;

                    SetAgentDestination();
                    GameInfoManager.instance.CreateNewMessage("Ej uz priekšu no 46 uz 49!", true);
                    break;

                case 53:
                    p3_currentPos = 47;
                    hasReachedTile = false;

                    SetAgentDestination();
                    GameInfoManager.instance.CreateNewMessage("Ej atpakaļ no 53 uz 47!", true);
                    break;

                case 64:
                    p3_currentPos = 68;
                    hasReachedTile = false;

                    SetAgentDestination();
                    GameInfoManager.instance.CreateNewMessage("Ej uz priekšu no 64 uz 68!", true);
                    break;

                case 75:
                    p3_currentPos = 71;
                    hasReachedTile = false;

                    SetAgentDestination();
                    GameInfoManager.instance.CreateNewMessage("Ej atpakaļ no 75 uz 71!", true);
                    break;

                default:
                    break;
            }
        }

        else if (PlayerController.instance.activePlayer == player4)
        {
            switch (p4_currentPos)
            {
                case 5:
                    p4_currentPos = 8;
                    hasReachedTile = false;

                    SetAgentDestination();
                    GameInfoManager.instance.CreateNewMessage("Ej uz priekšu no 5 uz 8!", true);
                    break;

                case 11:
                    p4_currentPos = 10;
                    hasReachedTile = false;

                    SetAgentDestination();
                    GameInfoManager.instance.CreateNewMessage("Ej atpakaļ no 11 uz 10!", true);
                    break;

                case 22:
                    p4_currentPos = 14;
                    hasReachedTile = false;

                    SetAgentDestination();
                    GameInfoManager.instance.CreateNewMessage("Ej atpakaļ no 22 uz 14!", true);
                    break;

                case 30:
                    p4_currentPos = 38;
                    hasReachedTile = false;

                    SetAgentDestination();
                    GameInfoManager.instance.CreateNewMessage("Ej uz priekšu no 30 uz 38!", true);
                    break;

                case 34:
                    p4_currentPos = 26;
                    hasReachedTile = false;

                    SetAgentDestination();
                    GameInfoManager.instance.CreateNewMessage("Ej atpakaļ no 34 uz 26!", true);
                    break;

                case 43:
                    p4_currentPos = 40;
                    hasReachedTile = false;

                    SetAgentDestination();
                    GameInfoManager.instance.CreateNewMessage("Ej atpakaļ no 43 uz 40!", true);
                    break;

                case 46:
                    p4_currentPos = 49;
                    hasReachedTile = false;

                    SetAgentDestination();
                    GameInfoManager.instance.CreateNewMessage("Ej uz priekšu no 46 uz 49!", true);
                    break;

                case 53:
                    p4_currentPos = 47;
                    hasReachedTile = false;

                    SetAgentDestination();
                    GameInfoManager.instance.CreateNewMessage("Ej atpakaļ no 53 uz 47!", true);
                    break;

                case 64:
                    p4_currentPos = 68;
                    hasReachedTile = false;

                    SetAgentDestination();
                    GameInfoManager.instance.CreateNewMessage("Ej uz priekšu no 64 uz 68!", true);
                    break;

                case 75:
                    p4_currentPos = 71;
                    hasReachedTile = false;

                    SetAgentDestination();
                    GameInfoManager.instance.CreateNewMessage("Ej atpakaļ no 75 uz 71!", true);
                    break;

                default:
                    break;
            }
        }
        
    }

    /// <summary>
    /// Arrival sequence started from Update: one second after the agent is seen at rest,
    /// hasReachedTile is set so Update stops starting the sequence for this tile, and one second
    /// after that TestForPos applies any jump. TestForPos reads the active player at that moment,
    /// not when the sequence began.
    /// </summary>
    IEnumerator WaitAndSetHasReachedTile()
    {
        yield return new WaitForSeconds(1);

        hasReachedTile = true;

        yield return new WaitForSeconds(1);
        TestForPos();
    }

    IEnumerator WaitAndSetHasReachedTileExtra()
    {
        yield return new WaitForSeconds(2);
    }

    /// <summary>
    /// Shows the finish canvas at once, then after three seconds asks loadingScreen to load
    /// levelName; PlayTurn passes "FinishScene".
    /// </summary>
    IEnumerator WaitAndFinish(string levelName)
    {
        finishCanvas.enabled = true;
        yield return new WaitForSeconds(3);
        loadingScreen.LoadScene(levelName);
    }
}
