/*
 * Shows each player's profession as a texture on two scene objects per player, one in the world
 * and one on the minimap. Awake reads the player count from PlayerManager's singleton, finds the
 * icon objects for players 1 up to that count by name and caches their renderers' materials, then
 * calls ApplyIcon. ApplyIcon reads each player's profession string from the same singleton and
 * sets the matching texture as the main texture of both cached materials. Only slots that Awake
 * filled are touched, so the count fixes which players get icons for the life of this component.
 */
using UnityEngine;
public class PlayerIngameProfesionIcons : MonoBehaviour {
	
	/// <summary>
	/// Textures chosen by profession string in ApplyIcon. As public fields they are set in the
	/// Unity Inspector, and one left unassigned puts a null main texture on any icon whose player
	/// has that profession.
	/// </summary>
	public Texture2D aktieris;
	public Texture2D amatnieks;
	public Texture2D bibliotekars;
	public Texture2D frizieris;
	public Texture2D maiznieks;
	public Texture2D skolotajs;
	public Texture2D ugunsdzesejs;
	public Texture2D uznemejs;
	public Texture2D arsts;
	public Texture2D soferis;

	/// <summary>
	/// Scene objects for the in-world icons, found by name in Awake. A slot stays null when its
	/// player number exceeds the player count, and ApplyIcon uses that null to skip the player.
	/// </summary>
	GameObject player1Icon;
	GameObject player2Icon;
	GameObject player3Icon;
	GameObject player4Icon;

	/// <summary>
	/// Minimap counterparts, found by the names ending in _Minimap; each gets the same texture as
	/// the world icon of the same player.
	/// </summary>
	GameObject player1IconMinimap;
	GameObject player2IconMinimap;
	GameObject player3IconMinimap;
	GameObject player4IconMinimap;

	/// <summary>
	/// Materials read from each icon's Renderer.material, which in Unity gives a copy owned by that
	/// renderer, so changing its main texture affects only that one icon and not others sharing the
	/// asset.
	/// </summary>
	Material player1IconMaterial;
	Material player2IconMaterial;
	Material player3IconMaterial;
	Material player4IconMaterial;

	Material player1IconMinimapMaterial;
	Material player2IconMinimapMaterial;
	Material player3IconMinimapMaterial;
	Material player4IconMinimapMaterial;


	void Awake () {
		// Each case fills slots 1 through the count; for example a count of 2 fills players 1 and
		// 2 and leaves 3 and 4 null. A count outside 1 to 4 matches no case, leaves every slot
		// null, and ApplyIcon then changes nothing.
		switch (PlayerManager.instance.player_Count) {
		case 1:
			// GameObject.Find returns only active objects with exactly this name, so the object
			// must exist and be active when Awake runs, since the next line calls GetComponent on
			// the result.
			player1Icon = GameObject.Find ("IconP1");
			player1IconMaterial = player1Icon.GetComponent<Renderer>().material;
			player1IconMinimap = GameObject.Find ("IconP1_Minimap");
			player1IconMinimapMaterial = player1IconMinimap.GetComponent<Renderer>().material;
			break;
		case 2:
			player1Icon = GameObject.Find ("IconP1");
			player2Icon = GameObject.Find ("IconP2");
			player1IconMaterial = player1Icon.GetComponent<Renderer>().material;
			player2IconMaterial = player2Icon.GetComponent<Renderer>().material;
			player1IconMinimap = GameObject.Find ("IconP1_Minimap");
			player1IconMinimapMaterial = player1IconMinimap.GetComponent<Renderer>().material;
			player2IconMinimap = GameObject.Find ("IconP2_Minimap");
			player2IconMinimapMaterial = player2IconMinimap.GetComponent<Renderer>().material;
			break;
		case 3:
			player1Icon = GameObject.Find ("IconP1");
			player2Icon = GameObject.Find ("IconP2");
			player3Icon = GameObject.Find ("IconP3");
			player1IconMaterial = player1Icon.GetComponent<Renderer>().material;
			player2IconMaterial = player2Icon.GetComponent<Renderer>().material;
			player3IconMaterial = player3Icon.GetComponent<Renderer>().material;
			player1IconMinimap = GameObject.Find ("IconP1_Minimap");
			player1IconMinimapMaterial = player1IconMinimap.GetComponent<Renderer>().material;
			player2IconMinimap = GameObject.Find ("IconP2_Minimap");
			player2IconMinimapMaterial = player2IconMinimap.GetComponent<Renderer>().material;
			player3IconMinimap = GameObject.Find ("IconP3_Minimap");
			player3IconMinimapMaterial = player3IconMinimap.GetComponent<Renderer>().material;
			break;
		case 4:
			player1Icon = GameObject.Find ("IconP1");
			player2Icon = GameObject.Find ("IconP2");
			player3Icon = GameObject.Find ("IconP3");
			player4Icon = GameObject.Find ("IconP4");
			player1IconMaterial = player1Icon.GetComponent<Renderer>().material;
			player2IconMaterial = player2Icon.GetComponent<Renderer>().material;
			player3IconMaterial = player3Icon.GetComponent<Renderer>().material;
			player4IconMaterial = player4Icon.GetComponent<Renderer>().material;
			player1IconMinimap = GameObject.Find ("IconP1_Minimap");
			player1IconMinimapMaterial = player1IconMinimap.GetComponent<Renderer>().material;
			player2IconMinimap = GameObject.Find ("IconP2_Minimap");
			player2IconMinimapMaterial = player2IconMinimap.GetComponent<Renderer>().material;
			player3IconMinimap = GameObject.Find ("IconP3_Minimap");
			player3IconMinimapMaterial = player3IconMinimap.GetComponent<Renderer>().material;
			player4IconMinimap = GameObject.Find ("IconP4_Minimap");
			player4IconMinimapMaterial = player4IconMinimap.GetComponent<Renderer>().material;
			break;
		}
		// Runs after the switch because ApplyIcon writes through the materials cached above;
		// called before them, every slot would still be null and nothing would change.
		ApplyIcon ();
	}

