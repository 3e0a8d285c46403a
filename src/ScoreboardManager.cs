/*
 * Drives a fixed four-row scoreboard. Start shows one row per player in the game, resets the
 * active players' point counters in PointManager to fixed starting values, then fills every row
 * with names and points. Update then copies all twenty PointManager counters into the row labels
 * each frame. Points are read and written only through PointManager's static fields, so a change
 * made to them anywhere shows here on the next frame.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// All row objects and Text fields are assigned in the Inspector; each one is dereferenced in Start
/// and Update, including the rows of players not in the game.
/// </summary>
public class ScoreboardManager : MonoBehaviour {

    /// <summary>
    /// Root object of player 1's row, shown or hidden by player count; the Text fields below are
    /// its labels for the name and the five point categories. Rows 2 to 4 follow the same layout.
    /// </summary>
    public GameObject ScoreEntry_P1;
    public Text Name_P1_Text;
    public Text Volmarini_P1_Text;
    public Text Valmiera_P1_Text;
    public Text Eiropa_P1_Text;
    public Text Profesija_P1_Text;
    public Text Labdariba_P1_Text;

    public GameObject ScoreEntry_P2;
    public Text Name_P2_Text;
    public Text Volmarini_P2_Text;
    public Text Valmiera_P2_Text;
    public Text Eiropa_P2_Text;
    public Text Profesija_P2_Text;
    public Text Labdariba_P2_Text;

    public GameObject ScoreEntry_P3;
    public Text Name_P3_Text;
    public Text Volmarini_P3_Text;
    public Text Valmiera_P3_Text;
    public Text Eiropa_P3_Text;
    public Text Profesija_P3_Text;
    public Text Labdariba_P3_Text;

    public GameObject ScoreEntry_P4;
    public Text Name_P4_Text;
    public Text Volmarini_P4_Text;
    public Text Valmiera_P4_Text;
    public Text Eiropa_P4_Text;
    public Text Profesija_P4_Text;
    public Text Labdariba_P4_Text;

    /// <summary>
    /// Starting points written into PointManager for each active player: 2 for Volmarini, 1 for
    /// Profesija and 0 for Valmiera, Eiropa and Labdariba.
    /// </summary>
    int defaultVolmarini;
    int defaultValmiera;
    int defaultEiropa;
    int defaultProfesija;
    int defaultLabdariba;

    /// <summary>
    /// PlayerManager.instance must already exist with its player count and names, since both are
    /// read here.
    /// </summary>
    void Start()
    {
        defaultVolmarini = 2;
        defaultValmiera = 0;
        defaultEiropa = 0;
        defaultProfesija = 1;
        defaultLabdariba = 0;

        // Each case shows rows 1 to N, hides the rest and resets only players 1 to N. Example:
        // with 2 players rows 3 and 4 are hidden and the p3 and p4 counters keep whatever values
        // they already hold. A count outside 1 to 4 matches no case, so no row is toggled and no
        // counter is reset.
        switch(PlayerManager.instance.player_Count)
        {
            case 1:
                ScoreEntry_P1.SetActive(true);
                ScoreEntry_P2.SetActive(false);
                ScoreEntry_P3.SetActive(false);
                ScoreEntry_P4.SetActive(false);

                // These fields are static and keep their values across scene loads, so this reset
                // also clears points left from an earlier game in the same session.
                PointManager.p1_volmariniPoints = defaultVolmarini;
                PointManager.p1_valmPoints = defaultValmiera;
                PointManager.p1_eiroPoints = defaultEiropa;
                PointManager.p1_profPoints = defaultProfesija;
                PointManager.p1_labdPoints = defaultLabdariba;
                break;

            case 2:
                ScoreEntry_P1.SetActive(true);
                ScoreEntry_P2.SetActive(true);
                ScoreEntry_P3.SetActive(false);
                ScoreEntry_P4.SetActive(false);

                PointManager.p1_volmariniPoints = defaultVolmarini;
                PointManager.p1_valmPoints = defaultValmiera;
                PointManager.p1_eiroPoints = defaultEiropa;
                PointManager.p1_profPoints = defaultProfesija;
                PointManager.p1_labdPoints = defaultLabdariba;

                PointManager.p2_volmariniPoints = defaultVolmarini;
                PointManager.p2_valmPoints = defaultValmiera;
                PointManager.p2_eiroPoints = defaultEiropa;
                PointManager.p2_profPoints = defaultProfesija;
                PointManager.p2_labdPoints = defaultLabdariba;
                break;

            case 3:
                ScoreEntry_P1.SetActive(true);
                ScoreEntry_P2.SetActive(true);
                ScoreEntry_P3.SetActive(true);
                ScoreEntry_P4.SetActive(false);

                PointManager.p1_volmariniPoints = defaultVolmarini;
                PointManager.p1_valmPoints = defaultValmiera;
                PointManager.p1_eiroPoints = defaultEiropa;
                PointManager.p1_profPoints = defaultProfesija;
                PointManager.p1_labdPoints = defaultLabdariba;

                PointManager.p2_volmariniPoints = defaultVolmarini;
                PointManager.p2_valmPoints = defaultValmiera;
                PointManager.p2_eiroPoints = defaultEiropa;
                PointManager.p2_profPoints = defaultProfesija;
                PointManager.p2_labdPoints = defaultLabdariba;

                PointManager.p3_volmariniPoints = defaultVolmarini;
                PointManager.p3_valmPoints = defaultValmiera;
                PointManager.p3_eiroPoints = defaultEiropa;
                PointManager.p3_profPoints = defaultProfesija;
                PointManager.p3_labdPoints = defaultLabdariba;
                break;

            case 4:
                ScoreEntry_P1.SetActive(true);
                ScoreEntry_P2.SetActive(true);
                ScoreEntry_P3.SetActive(true);
                ScoreEntry_P4.SetActive(true);

                PointManager.p1_volmariniPoints = defaultVolmarini;
                PointManager.p1_valmPoints = defaultValmiera;
                PointManager.p1_eiroPoints = defaultEiropa;
                PointManager.p1_profPoints = defaultProfesija;
                PointManager.p1_labdPoints = defaultLabdariba;

                PointManager.p2_volmariniPoints = defaultVolmarini;
                PointManager.p2_valmPoints = defaultValmiera;
                PointManager.p2_eiroPoints = defaultEiropa;
                PointManager.p2_profPoints = defaultProfesija;
                PointManager.p2_labdPoints = defaultLabdariba;

                PointManager.p3_volmariniPoints = defaultVolmarini;
                PointManager.p3_valmPoints = defaultValmiera;
                PointManager.p3_eiroPoints = defaultEiropa;
                PointManager.p3_profPoints = defaultProfesija;
                PointManager.p3_labdPoints = defaultLabdariba;

                PointManager.p4_volmariniPoints = defaultVolmarini;
                PointManager.p4_valmPoints = defaultValmiera;
                PointManager.p4_eiroPoints = defaultEiropa;
                PointManager.p4_profPoints = defaultProfesija;
                PointManager.p4_labdPoints = defaultLabdariba;
                break;
        }

        // Player 1
        Name_P1_Text.text = PlayerManager.instance.player1_Name;

        // Copied after the resets above, so active rows start with the default values; all four
        // rows are filled, hidden ones included.
        Volmarini_P1_Text.text = PointManager.p1_volmariniPoints.ToString();
        Valmiera_P1_Text.text = PointManager.p1_valmPoints.ToString();
        Eiropa_P1_Text.text = PointManager.p1_eiroPoints.ToString();
        Profesija_P1_Text.text = PointManager.p1_profPoints.ToString();
        Labdariba_P1_Text.text = PointManager.p1_labdPoints.ToString();

        // Player 2
        Name_P2_Text.text = PlayerManager.instance.player2_Name;

        Volmarini_P2_Text.text = PointManager.p2_volmariniPoints.ToString();
        Valmiera_P2_Text.text = PointManager.p2_valmPoints.ToString();
        Eiropa_P2_Text.text = PointManager.p2_eiroPoints.ToString();
        Profesija_P2_Text.text = PointManager.p2_profPoints.ToString();
        Labdariba_P2_Text.text = PointManager.p2_labdPoints.ToString();

        // Player 3
        Name_P3_Text.text = PlayerManager.instance.player3_Name;

        Volmarini_P3_Text.text = PointManager.p3_volmariniPoints.ToString();
        Valmiera_P3_Text.text = PointManager.p3_valmPoints.ToString();
        Eiropa_P3_Text.text = PointManager.p3_eiroPoints.ToString();
        Profesija_P3_Text.text = PointManager.p3_profPoints.ToString();
        Labdariba_P3_Text.text = PointManager.p3_labdPoints.ToString();

        // Player 4
        Name_P4_Text.text = PlayerManager.instance.player4_Name;

        Volmarini_P4_Text.text = PointManager.p4_volmariniPoints.ToString();
        Valmiera_P4_Text.text = PointManager.p4_valmPoints.ToString();
        Eiropa_P4_Text.text = PointManager.p4_eiroPoints.ToString();
        Profesija_P4_Text.text = PointManager.p4_profPoints.ToString();
        Labdariba_P4_Text.text = PointManager.p4_labdPoints.ToString();
    }

    /// <summary>
    /// Re-copies all twenty counters every frame, for hidden rows too, so the board stays current
    /// without any call from PointManager; names are set only in Start and not refreshed here.
    /// </summary>
    void Update()
    {
        // Player 1
        Volmarini_P1_Text.text = PointManager.p1_volmariniPoints.ToString();
        Valmiera_P1_Text.text = PointManager.p1_valmPoints.ToString();
        Eiropa_P1_Text.text = PointManager.p1_eiroPoints.ToString();
        Profesija_P1_Text.text = PointManager.p1_profPoints.ToString();
        Labdariba_P1_Text.text = PointManager.p1_labdPoints.ToString();

        // Player 2
        Volmarini_P2_Text.text = PointManager.p2_volmariniPoints.ToString();
        Valmiera_P2_Text.text = PointManager.p2_valmPoints.ToString();
        Eiropa_P2_Text.text = PointManager.p2_eiroPoints.ToString();
        Profesija_P2_Text.text = PointManager.p2_profPoints.ToString();
        Labdariba_P2_Text.text = PointManager.p2_labdPoints.ToString();

        // Player 3
        Volmarini_P3_Text.text = PointManager.p3_volmariniPoints.ToString();
        Valmiera_P3_Text.text = PointManager.p3_valmPoints.ToString();
        Eiropa_P3_Text.text = PointManager.p3_eiroPoints.ToString();
        Profesija_P3_Text.text = PointManager.p3_profPoints.ToString();
        Labdariba_P3_Text.text = PointManager.p3_labdPoints.ToString();

        // Player 4
        Volmarini_P4_Text.text = PointManager.p4_volmariniPoints.ToString();
        Valmiera_P4_Text.text = PointManager.p4_valmPoints.ToString();
        Eiropa_P4_Text.text = PointManager.p4_eiroPoints.ToString();
        Profesija_P4_Text.text = PointManager.p4_profPoints.ToString();
        Labdariba_P4_Text.text = PointManager.p4_labdPoints.ToString();

    }
}
