/*
 * Runs a die throw that decides which player starts the match, then loads "GameScene_v2". Each
 * player throws a physics die in turn. Update waits until the body rests, GetDiceCount reads the
 * face pointing up, and WaitAndEnable records it, pauses, and passes the turn through
 * SwitchPlayers. After the last player, GetHighestRoll picks the single highest roll and enables
 * the play button. A tie clears every score and restarts from player1. With one player, the throw
 * is skipped and the next scene loads at once.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class DiceThrowScript_PlayerOrder : MonoBehaviour
{

	public ForceMode forceMode;

	public float forceAmount = 10f;
	public float angularTorque = 10f;

	private Rigidbody rb;

	private bool diceIsSleeping = false;
	private bool diceFirstThrow = false;
	private bool diceIsReady = true;
	private bool diceEnabled = true;
	private int diceRolledValue;
    private bool diceIsThrown = false;
	private bool allThrown = false;
	private Color posCol = new Color(0.5f, 0.86f, 0.55f, 1);
	private Color negCol = new Color(0.74f, 0.23f, 0.23f, 1);
	public Button throwButton;
	public Button throwButtonAlt;
	public Button playButton;
	public Canvas loadingCanvas;
	public Slider loadingSlider;

	private string activePlayer;

	// players
	public Text player1_text;
	public Text player2_text;
	public Text player3_text;
	public Text player4_text;

	private string player1 = "player1";
	private string player2 = "player2";
	private string player3 = "player3";
	private string player4 = "player4";

	private int player1_nr = 0;
	private int player2_nr = 0;
	private int player3_nr = 0;
	private int player4_nr = 0;

	/// <summary>
	/// Built fresh in GetHighestRoll from the first playerCount scores, in player order, so an
	/// index i here stands for player i+1.
	/// </summary>
	int[] rolls;
	bool hasDuplicates = false;

	private int doubleCount = 0;

    /// <summary>
    /// 1-based number of the player who starts. It is static so the value survives the scene load
    /// into the game scene.
    /// </summary>
    public static int setActivePlayer = 0;

	private PlayerManager playerManager;
	private int playerCount;

	void Start ()
	{
		// Player names are copied from PlayerManager here, and later turns are told apart by
		// comparing activePlayer against these strings.
		playerCount = PlayerManager.instance.player_Count;
		player1 = PlayerManager.instance.player1_Name;
		player2 = PlayerManager.instance.player2_Name;
		player3 = PlayerManager.instance.player3_Name;
		player4 = PlayerManager.instance.player4_Name;
		if(playerCount == 1)
		{
			setActivePlayer = 1;
			StartCoroutine(DisplayLoadingScreen("GameScene_v2"));
		}
		rb = GetComponent<Rigidbody> ();
		// The limit is raised so the random torque in RollDice can spin the die fast, instead of
		// being capped by the Rigidbody's angular velocity limit.
		rb.maxAngularVelocity = 10000f;
		activePlayer = player1;
		playButton.interactable = false;
		playButton.image.color = negCol;
		GameInfoManager.instance.CreateNewMessage ("Pirmā spēlētāja izloze.", true); 
		GameInfoManager.instance.CreateNewMessage ("Met " + player1 + ".", true);
		switch (playerCount) 
		{
			case 1:
				player1_text.enabled = true;
				player2_text.enabled = false;
				player3_text.enabled = false;
				player4_text.enabled = false;
				player1_text.text = player1 + ": " + player1_nr;
				break;
			case 2:
				player1_text.enabled = true;
				player2_text.enabled = true;
				player3_text.enabled = false;
				player4_text.enabled = false;
				player1_text.text = player1 + ": " + player1_nr;
				player2_text.text = player2 + ": " + player2_nr;
				break;
			case 3:
				player1_text.enabled = true;
				player2_text.enabled = true;
				player3_text.enabled = true;
				player4_text.enabled = false;
				player1_text.text = player1 + ": " + player1_nr;
				player2_text.text = player2 + ": " + player2_nr;
				player3_text.text = player3 + ": " + player3_nr;
				break;
			case 4:
				player1_text.enabled = true;
				player2_text.enabled = true;
				player3_text.enabled = true;
				player4_text.enabled = true;
				player1_text.text = player1 + ": " + player1_nr;
				player2_text.text = player2 + ": " + player2_nr;
				player3_text.text = player3 + ": " + player3_nr;
				player4_text.text = player4 + ": " + player4_nr;
				break;
		}
	}

	public void RollDice()
	{
		// diceFirstThrow lets Update start checking for rest; diceIsSleeping is cleared so that
		// check can fire once for this throw.
		diceFirstThrow = true;
		diceIsSleeping = false;
		if (!diceIsSleeping && diceIsReady && diceEnabled) 
		{
			diceEnabled = false;
			diceIsReady = false;
			// Random.Range(0, 2) on ints gives 0 or 1, so 2*r-1 is -1 or 1; the push is (±1, 0.4,
			// ±1) scaled by forceAmount, a diagonal shove with a small upward lift.
			rb.AddForce ( new Vector3 (2 * Random.Range (0, 2) - 1, 0.4f, 2 * Random.Range (0, 2) - 1) * forceAmount, forceMode);
			// Each torque axis is independently -1 or 1 times angularTorque, so the spin direction
			// is one of eight combinations.
			rb.AddTorque ( new Vector3 (2 * Random.Range(0, 2) - 1, 2 * Random.Range(0, 2) - 1, 2 * Random.Range(0, 2) - 1) * angularTorque, forceMode);
		}
	}

	void Update ()
	{
		// The throw buttons follow diceEnabled, which stays false from a throw until three seconds
		// after it lands, and allThrown, which locks them once a starter is chosen.
		if (diceEnabled && !allThrown) 
		{
			throwButton.interactable = true;
			throwButtonAlt.interactable = true;
			throwButton.image.color = posCol;
		} 
		else 
		{
			throwButton.interactable = false;
			throwButtonAlt.interactable = false;
			throwButton.image.color = negCol;
		}
		// A throw counts as finished only when velocity is exactly zero and physics reports the
		// body asleep. diceIsSleeping keeps GetDiceCount from running again before the next
		// RollDice.
		if (rb.velocity == Vector3.zero && !diceIsSleeping && diceFirstThrow) 
		{
			if (rb.IsSleeping ())
			{
				diceIsSleeping = true;
				diceIsReady = true;
				diceIsThrown = true;
				GetDiceCount ();
			}
		} 
		else 
		{
			diceIsThrown = false;
		}
	}

	void GetDiceCount()
	{
		// A dot product above 0.99 means that local axis points within about 8 degrees of world
		// up. Opposite faces pair to 7: forward 1/6, right 2/5, up 3/4.
		float checkRollProcFW = Vector3.Dot (transform.forward, Vector3.up);
		if (checkRollProcFW > 0.99f) 
		{
			diceRolledValue = 1;
		}
		if (checkRollProcFW < -0.99f) 
		{
			diceRolledValue = 6;
		}
		float checkRollProcRT = Vector3.Dot (transform.right, Vector3.up);
		if (checkRollProcRT > 0.99f) 
		{
			diceRolledValue = 2;
		}
		if (checkRollProcRT < -0.99f) 
		{
			diceRolledValue = 5;
		}
		float checkRollProcUP = Vector3.Dot (transform.up, Vector3.up);
		if (checkRollProcUP > 0.99f) 
		{
			diceRolledValue = 3;
		}
		if (checkRollProcUP < -0.99f) 
		{
			diceRolledValue = 4;
		}
		// If the die rests tilted so no axis passes the threshold, diceRolledValue keeps the value
		// from the previous throw.
		StartCoroutine (WaitAndEnable ());
	}

	IEnumerator WaitAndEnable()
	{
		AddPoints ();
		// The score stays on screen for three seconds before the turn passes; the throw buttons
		// remain disabled meanwhile because diceEnabled is still false.
		yield return new WaitForSeconds(3);
		diceEnabled = true;
		this.SwitchPlayers ();
	}

	public void AddPoints()
	{
		if (activePlayer == player1) 
		{
			player1_nr = diceRolledValue;
			player1_text.text = player1 + ": " + player1_nr;
		} 
		else if (activePlayer == player2) 
		{
			player2_nr = diceRolledValue;
			player2_text.text = player2 + ": " + player2_nr;
		} 
		else if (activePlayer == player3) 
		{
			player3_nr = diceRolledValue;
			player3_text.text = player3 + ": " + player3_nr;
		} 
		else 
		{
			player4_nr = diceRolledValue;
			player4_text.text = player4 + ": " + player4_nr;
		}
	}

	void ResetPoints()
	{
		player1_nr = 0;
		player1_text.text = player1 + ": " + player1_nr;
		player2_nr = 0;
		player2_text.text = player2 + ": " + player2_nr;
		player3_nr = 0;
		player3_text.text = player3 + ": " + player3_nr;
		player4_nr = 0;
		player4_text.text = player4 + ": " + player4_nr;
	}

	public void SwitchPlayers()
	{
		// Turns advance player1 → player2 → player3 → player4, stopping at playerCount. After the
		// last player, activePlayer is left unchanged and GetHighestRoll decides the outcome.
		if (playerCount > 1) 
		{
			if (activePlayer == player1) 
			{
				if (playerCount >= 2) 
				{
					GameInfoManager.instance.CreateNewMessage ("Met " + player2 + ".", true);
					activePlayer = player2;
				}
			} 
			else if (activePlayer == player2) 
			{
				switch (playerCount) 
				{
					case 2:
					GetHighestRoll ();
					break;
					case 3:
					case 4:
					GameInfoManager.instance.CreateNewMessage ("Met " + player3 + ".", true); 
					activePlayer = player3;
					break;
				}
			} 
			else if (activePlayer == player3) 
			{
				switch (playerCount) 
				{
					case 3:
					GetHighestRoll ();
					break;
					case 4:
					GameInfoManager.instance.CreateNewMessage ("Met " + player4 + ".", true); 
					activePlayer = player4;
					break;
				}
			} 
			else if (activePlayer == player4) 
			{
				GetHighestRoll ();
			}
		}
		else
		{
			setActivePlayer = 1;
			StartCoroutine(DisplayLoadingScreen("GameScene_v2"));
		}
	}

	void EnablePlayButton()
	{
		playButton.image.color = posCol;
		throwButton.image.color = negCol;
		playButton.interactable = true;
		throwButton.interactable = false;
		allThrown = true;
	}

	void GetHighestRoll()
	{
		switch (playerCount) 
		{
			case 2:
				rolls = new int[] {player1_nr, player2_nr};
			break;
			case 3:
				rolls = new int[] {player1_nr, player2_nr, player3_nr};
			break;
			case 4:
				rolls = new int[] {player1_nr, player2_nr, player3_nr, player4_nr};
			break;
		}
		// idx is the first position holding the maximum. doubles counts how many positions hold
		// it. For example, {3,5,2} gives max 5, idx 1, doubles 1, so player2 starts. {4,6,6} gives
		// doubles 2, which is a tie.
		int max = rolls.Max ();
		int idx = rolls.ToList().IndexOf(max);
		List<int> msgList = new List<int> ();
		int doubles = 0;
		for (int i = 0; i <= rolls.Length - 1; i++) 
		{	
			try
			{
				if (rolls [i] == max) 
				{
					doubles++;
					msgList.Add (i);
				}
			}
			catch(System.Exception ex)
			{
				Debug.Log (ex);
			}
		}
		if (doubles >= 2) 
		{
			hasDuplicates = true;
		} 
		else 
		{
			hasDuplicates = false;
		}
		if (!hasDuplicates) 
		{
			switch (idx) 
			{
				case 0:
					setActivePlayer = 1;
					GameInfoManager.instance.CreateNewMessage ("Spēli sāks " + player1 + ". Varat sākt spēlēt!", true);
					break;
				case 1:
					setActivePlayer = 2;
					GameInfoManager.instance.CreateNewMessage ("Spēli sāks " + player2 + ". Varat sākt spēlēt!", true);
					break;
				case 2:
					setActivePlayer = 3;
					GameInfoManager.instance.CreateNewMessage ("Spēli sāks " + player3 + ". Varat sākt spēlēt!", true);
					break;
				case 3:
					setActivePlayer = 4;
					GameInfoManager.instance.CreateNewMessage ("Spēli sāks " + player4 + ". Varat sākt spēlēt!", true);
					break;
			}
			EnablePlayButton ();
		} 
		else 
		{
			// On a tie, everyone throws again from player1, not just the tied players.
			ResetPoints ();
			GameInfoManager.instance.CreateNewMessage ("Jāmet vēlreiz! Met " + player1 + ".", true);
			activePlayer = player1;
		}
	}

	string ListToString(List<int> list)
	{
		string listString = string.Empty;
		foreach (int val in list)
		{
			listString += val + "  ";
		}
		return listString;
	}

	public void LoadLevel(string levelName)
    {
		StartCoroutine(DisplayLoadingScreen(levelName));
	}

	IEnumerator DisplayLoadingScreen(string levelName)
    {
		loadingCanvas.enabled = true;
		AsyncOperation async = SceneManager.LoadSceneAsync(levelName);
		while (!async.isDone) 
		{
			// Progress runs from 0 to 1 and is scaled to a whole percentage for the slider, so
			// 0.45 becomes 45; the loop updates it once per frame until loading completes.
			int loadProgress = (int)(async.progress * 100);
			loadingSlider.value = loadProgress;
			yield return null;
		}
	}
		
	IEnumerator Wait()
	{
		yield return new WaitForSeconds(1);
		StartCoroutine(DisplayLoadingScreen("GameScene_v2"));
	}
}