	/// <summary>
	/// Each call re-reads all four profession strings, so calling it again after a profession
	/// changes updates both the world and minimap icon of that player. Players are handled
	/// independently with the same ten-way mapping.
	/// </summary>
	public void ApplyIcon (){
		// Player 1 is updated only when both its world and minimap objects were found.
		if (player1Icon != null && player1IconMinimap != null) {
			// Matching is exact and case-sensitive; a string matching none of the ten cases leaves
			// both textures as they were.
			switch (PlayerManager.instance.player1_Profession) {
			case "aktieris":
				player1IconMaterial.mainTexture = aktieris;
				player1IconMinimapMaterial.mainTexture = aktieris;
				break;
			case "amatnieks":
				player1IconMaterial.mainTexture = amatnieks;
				player1IconMinimapMaterial.mainTexture = amatnieks;
				break;
			// Case labels carry the diacritics while the field names do not, so a profession
			// stored without them, such as without the long ā here, matches no case.
			case "bibliotekārs":
				player1IconMaterial.mainTexture = bibliotekars;
				player1IconMinimapMaterial.mainTexture = bibliotekars;
				break;
			case "frizieris":
				player1IconMaterial.mainTexture = frizieris;
				player1IconMinimapMaterial.mainTexture = frizieris;
				break;
			case "maiznieks":
				player1IconMaterial.mainTexture = maiznieks;
				player1IconMinimapMaterial.mainTexture = maiznieks;
				break;
			case "skolotājs":
				player1IconMaterial.mainTexture = skolotajs;
				player1IconMinimapMaterial.mainTexture = skolotajs;
				break;
			case "ugunsdzēsējs":
				player1IconMaterial.mainTexture = ugunsdzesejs;
				player1IconMinimapMaterial.mainTexture = ugunsdzesejs;
				break;
			case "uzņēmējs":
				player1IconMaterial.mainTexture = uznemejs;
				player1IconMinimapMaterial.mainTexture = uznemejs;
				break;
			case "ārsts":
				player1IconMaterial.mainTexture = arsts;
				player1IconMinimapMaterial.mainTexture = arsts;
				break;
			case "šoferis":
				player1IconMaterial.mainTexture = soferis;
				player1IconMinimapMaterial.mainTexture = soferis;
				break;
			}
		}
		// Slot 2 is set only when the player count is 2 or more, so this block is skipped in a
		// one-player game.
		if (player2Icon != null) {
			switch (PlayerManager.instance.player2_Profession) {
			case "aktieris":
				player2IconMaterial.mainTexture = aktieris;
				player2IconMinimapMaterial.mainTexture = aktieris;
				break;
			case "amatnieks":
				player2IconMaterial.mainTexture = amatnieks;
				player2IconMinimapMaterial.mainTexture = amatnieks;
				break;
			case "bibliotekārs":
				player2IconMaterial.mainTexture = bibliotekars;
				player2IconMinimapMaterial.mainTexture = bibliotekars;
				break;
			case "frizieris":
				player2IconMaterial.mainTexture = frizieris;
				player2IconMinimapMaterial.mainTexture = frizieris;
				break;
			case "maiznieks":
				player2IconMaterial.mainTexture = maiznieks;
				player2IconMinimapMaterial.mainTexture = maiznieks;
				break;
			case "skolotājs":
				player2IconMaterial.mainTexture = skolotajs;
				player2IconMinimapMaterial.mainTexture = skolotajs;
				break;
			case "ugunsdzēsējs":
				player2IconMaterial.mainTexture = ugunsdzesejs;
				player2IconMinimapMaterial.mainTexture = ugunsdzesejs;
				break;
			case "uzņēmējs":
				player2IconMaterial.mainTexture = uznemejs;
				player2IconMinimapMaterial.mainTexture = uznemejs;
				break;
			case "ārsts":
				player2IconMaterial.mainTexture = arsts;
				player2IconMinimapMaterial.mainTexture = arsts;
				break;
			case "šoferis":
				player2IconMaterial.mainTexture = soferis;
				player2IconMinimapMaterial.mainTexture = soferis;
				break;
			}
		}
		// Filled only for counts of 3 or 4.
		if (player3Icon != null) {
			switch (PlayerManager.instance.player3_Profession) {
			case "aktieris":
				player3IconMaterial.mainTexture = aktieris;
				player3IconMinimapMaterial.mainTexture = aktieris;
				break;
			case "amatnieks":
				player3IconMaterial.mainTexture = amatnieks;
				player3IconMinimapMaterial.mainTexture = amatnieks;
				break;
			case "bibliotekārs":
				player3IconMaterial.mainTexture = bibliotekars;
				player3IconMinimapMaterial.mainTexture = bibliotekars;
				break;
			case "frizieris":
				player3IconMaterial.mainTexture = frizieris;
				player3IconMinimapMaterial.mainTexture = frizieris;
				break;
			case "maiznieks":
				player3IconMaterial.mainTexture = maiznieks;
				player3IconMinimapMaterial.mainTexture = maiznieks;
				break;
			case "skolotājs":
				player3IconMaterial.mainTexture = skolotajs;
				player3IconMinimapMaterial.mainTexture = skolotajs;
				break;
			case "ugunsdzēsējs":
				player3IconMaterial.mainTexture = ugunsdzesejs;
				player3IconMinimapMaterial.mainTexture = ugunsdzesejs;
				break;
			case "uzņēmējs":
				player3IconMaterial.mainTexture = uznemejs;
				player3IconMinimapMaterial.mainTexture = uznemejs;
				break;
			case "ārsts":
				player3IconMaterial.mainTexture = arsts;
				player3IconMinimapMaterial.mainTexture = arsts;
				break;
			case "šoferis":
				player3IconMaterial.mainTexture = soferis;
				player3IconMinimapMaterial.mainTexture = soferis;
				break;
			}
		}
		// Filled only when the count is 4, the largest case Awake handles.
		if (player4Icon != null) {
			switch (PlayerManager.instance.player4_Profession) {
			case "aktieris":
				player4IconMaterial.mainTexture = aktieris;
				player4IconMinimapMaterial.mainTexture = aktieris;
				break;
			case "amatnieks":
				player4IconMaterial.mainTexture = amatnieks;
				player4IconMinimapMaterial.mainTexture = amatnieks;
				break;
			case "bibliotekārs":
				player4IconMaterial.mainTexture = bibliotekars;
				player4IconMinimapMaterial.mainTexture = bibliotekars;
				break;
			case "frizieris":
				player4IconMaterial.mainTexture = frizieris;
				player4IconMinimapMaterial.mainTexture = frizieris;
				break;
			case "maiznieks":
				player4IconMaterial.mainTexture = maiznieks;
				player4IconMinimapMaterial.mainTexture = maiznieks;
				break;
			case "skolotājs":
				player4IconMaterial.mainTexture = skolotajs;
				player4IconMinimapMaterial.mainTexture = skolotajs;
				break;
			case "ugunsdzēsējs":
				player4IconMaterial.mainTexture = ugunsdzesejs;
				player4IconMinimapMaterial.mainTexture = ugunsdzesejs;
				break;
			case "uzņēmējs":
				player4IconMaterial.mainTexture = uznemejs;
				player4IconMinimapMaterial.mainTexture = uznemejs;
				break;
			case "ārsts":
				player4IconMaterial.mainTexture = arsts;
				player4IconMinimapMaterial.mainTexture = arsts;
				break;
			case "šoferis":
				player4IconMaterial.mainTexture = soferis;
				player4IconMinimapMaterial.mainTexture = soferis;
				break;
			}
		}
	}
}
