/*
 * Works out what happens when the active player's token lands on a board square, and keeps every
 * player's score counters in static fields. Each frame Update checks whether a move has ended and
 * nobody has handled it yet; then it takes the current player's position and finds the one group
 * of square numbers that contains it. Payout, tax, title and bonus squares change the counters
 * right away and hand the turn on with SwitchPlayers. Question, donation and requalification
 * squares only open their own window. The static pointsAdded flag stops a landing from being
 * handled twice, and it is cleared again when the next dice throw starts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PointManager : MonoBehaviour
{

	/// <summary>
	/// Shows who holds the mayor title. Start sets it to the "nobody" text, and each successful
	/// mayor claim in Update replaces it with the winner's name.
	/// </summary>
	public Text mayorTxt;
	/// <summary>
	/// Shows who holds the European commissioner title. Start resets it and a successful
	/// commissioner claim overwrites it, in the same way as mayorTxt.
	/// </summary>
	public Text eiroKomTxt;

	/// <summary>
	/// The score counters are static, one per player (1 to 4) and per category: profession,
	/// Valmiera, volmarins (money), Europe and charity. Being static, they are shared by every
	/// PointManager and other scripts reach them through the class name. They start at zero as C#
	/// defaults and are not reset in Start. In this file only Update changes them.
	/// </summary>
	public static int p1_profPoints;
	public static int p1_valmPoints;
	public static int p1_volmariniPoints;
	public static int p1_eiroPoints;
	public static int p1_labdPoints;
	public static int p2_profPoints;
	public static int p2_valmPoints;
	public static int p2_volmariniPoints;
	public static int p2_eiroPoints;
	public static int p2_labdPoints;
	public static int p3_profPoints;
	public static int p3_valmPoints;
	public static int p3_volmariniPoints;
	public static int p3_eiroPoints;
	public static int p3_labdPoints;
	public static int p4_profPoints;
	public static int p4_valmPoints;
	public static int p4_volmariniPoints;
	public static int p4_eiroPoints;
	public static int p4_labdPoints;

	/// <summary>
	/// Headline label for the square just landed on. InfoUpdate fills it from a fixed set of keys
	/// and clears it for any other key.
	/// </summary>
	public Text info;

	public Canvas profesijasCanvas;

	/// <summary>
	/// Marks the current landing as handled. Update acts on a landing only while this is false, and
	/// every handled square sets it to true. It goes back to false only when a new dice throw is
	/// seen, so each move is processed at most once.
	/// </summary>
	public static bool pointsAdded;

	/// <summary>
	/// Name of the player who last became mayor, or null when nobody has. A later successful claim
	/// by any player simply replaces it, so at most one holder is kept.
	/// </summary>
	public static string mayorPlayer;
	/// <summary>
	/// Name of the current European commissioner, or null. A later successful claim replaces it in
	/// the same way as mayorPlayer.
	/// </summary>
	public static string eiroKomPlayer;

	/// <summary>
	/// True only after landing on a Valmiera, skills or Europe question square. Every other handled
	/// square sets it to false, so it always describes the most recent landing.
	/// </summary>
	public static bool isQuestionTile;

	/// <summary>
	/// Question source. For each question square, generateNumber is called first and
	/// generateQuestion second, both with the same category key ("Valmiera", "Profesija" or
	/// "Eiropa").
	/// </summary>
	public Database databaseQuestions;

	/// <summary>
	/// Opened on donation squares. This class neither changes points there nor switches turns.
	/// </summary>
	public Donate donateScript;

	/// <summary>
	/// Hands the turn to the next player after every square that is settled right away. Start swaps
	/// the reference for the SwitchPlayers component found on the same GameObject.
	/// </summary>
	public SwitchPlayers switchPlayers;

	/// <summary>
	/// Its ShowCanvas is called on requalification squares. As with donations, this class ends its
	/// handling there without switching turns.
	/// </summary>
	public Requalify requalifyScript;

	public GameObject playerController;

	public GameObject textPopup;

	/// <summary>
	/// Rule text for the salary and tax squares, written by SetAlgaTileInfo and SetNodokliTileInfo.
	/// No other square touches it, so it keeps the last rule shown.
	/// </summary>
	public Text tileInfo;

	/// <summary>
	/// Display names copied once from PlayerManager in Start. Update puts them into the title
	/// announcements and stores them in mayorPlayer and eiroKomPlayer.
	/// </summary>
	private string player1Name;
	private string player2Name;
	private string player3Name;
	private string player4Name;

	private static Dictionary<string, int> player1Profesijas;
	private static Dictionary<string, int> player1CurrentProfesijas;

	/// <summary>
	/// Cached scene instance. It stays null until the instance getter first runs.
	/// </summary>
	private static PointManager _instance = null;
	public static PointManager instance
	{
		// Lazy lookup: the first call searches the scene with FindObjectOfType and caches the
		// result, and later calls return the cache. If there are several PointManagers, whichever
		// one Unity finds first is used. If there is none, null is returned and the next call
		// searches again.
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType<PointManager>();
			}
			return _instance;
		}
	}

	/// <summary>
	/// Reads the player names and puts the display into a clean state: empty headline, both title
	/// labels showing "nobody", and both title holders null. PlayerManager.instance has to be ready
	/// by this point, because its names are copied by value here.
	/// </summary>
	void Start()
	{
		player1Name = PlayerManager.instance.player1_Name;
		player2Name = PlayerManager.instance.player2_Name;
		player3Name = PlayerManager.instance.player3_Name;
		player4Name = PlayerManager.instance.player4_Name;
		// GetComponent on the assigned reference fetches the component of that type from the same
		// GameObject. So the Inspector field only needs to point at the right object, and a
		// missing component leaves the field null.
		switchPlayers = switchPlayers.GetComponent<SwitchPlayers>();
		requalifyScript = requalifyScript.GetComponent<Requalify>();
		InfoUpdate("Clear");
		mayorTxt.text = "Neviens no spēlētājiem nav mērs.";
		eiroKomTxt.text = "Neviens no spēlētājiem nav Eiropas komisārs.";
		// The title holders are static, so clearing them here stops a previous play session's
		// holders from carrying over while the application keeps running.
		mayorPlayer = null;
		eiroKomPlayer = null;
	}

	/// <summary>
	/// Writes the salary rule to tileInfo. It only changes the text; the payout itself is
	/// calculated in Update from the player's profession points.
	/// </summary>
	void SetAlgaTileInfo()
	{
		tileInfo.text = "Saņem 1 volmarīnu, ja tev ir  1 profesijas punkts,\n Saņem 3 volmarīnus, ja tev ir 2 profesijas punkti,\n Saņem 4 volmarīnus, ja tev ir 3 un vairāk profesijas punkti. Norādīto volmarīnu daudzumu saņem neatkarīgi no profesiju skaita.";
	}

	/// <summary>
	/// Writes the tax rule to tileInfo. The actual charge, including the charity discount, is
	/// calculated in Update.
	/// </summary>
	void SetNodokliTileInfo()
	{
		tileInfo.text = "Kad apstājies uz lauciņa „Samaksā nodokļus”, tev „pilsētas kasē” jāatdod 2 volmarīni. Ja tev ir vismaz 2 labdarības punkti, saņem nodokļu atlaidi – maksā tikai 1 volmarīnu.";
	}

	/// <summary>
	/// Handles a landing once per move. It runs only when PlayerMovement reports that a tile was
	/// reached and pointsAdded is still false. It then picks the active player's block, and each
	/// block holds the same groups of square numbers. The groups share no numbers, so even though
	/// they are separate if statements, at most one of them fires for a given position. A position
	/// in none of the groups leaves pointsAdded false, so the checks simply run again next frame.
	/// </summary>
	void Update()
	{
		// Both conditions are needed. hasReachedTile stops a square from being handled while the
		// token is still moving, and pointsAdded stops a square that was already handled from
		// being applied again on later frames while the token rests on it.
		if (pointsAdded == false && PlayerMovement.hasReachedTile)
		{
			// The active player is found by comparing against the four PlayerController player
			// references. The positions and counters used inside a block always belong to that
			// player, even after SwitchPlayer has been called part-way through.
			if (PlayerController.instance.activePlayer == PlayerController.player1)
			{
				// Squares with no effect: the landing is marked handled, the extra-throw check
				// runs and the turn passes on, and no counters change.
				if (PlayerMovement.p1_currentPos == 1 || PlayerMovement.p1_currentPos == 9 || PlayerMovement.p1_currentPos == 25 || PlayerMovement.p1_currentPos == 74)
				{
					pointsAdded = true;
					isQuestionTile = false;
					DiceThrowScript.CheckForExtraThrow();
					switchPlayers.SwitchPlayer();
				}

				// Valmiera question squares. A question is generated and the landing is marked
				// handled. The turn is not switched and no points are given in this method.
				if (PlayerMovement.p1_currentPos == 3 || PlayerMovement.p1_currentPos == 16 || PlayerMovement.p1_currentPos == 23 || PlayerMovement.p1_currentPos == 28 || PlayerMovement.p1_currentPos == 33 || PlayerMovement.p1_currentPos == 42 || PlayerMovement.p1_currentPos == 55 || PlayerMovement.p1_currentPos == 66)
				{
					InfoUpdate("Valmiera");
					databaseQuestions.generateNumber("Valmiera");
					databaseQuestions.generateQuestion("Valmiera");
					isQuestionTile = true;
					pointsAdded = true;
				}

				// Skills squares draw their question from the "Profesija" category, while the
				// headline uses the "Prasmes" key.
				if (PlayerMovement.p1_currentPos == 2 || PlayerMovement.p1_currentPos == 4 || PlayerMovement.p1_currentPos == 7 || PlayerMovement.p1_currentPos == 10 || PlayerMovement.p1_currentPos == 13 || PlayerMovement.p1_currentPos == 18 || PlayerMovement.p1_currentPos == 27 || PlayerMovement.p1_currentPos == 35 || PlayerMovement.p1_currentPos == 40 || PlayerMovement.p1_currentPos == 44 || PlayerMovement.p1_currentPos == 50 || PlayerMovement.p1_currentPos == 60 || PlayerMovement.p1_currentPos == 68)
				{
					InfoUpdate("Prasmes");
					databaseQuestions.generateNumber("Profesija");
					databaseQuestions.generateQuestion("Profesija");
					isQuestionTile = true;
					pointsAdded = true;
				}

				// Salary squares: volmarins are added according to profession points, the popup
				// and log message show the same amount, and the turn passes on.
				if (PlayerMovement.p1_currentPos == 6 || PlayerMovement.p1_currentPos == 14 || PlayerMovement.p1_currentPos == 21 || PlayerMovement.p1_currentPos == 37 || PlayerMovement.p1_currentPos == 45 || PlayerMovement.p1_currentPos == 51 || PlayerMovement.p1_currentPos == 58 || PlayerMovement.p1_currentPos == 63 || PlayerMovement.p1_currentPos == 72)
				{
					InfoUpdate("Alga");
					SetAlgaTileInfo();
					isQuestionTile = false;
					// The salary depends on profession points. Exactly 1 point pays 1, exactly 2
					// pay 3, and any other count, such as 3 or 5, falls to the last branch and
					// pays 4. For example, a player with 2 profession points and 5 volmarins ends
					// up with 8.
					if (p1_profPoints == 1)
					{
						p1_volmariniPoints += 1;
						PointPopup("Alga", 1);
						GameInfoManager.instance.CreateNewMessage("Saņem algā 1 volmarīnu par " + p1_profPoints + " profesijas punktu.", false);
						pointsAdded = true;
						switchPlayers.SwitchPlayer();
					}
					else if (p1_profPoints == 2)
					{
						p1_volmariniPoints += 3;
						PointPopup("Alga", 3);
						GameInfoManager.instance.CreateNewMessage("Saņem algā 3 volmarīnus par " + p1_profPoints + " profesijas punktiem.", false);
						pointsAdded = true;
						switchPlayers.SwitchPlayer();
					}
					else
					{
						// The catch-all salary branch. The "4" in the popup and message matches
						// the amount added here, and PointPopup's "Alga" case only has text for
						// the amounts 1, 3 and 4.
						p1_volmariniPoints += 4;
						PointPopup("Alga", 4);
						GameInfoManager.instance.CreateNewMessage("Saņem algā 4 volmarīnus par " + p1_profPoints + " profesijas punktiem.", false);
						pointsAdded = true;
						switchPlayers.SwitchPlayer();
					}
					DiceThrowScript.CheckForExtraThrow();
				}

				// Europe question squares. They follow the same pattern as the Valmiera squares,
				// using the "Eiropa" category.
				if (PlayerMovement.p1_currentPos == 8 || PlayerMovement.p1_currentPos == 12 || PlayerMovement.p1_currentPos == 19 || PlayerMovement.p1_currentPos == 29 || PlayerMovement.p1_currentPos == 39 || PlayerMovement.p1_currentPos == 47 || PlayerMovement.p1_currentPos == 61)
				{
					InfoUpdate("Eiropa");
					databaseQuestions.generateNumber("Eiropa");
					databaseQuestions.generateQuestion("Eiropa");
					isQuestionTile = true;
					pointsAdded = true;
				}

				// Donation squares only open the donation window. No points change here, and the
				// turn and extra-throw checks are not called from this method.
				if (PlayerMovement.p1_currentPos == 15 || PlayerMovement.p1_currentPos == 31 || PlayerMovement.p1_currentPos == 38 || PlayerMovement.p1_currentPos == 54 || PlayerMovement.p1_currentPos == 62 || PlayerMovement.p1_currentPos == 70)
				{
					InfoUpdate("Ziedo");
					donateScript.showDonateWindow();
					pointsAdded = true;
					isQuestionTile = false;
				}

				// Tax squares: volmarins are taken away by the rules below, the balance never goes
				// below zero, and the turn always passes on.
				if (PlayerMovement.p1_currentPos == 17 || PlayerMovement.p1_currentPos == 36 || PlayerMovement.p1_currentPos == 48 || PlayerMovement.p1_currentPos == 59 || PlayerMovement.p1_currentPos == 67 || PlayerMovement.p1_currentPos == 71)
				{
					InfoUpdate("Nodokli");
					SetNodokliTileInfo();
					isQuestionTile = false;
					// A player with no volmarins pays nothing. Inside this check, the three inner
					// branches together cover every case where the balance is positive.
					if (p1_volmariniPoints > 0)
					{
						// With 2 or more charity points the tax is cut to 1 whatever the balance.
						// For example, a balance of 1 with 3 charity points goes down to 0.
						if (p1_labdPoints >= 2)
						{
							p1_volmariniPoints -= 1;
							PointPopup("Nodokli", 1);
							GameInfoManager.instance.CreateNewMessage("Samaksā nodokļos 1 volmarīnu. Saņem nodokļu atlaidi, jo tu esi ziedojis labdarībai.", false);
							pointsAdded = true;
							switchPlayers.SwitchPlayer();
						}
						else if (p1_volmariniPoints >= 2 && p1_labdPoints < 2)
						{
							// Full tax of 2 applies only when there is no discount and enough
							// money. For example, a balance of 5 with 1 charity point goes down to
							// 3.
							p1_volmariniPoints -= 2;
							PointPopup("Nodokli", 2);
							GameInfoManager.instance.CreateNewMessage("Samaksā nodokļos 2 volmarīnus.", false);
							pointsAdded = true;
							switchPlayers.SwitchPlayer();
						}
						else if (p1_volmariniPoints == 1)
						{
							// Without a discount, a balance of exactly 1 can only cover 1. It is
							// taken and the balance reaches 0.
							p1_volmariniPoints -= 1;
							PointPopup("Nodokli", 1);
							GameInfoManager.instance.CreateNewMessage("Samaksā nodokļos 1 volmarīnu.", false);
							pointsAdded = true;
							switchPlayers.SwitchPlayer();
						}
					}
					else
					{
						// A balance of zero skips payment but still marks the landing handled and
						// passes the turn, so the game keeps going.
						pointsAdded = true;
						switchPlayers.SwitchPlayer();
					}
					DiceThrowScript.CheckForExtraThrow();
				}

				// Mayor squares: the title goes to the active player if they meet every threshold.
				// Either way the turn passes on.
				if (PlayerMovement.p1_currentPos == 32 || PlayerMovement.p1_currentPos == 41 || PlayerMovement.p1_currentPos == 52 || PlayerMovement.p1_currentPos == 69)
				{
					InfoUpdate("Mers");
					isQuestionTile = false;
					// All three thresholds must hold: profession at least 3, Valmiera at least 2
					// and charity at least 2. For example, 3/2/1 fails on charity. Landing here
					// again after already holding the title just sets the same values again.
					if (p1_profPoints >= 3 && p1_valmPoints >= 2 && p1_labdPoints >= 2)
					{
						GameInfoManager.instance.CreateNewMessage(player1Name + " kļuva par pilsētas mēru!", false);
						mayorTxt.text = player1Name + " ir mērs!";
						// A successful claim replaces any earlier mayor, so the title moves to the
						// newest qualifier.
						mayorPlayer = player1Name;
						pointsAdded = true;
						switchPlayers.SwitchPlayer();
					}
					else
					{
						GameInfoManager.instance.CreateNewMessage("Nepietiek punktu, lai kļūtu par pilsētas mēru!", false);
						pointsAdded = true;
						switchPlayers.SwitchPlayer();
					}
					DiceThrowScript.CheckForExtraThrow();
				}

				// Commissioner squares use the same thresholds as mayor, except that Europe points
				// replace Valmiera points.
				if (PlayerMovement.p1_currentPos == 57 || PlayerMovement.p1_currentPos == 73)
				{
					InfoUpdate("Komisars");
					isQuestionTile = false;
					if (p1_profPoints >= 3 && p1_eiroPoints >= 2 && p1_labdPoints >= 2)
					{
						GameInfoManager.instance.CreateNewMessage(player1Name + " kļuva par Eiropas komisāru!", false);
						eiroKomTxt.text = player1Name + " ir Eiropas komisārs!";
						eiroKomPlayer = player1Name;
						pointsAdded = true;
						switchPlayers.SwitchPlayer();
					}
					else
					{
						GameInfoManager.instance.CreateNewMessage("Nepietiek punktu, lai kļūtu par Eiropas komisāru!", false);
						pointsAdded = true;
						switchPlayers.SwitchPlayer();
					}
					DiceThrowScript.CheckForExtraThrow();
				}

				// Bonus squares: 24 gives one profession point and 26 gives one Valmiera point,
				// each with a popup and a message. These positions are not in any if group above
				// or below.
				switch (PlayerMovement.p1_currentPos)
                {
					case 24:
						InfoUpdate("Punkti");
						isQuestionTile = false;
						p1_profPoints++;
						PointPopup("ProfesijaRandom", 1);
						GameInfoManager.instance.CreateNewMessage("Tu esi piedalījies tālākizglītības kursos. Saņem 1 profesijas punktu.", false);
						pointsAdded = true;
						DiceThrowScript.CheckForExtraThrow();
						switchPlayers.SwitchPlayer();
						break;
					case 26:
						InfoUpdate("Punkti");
						isQuestionTile = false;
						p1_valmPoints++;
						PointPopup("ValmieraRandom", 1);
						GameInfoManager.instance.CreateNewMessage("Ir pilsētas svētki. Tev tiek dāvināts 1 Valmieras punkts.", false);
						pointsAdded = true;
						DiceThrowScript.CheckForExtraThrow();
						switchPlayers.SwitchPlayer();
						break;
                }

				// Requalification squares show the requalify canvas and mark the landing handled.
				// As with donations, the turn is not switched here.
				if (PlayerMovement.p1_currentPos == 20 || PlayerMovement.p1_currentPos == 49 || PlayerMovement.p1_currentPos == 56 || PlayerMovement.p1_currentPos == 65)
				{
					isQuestionTile = false;
					InfoUpdate("Parkvalifikacija");
					requalifyScript.ShowCanvas();
					pointsAdded = true;
				}
            }

			else if (PlayerController.instance.activePlayer == PlayerController.player2)
			{
				// Player two's block is the same as player one's, but reads p2_currentPos, changes
				// the p2_ counters and announces player2Name.
				if (PlayerMovement.p2_currentPos == 1 || PlayerMovement.p2_currentPos == 9 || PlayerMovement.p2_currentPos == 25 || PlayerMovement.p2_currentPos == 74)
				{
					pointsAdded = true;
					isQuestionTile = false;
					DiceThrowScript.CheckForExtraThrow();
					switchPlayers.SwitchPlayer();
				}

				if (PlayerMovement.p2_currentPos == 3 || PlayerMovement.p2_currentPos == 16 || PlayerMovement.p2_currentPos == 23 || PlayerMovement.p2_currentPos == 28 || PlayerMovement.p2_currentPos == 33 || PlayerMovement.p2_currentPos == 42 || PlayerMovement.p2_currentPos == 55 || PlayerMovement.p2_currentPos == 66)
				{
					InfoUpdate("Valmiera");
					databaseQuestions.generateNumber("Valmiera");
					databaseQuestions.generateQuestion("Valmiera");
					isQuestionTile = true;
					pointsAdded = true;
				}

				if (PlayerMovement.p2_currentPos == 2 || PlayerMovement.p2_currentPos == 4 || PlayerMovement.p2_currentPos == 7 || PlayerMovement.p2_currentPos == 10 || PlayerMovement.p2_currentPos == 13 || PlayerMovement.p2_currentPos == 18 || PlayerMovement.p2_currentPos == 27 || PlayerMovement.p2_currentPos == 35 || PlayerMovement.p2_currentPos == 40 || PlayerMovement.p2_currentPos == 44 || PlayerMovement.p2_currentPos == 50 || PlayerMovement.p2_currentPos == 60 || PlayerMovement.p2_currentPos == 68)
				{
					InfoUpdate("Prasmes");
					databaseQuestions.generateNumber("Profesija");
					databaseQuestions.generateQuestion("Profesija");
					isQuestionTile = true;
					pointsAdded = true;
				}

				if (PlayerMovement.p2_currentPos == 6 || PlayerMovement.p2_currentPos == 14 || PlayerMovement.p2_currentPos == 21 || PlayerMovement.p2_currentPos == 37 || PlayerMovement.p2_currentPos == 45 || PlayerMovement.p2_currentPos == 51 || PlayerMovement.p2_currentPos == 58 || PlayerMovement.p2_currentPos == 63 || PlayerMovement.p2_currentPos == 72)
				{
					InfoUpdate("Alga");
					SetAlgaTileInfo();
					isQuestionTile = false;
					if (p2_profPoints == 1)
					{
						p2_volmariniPoints += 1;
						PointPopup("Alga", 1);
						GameInfoManager.instance.CreateNewMessage("Saņem algā 1 volmarīnu par " + p2_profPoints + " profesijas punktu.", false);
						pointsAdded = true;
						switchPlayers.SwitchPlayer();
					}
					else if (p2_profPoints == 2)
					{
						p2_volmariniPoints += 3;
						PointPopup("Alga", 3);
						GameInfoManager.instance.CreateNewMessage("Saņem algā 3 volmarīnus par " + p2_profPoints + " profesijas punktiem.", false);
						pointsAdded = true;
						switchPlayers.SwitchPlayer();
					}
					else
					{
						p2_volmariniPoints += 4;
						PointPopup("Alga", 4);
						GameInfoManager.instance.CreateNewMessage("Saņem algā 4 volmarīnus par " + p2_profPoints + " profesijas punktiem.", false);
						pointsAdded = true;
						switchPlayers.SwitchPlayer();
					}
					DiceThrowScript.CheckForExtraThrow();
				}

				if (PlayerMovement.p2_currentPos == 8 || PlayerMovement.p2_currentPos == 12 || PlayerMovement.p2_currentPos == 19 || PlayerMovement.p2_currentPos == 29 || PlayerMovement.p2_currentPos == 39 || PlayerMovement.p2_currentPos == 47 || PlayerMovement.p2_currentPos == 61)
				{
					InfoUpdate("Eiropa");
					databaseQuestions.generateNumber("Eiropa");
					databaseQuestions.generateQuestion("Eiropa");
					isQuestionTile = true;
					pointsAdded = true;
				}

				if (PlayerMovement.p2_currentPos == 15 || PlayerMovement.p2_currentPos == 31 || PlayerMovement.p2_currentPos == 38 || PlayerMovement.p2_currentPos == 54 || PlayerMovement.p2_currentPos == 62 || PlayerMovement.p2_currentPos == 70)
				{
					InfoUpdate("Ziedo");
					isQuestionTile = false;
					donateScript.showDonateWindow();
					pointsAdded = true;
				}

				if (PlayerMovement.p2_currentPos == 17 || PlayerMovement.p2_currentPos == 36 || PlayerMovement.p2_currentPos == 48 || PlayerMovement.p2_currentPos == 59 || PlayerMovement.p2_currentPos == 67 || PlayerMovement.p2_currentPos == 71)
				{
					InfoUpdate("Nodokli");
					SetNodokliTileInfo();
					isQuestionTile = false;
					// A positive balance again picks between a discounted payment of 1, the full
					// payment of 2, or paying off a last single volmarin.
					if (p2_volmariniPoints > 0)
					{
						if (p2_labdPoints >= 2)
						{
							p2_volmariniPoints -= 1;
							PointPopup("Nodokli", 1);
							GameInfoManager.instance.CreateNewMessage("Samaksā nodokļos 1 volmarīnu. Saņem nodokļu atlaidi, jo tu esi ziedojis labdarībai.  ", false);
							pointsAdded = true;
							switchPlayers.SwitchPlayer();
						}
						else if (p2_volmariniPoints >= 2 && p2_labdPoints < 2)
						{
							p2_volmariniPoints -= 2;
							PointPopup("Nodokli", 2);
							GameInfoManager.instance.CreateNewMessage("Samaksā nodokļos 2 volmarīnus.", false);
							pointsAdded = true;
							switchPlayers.SwitchPlayer();
						}
						else if (p2_volmariniPoints == 1)
						{
							p2_volmariniPoints -= 1;
							PointPopup("Nodokli", 1);
							GameInfoManager.instance.CreateNewMessage("Samaksā nodokļos 1 volmarīnu.", false);
							pointsAdded = true;
							switchPlayers.SwitchPlayer();
						}
					}
					else
					{
						pointsAdded = true;
						switchPlayers.SwitchPlayer();
					}
					DiceThrowScript.CheckForExtraThrow();
				}

				if (PlayerMovement.p2_currentPos == 32 || PlayerMovement.p2_currentPos == 41 || PlayerMovement.p2_currentPos == 52 || PlayerMovement.p2_currentPos == 69)
				{
					InfoUpdate("Mers");
					isQuestionTile = false;
					// The same mayor thresholds as player one, checked against player two's
					// counters. Success overwrites the shared mayorPlayer.
					if (p2_profPoints >= 3 && p2_valmPoints >= 2 && p2_labdPoints >= 2)
					{
						GameInfoManager.instance.CreateNewMessage(player2Name + " kļuva par pilsētas mēru!", false);
						mayorTxt.text = player2Name + " ir mērs!";
						mayorPlayer = player2Name;
						pointsAdded = true;
						switchPlayers.SwitchPlayer();
					}
					else
					{
						GameInfoManager.instance.CreateNewMessage("Nepietiek punktu, lai kļūtu par pilsētas mēru!", false);
						pointsAdded = true;
						switchPlayers.SwitchPlayer();
					}
					DiceThrowScript.CheckForExtraThrow();
				}

				if (PlayerMovement.p2_currentPos == 57 || PlayerMovement.p2_currentPos == 73)
				{
					InfoUpdate("Komisars");
					isQuestionTile = false;
					if (p2_profPoints >= 3 && p2_eiroPoints >= 2 && p2_labdPoints >= 2)
					{
						GameInfoManager.instance.CreateNewMessage(player2Name + " kļuva par Eiropas komisāru!", false);
						eiroKomTxt.text = player2Name + " ir Eiropas komisārs!";
						eiroKomPlayer = player2Name;
						pointsAdded = true;
						switchPlayers.SwitchPlayer();
					}
					else
					{
						GameInfoManager.instance.CreateNewMessage("Nepietiek punktu, lai kļūtu par Eiropas komisāru!", false);
						pointsAdded = true;
						switchPlayers.SwitchPlayer();
					}
					DiceThrowScript.CheckForExtraThrow();
				}

				switch (PlayerMovement.p2_currentPos)
				{
					case 24:
						InfoUpdate("Punkti");
						isQuestionTile = false;
						p2_profPoints++;
						PointPopup("ProfesijaRandom", 1);
						GameInfoManager.instance.CreateNewMessage("Tu esi piedalījies tālākizglītības kursos. Saņem 1 profesijas punktu.", false);
						pointsAdded = true;
						DiceThrowScript.CheckForExtraThrow();
						switchPlayers.SwitchPlayer();
						break;
					case 26:
						InfoUpdate("Punkti");
						isQuestionTile = false;
						p2_valmPoints++;
						PointPopup("ValmieraRandom", 1);
						GameInfoManager.instance.CreateNewMessage("Ir pilsētas svētki. Tev tiek dāvināts 1 Valmieras punkts.", false);
						pointsAdded = true;
						DiceThrowScript.CheckForExtraThrow();
						switchPlayers.SwitchPlayer();
						break;
				}

				if (PlayerMovement.p2_currentPos == 20 || PlayerMovement.p2_currentPos == 49 || PlayerMovement.p2_currentPos == 56 || PlayerMovement.p2_currentPos == 65)
				{
					InfoUpdate("Parkvalifikacija");
					requalifyScript.ShowCanvas();
					pointsAdded = true;
					isQuestionTile = false;
				}
			}

			else if (PlayerController.instance.activePlayer == PlayerController.player3)
			{
				// Player three's block repeats the same square groups and rules, working on
				// p3_currentPos, the p3_ counters and player3Name.
				if (PlayerMovement.p3_currentPos == 1 || PlayerMovement.p3_currentPos == 9 || PlayerMovement.p3_currentPos == 25 || PlayerMovement.p3_currentPos == 74)
				{
					pointsAdded = true;
					isQuestionTile = false;
					DiceThrowScript.CheckForExtraThrow();
					switchPlayers.SwitchPlayer();
				}

				if (PlayerMovement.p3_currentPos == 3 || PlayerMovement.p3_currentPos == 16 || PlayerMovement.p3_currentPos == 23 || PlayerMovement.p3_currentPos == 28 || PlayerMovement.p3_currentPos == 33 || PlayerMovement.p3_currentPos == 42 || PlayerMovement.p3_currentPos == 55 || PlayerMovement.p3_currentPos == 66)
				{
					InfoUpdate("Valmiera");
					databaseQuestions.generateNumber("Valmiera");
					databaseQuestions.generateQuestion("Valmiera");
					isQuestionTile = true;
					pointsAdded = true;
				}

				if (PlayerMovement.p3_currentPos == 2 || PlayerMovement.p3_currentPos == 4 || PlayerMovement.p3_currentPos == 7 || PlayerMovement.p3_currentPos == 10 || PlayerMovement.p3_currentPos == 13 || PlayerMovement.p3_currentPos == 18 || PlayerMovement.p3_currentPos == 27 || PlayerMovement.p3_currentPos == 35 || PlayerMovement.p3_currentPos == 40 || PlayerMovement.p3_currentPos == 44 || PlayerMovement.p3_currentPos == 50 || PlayerMovement.p3_currentPos == 60 || PlayerMovement.p3_currentPos == 68)
				{
					InfoUpdate("Prasmes");
					databaseQuestions.generateNumber("Profesija");
					databaseQuestions.generateQuestion("Profesija");
					isQuestionTile = true;
					pointsAdded = true;
				}

				if (PlayerMovement.p3_currentPos == 6 || PlayerMovement.p3_currentPos == 14 || PlayerMovement.p3_currentPos == 21 || PlayerMovement.p3_currentPos == 37 || PlayerMovement.p3_currentPos == 45 || PlayerMovement.p3_currentPos == 51 || PlayerMovement.p3_currentPos == 58 || PlayerMovement.p3_currentPos == 63 || PlayerMovement.p3_currentPos == 72)
				{
					InfoUpdate("Alga");
					SetAlgaTileInfo();
					isQuestionTile = false;
					if (p3_profPoints == 1)
					{
						p3_volmariniPoints += 1;
						PointPopup("Alga", 1);
						GameInfoManager.instance.CreateNewMessage("Saņem algā 1 volmarīnu par " + p3_profPoints + " profesijas punktu.", false);
						pointsAdded = true;
						switchPlayers.SwitchPlayer();
					}
					else if (p3_profPoints == 2)
					{
						p3_volmariniPoints += 3;
						PointPopup("Alga", 3);
						GameInfoManager.instance.CreateNewMessage("Saņem algā 3 volmarīnus par " + p3_profPoints + " profesijas punktiem.", false);
						pointsAdded = true;
						switchPlayers.SwitchPlayer();
					}
					else
					{
						p3_volmariniPoints += 4;
						PointPopup("Alga", 4);
						GameInfoManager.instance.CreateNewMessage("Saņem algā 4 volmarīnus par " + p3_profPoints + " profesijas punktiem.", false);
						pointsAdded = true;
						switchPlayers.SwitchPlayer();
					}
					DiceThrowScript.CheckForExtraThrow();
				}

				if (PlayerMovement.p3_currentPos == 8 || PlayerMovement.p3_currentPos == 12 || PlayerMovement.p3_currentPos == 19 || PlayerMovement.p3_currentPos == 29 || PlayerMovement.p3_currentPos == 39 || PlayerMovement.p3_currentPos == 47 || PlayerMovement.p3_currentPos == 61)
				{
					InfoUpdate("Eiropa");
					databaseQuestions.generateNumber("Eiropa");
					databaseQuestions.generateQuestion("Eiropa");
					isQuestionTile = true;
					pointsAdded = true;
				}

				if (PlayerMovement.p3_currentPos == 15 || PlayerMovement.p3_currentPos == 31 || PlayerMovement.p3_currentPos == 38 || PlayerMovement.p3_currentPos == 54 || PlayerMovement.p3_currentPos == 62 || PlayerMovement.p3_currentPos == 70)
				{
					InfoUpdate("Ziedo");
					isQuestionTile = false;
					donateScript.showDonateWindow();
					pointsAdded = true;
				}

				if (PlayerMovement.p3_currentPos == 17 || PlayerMovement.p3_currentPos == 36 || PlayerMovement.p3_currentPos == 48 || PlayerMovement.p3_currentPos == 59 || PlayerMovement.p3_currentPos == 67 || PlayerMovement.p3_currentPos == 71)
				{
					InfoUpdate("Nodokli");
					SetNodokliTileInfo();
					isQuestionTile = false;
					if (p3_volmariniPoints > 0)
					{
						if (p3_labdPoints >= 2)
						{
							p3_volmariniPoints -= 1;
							PointPopup("Nodokli", 1);
							GameInfoManager.instance.CreateNewMessage("Samaksā nodokļos 1 volmarīnu. Saņem nodokļu atlaidi, jo tu esi ziedojis labdarībai.  ", false);
							pointsAdded = true;
							switchPlayers.SwitchPlayer();
						}
						else if (p3_volmariniPoints >= 2 && p3_labdPoints < 2)
						{
							p3_volmariniPoints -= 2;
							PointPopup("Nodokli", 2);
							GameInfoManager.instance.CreateNewMessage("Samaksā nodokļos 2 volmarīnus.", false);
							pointsAdded = true;
							switchPlayers.SwitchPlayer();
						}
						else if (p3_volmariniPoints == 1)
						{
							p3_volmariniPoints -= 1;
							PointPopup("Nodokli", 1);
							GameInfoManager.instance.CreateNewMessage("Samaksā nodokļos 1 volmarīnu.", false);
							pointsAdded = true;
							switchPlayers.SwitchPlayer();
						}
					}
					else
					{
						pointsAdded = true;
						switchPlayers.SwitchPlayer();
					}
					DiceThrowScript.CheckForExtraThrow();
				}

				if (PlayerMovement.p3_currentPos == 32 || PlayerMovement.p3_currentPos == 41 || PlayerMovement.p3_currentPos == 52 || PlayerMovement.p3_currentPos == 69)
				{
					InfoUpdate("Mers");
					isQuestionTile = false;
					// Mayor check for player three. Because mayorPlayer and mayorTxt are shared,
					// this can take the title from an earlier holder.
					if (p3_profPoints >= 3 && p3_valmPoints >= 2 && p3_labdPoints >= 2)
					{
						GameInfoManager.instance.CreateNewMessage(player3Name + " kļuva par pilsētas mēru!", false);
						mayorTxt.text = player3Name + " ir mērs!";
						mayorPlayer = player3Name;
						pointsAdded = true;
						switchPlayers.SwitchPlayer();
					}
					else
					{
						GameInfoManager.instance.CreateNewMessage("Nepietiek punktu, lai kļūtu par pilsētas mēru!", false);
						pointsAdded = true;
						switchPlayers.SwitchPlayer();
					}
					DiceThrowScript.CheckForExtraThrow();
				}

				if (PlayerMovement.p3_currentPos == 57 || PlayerMovement.p3_currentPos == 73)
				{
					InfoUpdate("Komisars");
					isQuestionTile = false;
					if (p3_profPoints >= 3 && p3_eiroPoints >= 2 && p3_labdPoints >= 2)
					{
						GameInfoManager.instance.CreateNewMessage(player3Name + " kļuva par Eiropas komisāru!", false);
						eiroKomTxt.text = player3Name + " ir Eiropas komisārs!";
						eiroKomPlayer = player3Name;
						pointsAdded = true;
						switchPlayers.SwitchPlayer();
					}
					else
					{
						GameInfoManager.instance.CreateNewMessage("Nepietiek punktu, lai kļūtu par Eiropas komisāru!", false);
						pointsAdded = true;
						switchPlayers.SwitchPlayer();
					}
					DiceThrowScript.CheckForExtraThrow();
				}

				switch (PlayerMovement.p3_currentPos)
				{
					case 24:
						InfoUpdate("Punkti");
						isQuestionTile = false;
						p3_profPoints++;
						PointPopup("ProfesijaRandom", 1);
						GameInfoManager.instance.CreateNewMessage("Tu esi piedalījies tālākizglītības kursos. Saņem 1 profesijas punktu.", false);
						pointsAdded = true;
						DiceThrowScript.CheckForExtraThrow();
						switchPlayers.SwitchPlayer();
						break;
					case 26:
						InfoUpdate("Punkti");
						isQuestionTile = false;
						p3_valmPoints++;
						PointPopup("ValmieraRandom", 1);
						GameInfoManager.instance.CreateNewMessage("Ir pilsētas svētki. Tev tiek dāvināts 1 Valmieras punkts.", false);
						pointsAdded = true;
						DiceThrowScript.CheckForExtraThrow();
						switchPlayers.SwitchPlayer();
						break;
				}

				if (PlayerMovement.p3_currentPos == 20 || PlayerMovement.p3_currentPos == 49 || PlayerMovement.p3_currentPos == 56 || PlayerMovement.p3_currentPos == 65)
				{
					isQuestionTile = false;
					InfoUpdate("Parkvalifikacija");
					requalifyScript.ShowCanvas();
					pointsAdded = true;
				}
			}

			else if (PlayerController.instance.activePlayer == PlayerController.player4)
			{
				// Player four's block is the last copy of the square handling and covers
				// p4_currentPos, the p4_ counters and player4Name.
				if (PlayerMovement.p4_currentPos == 1 || PlayerMovement.p4_currentPos == 9 || PlayerMovement.p4_currentPos == 25 || PlayerMovement.p4_currentPos == 74)
				{
					pointsAdded = true;
					isQuestionTile = false;
					DiceThrowScript.CheckForExtraThrow();
					switchPlayers.SwitchPlayer();
				}

				if (PlayerMovement.p4_currentPos == 3 || PlayerMovement.p4_currentPos == 16 || PlayerMovement.p4_currentPos == 23 || PlayerMovement.p4_currentPos == 28 || PlayerMovement.p4_currentPos == 33 || PlayerMovement.p4_currentPos == 42 || PlayerMovement.p4_currentPos == 55 || PlayerMovement.p4_currentPos == 66)
				{
					InfoUpdate("Valmiera");
					databaseQuestions.generateNumber("Valmiera");
					databaseQuestions.generateQuestion("Valmiera");
					isQuestionTile = true;
					pointsAdded = true;
				}

				if (PlayerMovement.p4_currentPos == 2 || PlayerMovement.p4_currentPos == 4 || PlayerMovement.p4_currentPos == 7 || PlayerMovement.p4_currentPos == 10 || PlayerMovement.p4_currentPos == 13 || PlayerMovement.p4_currentPos == 18 || PlayerMovement.p4_currentPos == 27 || PlayerMovement.p4_currentPos == 35 || PlayerMovement.p4_currentPos == 40 || PlayerMovement.p4_currentPos == 44 || PlayerMovement.p4_currentPos == 50 || PlayerMovement.p4_currentPos == 60 || PlayerMovement.p4_currentPos == 68)
				{
					InfoUpdate("Prasmes");
					databaseQuestions.generateNumber("Profesija");
					databaseQuestions.generateQuestion("Profesija");
					isQuestionTile = true;
					pointsAdded = true;
				}

				if (PlayerMovement.p4_currentPos == 6 || PlayerMovement.p4_currentPos == 14 || PlayerMovement.p4_currentPos == 21 || PlayerMovement.p4_currentPos == 37 || PlayerMovement.p4_currentPos == 45 || PlayerMovement.p4_currentPos == 51 || PlayerMovement.p4_currentPos == 58 || PlayerMovement.p4_currentPos == 63 || PlayerMovement.p4_currentPos == 72)
				{
					InfoUpdate("Alga");
					SetAlgaTileInfo();
					isQuestionTile = false;
					if (p4_profPoints == 1)
					{
						p4_volmariniPoints += 1;
						PointPopup("Alga", 1);
						GameInfoManager.instance.CreateNewMessage("Saņem algā 1 volmarīnu par " + p4_profPoints + " profesijas punktu.", false);
						pointsAdded = true;
						switchPlayers.SwitchPlayer();
					}
					else if (p4_profPoints == 2)
					{
						p4_volmariniPoints += 3;
						PointPopup("Alga", 3);
						GameInfoManager.instance.CreateNewMessage("Saņem algā 3 volmarīnus par " + p4_profPoints + " profesijas punktiem.", false);
						pointsAdded = true;
						switchPlayers.SwitchPlayer();
					}
					else
					{
						p4_volmariniPoints += 4;
						PointPopup("Alga", 4);
						GameInfoManager.instance.CreateNewMessage("Saņem algā 4 volmarīnus par " + p4_profPoints + " profesijas punktiem.", false);
						pointsAdded = true;
						switchPlayers.SwitchPlayer();
					}
					DiceThrowScript.CheckForExtraThrow();
				}

				if (PlayerMovement.p4_currentPos == 8 || PlayerMovement.p4_currentPos == 12 || PlayerMovement.p4_currentPos == 19 || PlayerMovement.p4_currentPos == 29 || PlayerMovement.p4_currentPos == 39 || PlayerMovement.p4_currentPos == 47 || PlayerMovement.p4_currentPos == 61)
				{
					InfoUpdate("Eiropa");
					databaseQuestions.generateNumber("Eiropa");
					databaseQuestions.generateQuestion("Eiropa");
					isQuestionTile = true;
					pointsAdded = true;
				}

				if (PlayerMovement.p4_currentPos == 15 || PlayerMovement.p4_currentPos == 31 || PlayerMovement.p4_currentPos == 38 || PlayerMovement.p4_currentPos == 54 || PlayerMovement.p4_currentPos == 62 || PlayerMovement.p4_currentPos == 70)
				{
					InfoUpdate("Ziedo");
					isQuestionTile = false;
					donateScript.showDonateWindow();
					pointsAdded = true;
				}

				if (PlayerMovement.p4_currentPos == 17 || PlayerMovement.p4_currentPos == 36 || PlayerMovement.p4_currentPos == 48 || PlayerMovement.p4_currentPos == 59 || PlayerMovement.p4_currentPos == 67 || PlayerMovement.p4_currentPos == 71)
				{
					InfoUpdate("Nodokli");
					SetNodokliTileInfo();
					isQuestionTile = false;
					// Tax for player four follows the same three-way split as for the other
					// players, and the balance stays at zero or above.
					if (p4_volmariniPoints > 0)
					{
						if (p4_labdPoints >= 2)
						{
							p4_volmariniPoints -= 1;
							PointPopup("Nodokli", 1);
							GameInfoManager.instance.CreateNewMessage("Samaksā nodokļos 1 volmarīnu. Saņem nodokļu atlaidi, jo tu esi ziedojis labdarībai.", false);
							pointsAdded = true;
							switchPlayers.SwitchPlayer();
						}
						else if (p4_volmariniPoints >= 2 && p4_labdPoints < 2)
						{
							p4_volmariniPoints -= 2;
							PointPopup("Nodokli", 2);
							GameInfoManager.instance.CreateNewMessage("Samaksā nodokļos 2 volmarīnus.", false);
							pointsAdded = true;
							switchPlayers.SwitchPlayer();
						}
						else if (p4_volmariniPoints == 1)
						{
							p4_volmariniPoints -= 1;
							PointPopup("Nodokli", 1);
							GameInfoManager.instance.CreateNewMessage("Samaksā nodokļos 1 volmarīnu.", false);
							pointsAdded = true;
							switchPlayers.SwitchPlayer();
						}
					}
					else
					{
						pointsAdded = true;
						switchPlayers.SwitchPlayer();
					}
					DiceThrowScript.CheckForExtraThrow();
				}

				if (PlayerMovement.p4_currentPos == 32 || PlayerMovement.p4_currentPos == 41 || PlayerMovement.p4_currentPos == 52 || PlayerMovement.p4_currentPos == 69)
				{
					InfoUpdate("Mers");
					isQuestionTile = false;
					if (p4_profPoints >= 3 && p4_valmPoints >= 2 && p4_labdPoints >= 2)
					{
						GameInfoManager.instance.CreateNewMessage(player4Name + " kļuva par pilsētas mēru!", false);
						mayorTxt.text = player4Name + " ir mērs!";
						mayorPlayer = player4Name;
						pointsAdded = true;
						switchPlayers.SwitchPlayer();
					}
					else
					{
						GameInfoManager.instance.CreateNewMessage("Nepietiek punktu, lai kļūtu par pilsētas mēru!", false);
						pointsAdded = true;
						switchPlayers.SwitchPlayer();
					}
					DiceThrowScript.CheckForExtraThrow();
				}

				if (PlayerMovement.p4_currentPos == 57 || PlayerMovement.p4_currentPos == 73)
				{
					InfoUpdate("Komisars");
					isQuestionTile = false;
					if (p4_profPoints >= 3 && p4_eiroPoints >= 2 && p4_labdPoints >= 2)
					{
						GameInfoManager.instance.CreateNewMessage(player4Name + " kļuva par Eiropas komisāru!", false);
						eiroKomTxt.text = player4Name + " ir Eiropas komisārs!";
						eiroKomPlayer = player4Name;
						pointsAdded = true;
						switchPlayers.SwitchPlayer();
					}
					else
					{
						GameInfoManager.instance.CreateNewMessage("Nepietiek punktu, lai kļūtu par Eiropas komisāru!", false);
						pointsAdded = true;
						switchPlayers.SwitchPlayer();
					}
					DiceThrowScript.CheckForExtraThrow();
				}

				switch (PlayerMovement.p4_currentPos)
				{
					case 24:
						InfoUpdate("Punkti");
						isQuestionTile = false;
						p4_profPoints++;
						PointPopup("ProfesijaRandom", 1);
						GameInfoManager.instance.CreateNewMessage("Tu esi piedalījies tālākizglītības kursos. Saņem 1 profesijas punktu.", false);
						pointsAdded = true;
						DiceThrowScript.CheckForExtraThrow();
						switchPlayers.SwitchPlayer();
						break;
					case 26:
						InfoUpdate("Punkti");
						isQuestionTile = false;
						p4_valmPoints++;
						PointPopup("ValmieraRandom", 1);
						GameInfoManager.instance.CreateNewMessage("Ir pilsētas svētki. Tev tiek dāvināts 1 Valmieras punkts.", false);
						pointsAdded = true;
						DiceThrowScript.CheckForExtraThrow();
						switchPlayers.SwitchPlayer();
						break;
				}

				if (PlayerMovement.p4_currentPos == 20 || PlayerMovement.p4_currentPos == 49 || PlayerMovement.p4_currentPos == 56 || PlayerMovement.p4_currentPos == 65)
				{
					isQuestionTile = false;
					InfoUpdate("Parkvalifikacija");
					requalifyScript.ShowCanvas();
					pointsAdded = true;
				}
			}
		}

		else if (DiceThrowScript.diceIsThrown == true)
		{
			// A new throw reopens handling. This branch runs when a landing is already handled or
			// the token is still moving, and once the dice are thrown the flag is cleared so that
			// the next arrival is processed.
			pointsAdded = false;
		}
	}

	/// <summary>
	/// Lets a caller mark the current landing as handled from outside Update, which holds off
	/// further processing until the next throw clears the flag.
	/// </summary>
	public void ChangePointsAdded()
	{
		pointsAdded = true;
	}

	/// <summary>
	/// Maps a square-type key to the headline text. Keys match by exact, case-sensitive string
	/// comparison.
	/// </summary>
	public void InfoUpdate(string type)
	{
		switch (type)
		{
			case "Valmiera":
				info.text = "Iepazīsti Valmieru!";
				break;
			case "Prasmes":
				info.text = "Pilnveido prasmes!";
				break;
			case "Alga":
				info.text = "Algas diena!";
				break;
			case "Eiropa":
				info.text = "Apceļo Eiropu!";
				break;
			case "Ziedo":
				info.text = "Ziedo!";
				break;
			case "Nodokli":
				info.text = "Samaksā nodokļus!";
				break;
			case "Mers":
				info.text = "Kļūsti par pilsētas mēru!";
				break;
			case "Komisars":
				info.text = "Kļūsti par Eiropas komisāru!";
				break;
			case "Punkti":
				info.text = "Saņem punktus!";
				break;
			case "Parkvalifikacija":
				info.text = "Pārkvalifikācija!";
				break;
			// "Clear" and any unknown key both empty the headline. Start uses "Clear" for its
			// initial blank state.
			case "Clear":
				info.text = string.Empty;
				break;
			default:
				info.text = string.Empty;
				break;
		}
	}

	/// <summary>
	/// Shows a floating score popup for a category. The boolean passed to SpawnText is true for
	/// gains and false for losses. Only some categories use scoreAmount, and an amount with no
	/// matching case shows nothing.
	/// </summary>
	public void PointPopup(string scoreType, int scoreAmount)
	{
		switch (scoreType)
		{
			// The question categories always show "+1", whatever scoreAmount is passed.
			case "Valmiera":
				TextPopup.instance.SpawnText("+1 Valmieras punkts", true);
				break;
			case "Eiropa":
				TextPopup.instance.SpawnText("+1 Eiropas punkts", true);
				break;
			case "Profesija":
				TextPopup.instance.SpawnText("+1 Profesijas punkts", true);
				break;
			case "Alga":
				// Only the salary amounts that Update can produce (1, 3 and 4) have text. Any
				// other amount shows no popup.
				switch (scoreAmount)
				{
					case 1:
						TextPopup.instance.SpawnText("+1 Volmarīns", true);
						break;
					case 3:
						TextPopup.instance.SpawnText("+3 Volmarīni", true);
						break;
					case 4:
						TextPopup.instance.SpawnText("+4 Volmarīni", true);
						break;
				}
				break;
			// Donation is the one category with a timed sequence, so it runs as a coroutine on
			// this MonoBehaviour instead of spawning text directly.
			case "Ziedo":
				StartCoroutine(Donate());
				break;
			// Tax popups exist only for 1 and 2, which match the amounts Update can deduct.
			case "Nodokli":
				switch (scoreAmount)
				{
					case 1:
						TextPopup.instance.SpawnText("-1 Volmarīns", false);
						break;
					case 2:
						TextPopup.instance.SpawnText("-2 Volmarīni", false);
						break;
				}
				break;
			// The bonus-square keys repeat the texts of the Profesija and Valmiera cases, so
			// callers can tell random bonuses apart while showing the same popup.
			case "ProfesijaRandom":
				TextPopup.instance.SpawnText("+1 Profesijas punkts", true);
				break;
			case "ValmieraRandom":
				TextPopup.instance.SpawnText("+1 Valmieras punkts", true);
				break;
		}
	}

	/// <summary>
	/// Shows the donation as two popups: the cost first, then the charity gain. It changes no
	/// counters itself, only the display.
	/// </summary>
	private IEnumerator Donate()
	{
		TextPopup.instance.SpawnText("-1 Volmarīns", false);
		// The two-second pause keeps the two popups from appearing together. WaitForSeconds uses
		// scaled time, so a time scale of zero holds the second popup back, and deactivating this
		// object stops the coroutine before it shows.
		yield return new WaitForSeconds(2f);
		TextPopup.instance.SpawnText("+2 Labdarības punkti", true);
	}
}
