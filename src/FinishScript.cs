/*
 * Builds the end-of-game results screen from the scores kept in PointManager and the names in
 * PlayerManager. Start hides the titles panel and runs CountPoints, which sums each active
 * player's total, adds the mayor and eiroKom bonuses, writes a name-and-score line per player, and
 * packs the totals into pointArray in player order. GetHighestPoints then picks the overall winner
 * from that array, and four award methods each rank one raw score category (prof, valm, eiro,
 * labd) the same way. Every ranking uses one rule: a single highest value wins, and two or more
 * players sharing it produce the tie text instead of a name.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Linq;

public class FinishScript : MonoBehaviour {

	/// <summary>
	/// One score line per player slot; CountPoints enables only the first player_Count of them and
	/// disables the rest.
	/// </summary>
	public Text pointsP1Text, pointsP2Text, pointsP3Text, pointsP4Text;
    /// <summary>
    /// congratText shows the overall result; each of the other four shows either the winner's name
    /// or the tie text for one award.
    /// </summary>
    public Text congratText, lieliskaisSpecialists, valmierasPatriots, eiropasPilsonis, superFilantrops;
    /// <summary>
    /// Hidden in Start and switched afterwards by ShowHideTitles.
    /// </summary>
    public GameObject titlePanel;
    /// <summary>
    /// Per-player totals including bonuses; CountPoints computes and shows only the first
    /// player_Count of them.
    /// </summary>
    private int pointsP1, pointsP2, pointsP3, pointsP4;
    /// <summary>
    /// Totals of the active players in slot order, so index 0 is player 1; GetHighestPoints maps an
    /// index back to a name through that order.
    /// </summary>
    private int[] pointArray;
    /// <summary>
    /// Set by GetHighestPoints when two or more totals share the maximum.
    /// </summary>
    private bool hasDuplicates;
    /// <summary>
    /// Flat bonuses added by name match to the mayor holder and the eiroKom holder; both are 1
    /// here.
    /// </summary>
    private int mayorPoint = 1;
    private int eiroKomPoint = 1;

	// Use this for initialization
	void Start ()
	{
        titlePanel.SetActive(false);
        // Results are computed once when the scene starts; later score changes are not shown
        // unless CountPoints runs again.
        CountPoints();
    }
    // Switch titles on/off
    public void ShowHideTitles()
    {
        // Flips titlePanel based on its own active flag, so repeated calls alternate between shown
        // and hidden.
        if (titlePanel.activeSelf)
        {
            titlePanel.SetActive(false);
        }
        else if (!titlePanel.activeSelf)
        {
            titlePanel.SetActive(true);
        }
    }
    // Count up point per player
    void CountPoints()
	{
        // Each case sums the first N players as volmarini + valm + prof + eiro + 2 × labd. For
        // example 3 + 2 + 1 + 0 + (2 × 2) gives 10, and 11 if that player is also the mayor.
        // Counts outside 1 to 4 match no case, so no text is enabled and pointArray is not
        // assigned.
        switch (PlayerManager.instance.player_Count) {
            case 1:
                // Enable point results
				pointsP1Text.enabled = true;
				// Lines for absent players are disabled so only active players appear.
				pointsP2Text.enabled = false;
				pointsP3Text.enabled = false;
				pointsP4Text.enabled = false;

                // PLAYER ONE
				pointsP1 = PointManager.p1_volmariniPoints + PointManager.p1_valmPoints + PointManager.p1_profPoints + PointManager.p1_eiroPoints + (PointManager.p1_labdPoints * 2);
                // Bonuses must be added before the texts and pointArray below are built, or they
                // would not show or count toward the winner.
                CheckIfPlayerWasMayorOrEiroKom();

				pointsP1Text.text = PlayerManager.instance.player1_Name + ": " + pointsP1;

                // A one-element array can never hold a duplicate maximum, so a single player is
                // always announced as the winner.
                pointArray = new int[]{pointsP1};
				break;	

            case 2:
				// Enable point results
				pointsP1Text.enabled = true;
				pointsP2Text.enabled = true;
				pointsP3Text.enabled = false;
				pointsP4Text.enabled = false;

                // PLAYER ONE
				pointsP1 = PointManager.p1_volmariniPoints + PointManager.p1_valmPoints + PointManager.p1_profPoints + PointManager.p1_eiroPoints + (PointManager.p1_labdPoints * 2);
				// PLAYER TWO
				pointsP2 = PointManager.p2_volmariniPoints + PointManager.p2_valmPoints + PointManager.p2_profPoints + PointManager.p2_eiroPoints + (PointManager.p2_labdPoints * 2);
                // The bonus pass runs after every sum in the case because it adds to whichever
                // slot matches by name; a sum assigned after it would overwrite the added point.
                CheckIfPlayerWasMayorOrEiroKom();

				pointsP1Text.text = PlayerManager.instance.player1_Name + ": " + pointsP1;
				pointsP2Text.text = PlayerManager.instance.player2_Name + ": " + pointsP2;

                // The order here must match player1_Name through player4_Name, because the winner
                // is picked by index.
                pointArray = new int[]{pointsP1, pointsP2};
				break;
				
            case 3:
				// Enable point results
				pointsP1Text.enabled = true;
				pointsP2Text.enabled = true;
				pointsP3Text.enabled = true;
				pointsP4Text.enabled = false;
                
                // PLAYER ONE
				pointsP1 = PointManager.p1_volmariniPoints + PointManager.p1_valmPoints + PointManager.p1_profPoints + PointManager.p1_eiroPoints + (PointManager.p1_labdPoints * 2);
				// PLAYER TWO
				pointsP2 = PointManager.p2_volmariniPoints + PointManager.p2_valmPoints + PointManager.p2_profPoints + PointManager.p2_eiroPoints + (PointManager.p2_labdPoints * 2);
				// PLAYER THREE
				pointsP3 = PointManager.p3_volmariniPoints + PointManager.p3_valmPoints + PointManager.p3_profPoints + PointManager.p3_eiroPoints + (PointManager.p3_labdPoints * 2);
                CheckIfPlayerWasMayorOrEiroKom();

				pointsP1Text.text = PlayerManager.instance.player1_Name + ": " + pointsP1;
				pointsP2Text.text = PlayerManager.instance.player2_Name + ": " + pointsP2;
				pointsP3Text.text = PlayerManager.instance.player3_Name + ": " + pointsP3;

                pointArray = new int[]{pointsP1, pointsP2, pointsP3};
				break;
				
            case 4:
				// Enable point results
				pointsP1Text.enabled = true;
				pointsP2Text.enabled = true;
				pointsP3Text.enabled = true;
				pointsP4Text.enabled = true;

                // PLAYER ONE
				pointsP1 = PointManager.p1_volmariniPoints + PointManager.p1_valmPoints + PointManager.p1_profPoints + PointManager.p1_eiroPoints + (PointManager.p1_labdPoints * 2);
				// PLAYER TWO
				pointsP2 = PointManager.p2_volmariniPoints + PointManager.p2_valmPoints + PointManager.p2_profPoints + PointManager.p2_eiroPoints + (PointManager.p2_labdPoints * 2);
				// PLAYER THREE
				pointsP3 = PointManager.p3_volmariniPoints + PointManager.p3_valmPoints + PointManager.p3_profPoints + PointManager.p3_eiroPoints + (PointManager.p3_labdPoints * 2);
				// PLAYER FOUR
				pointsP4 = PointManager.p4_volmariniPoints + PointManager.p4_valmPoints + PointManager.p4_profPoints + PointManager.p4_eiroPoints + (PointManager.p4_labdPoints * 2);
                CheckIfPlayerWasMayorOrEiroKom();

				pointsP1Text.text = PlayerManager.instance.player1_Name + ": " + pointsP1;
				pointsP2Text.text = PlayerManager.instance.player2_Name + ": " + pointsP2;
				pointsP3Text.text = PlayerManager.instance.player3_Name + ": " + pointsP3;
				pointsP4Text.text = PlayerManager.instance.player4_Name + ": " + pointsP4;

                pointArray = new int[]{pointsP1, pointsP2, pointsP3, pointsP4};
				break;
				
        }
        
        // Count final results

        GetHighestPoints();

        // The four awards read PointManager directly and ignore the labd doubling and the bonuses,
        // so each ranks one raw category; each writes only its own text, so their order among
        // themselves does not matter.
        CalculateEiropasPilsonis();
        CalculateLielakaisSpecialists();
        CalculateSuperFilantrops();
        CalculateValmierasPatriots();
	}

    /// <summary>
    /// Finds the largest total, counts how many players reached it, and writes either the winner's
    /// name or the tie text to congratText. Example: {7, 9, 4} has 9 once at index 1, so player 2
    /// wins; {7, 9, 9} has 9 twice and is a tie.
    /// </summary>
    void GetHighestPoints() {
        int maxValue = pointArray.Max();
        // The position of the first highest total: 0 for player 1 through 3 for player 4.
        int maxValueIndex = pointArray.ToList().IndexOf(maxValue);
        // Counts every slot equal to the maximum, including the first one found, so a lone winner
        // gives exactly 1.
        int duplicatesCounter = 0;

        // Check for duplicates
        for (int i = 0; i <= pointArray.Length - 1; i++)
        {
            try
            {
                if (pointArray[i] == maxValue)
                {
                    duplicatesCounter++;
                }
            }
            catch (Exception e)
            {
                // An exception during the comparison is only logged, and counting continues with
                // the next slot.
                Debug.Log(e);
            }
        }

        // If max value is more than 1, we have duplicates
        if (duplicatesCounter >= 2)
        {
            // Two matching slots are enough for a tie; which players tied is not recorded.
            hasDuplicates = true;
        }
        else
        {
            hasDuplicates = false;
        }

        if (hasDuplicates == false)
        {
            // maxValueIndex is the first slot holding the maximum, and it is the only one here
            // because there is no tie.
            switch (maxValueIndex)
            {
                case 0:
                    congratText.text = "Uzvarēja " + PlayerManager.instance.player1_Name + "! Apsveicu!";
                    break;
                case 1:
                    congratText.text = "Uzvarēja " + PlayerManager.instance.player2_Name + "! Apsveicu!";
                    break;
                case 2:
                    congratText.text = "Uzvarēja " + PlayerManager.instance.player3_Name + "! Apsveicu!";
                    break;
                case 3:
                    congratText.text = "Uzvarēja " + PlayerManager.instance.player4_Name + "! Apsveicu!";
                    break;
            }
        }
        else
        {
            // A tie names nobody, even when every player has the same total.
            congratText.text = "Neizšķirts!";
        }
    }

    // Check if the player was or wasn't mayor or eiro kom
    void CheckIfPlayerWasMayorOrEiroKom()
    {
        // Mayor
        if (PointManager.mayorPlayer == PlayerManager.instance.player1_Name)
        {
            // Bonuses are matched by name, checked from player 1 to 4, and only the first matching
            // slot gets the point, so players sharing a name give it to the earlier one. The check
            // does not look at player_Count, so a match in a slot above it adds to a total that is
            // never shown.
            pointsP1 += mayorPoint;
        }
        else if (PointManager.mayorPlayer == PlayerManager.instance.player2_Name)
        {
            pointsP2 += mayorPoint;
        }
        else if (PointManager.mayorPlayer == PlayerManager.instance.player3_Name)
        {
            pointsP3 += mayorPoint;
        }
        else if (PointManager.mayorPlayer == PlayerManager.instance.player4_Name)
        {
            pointsP4 += mayorPoint;
        }

        // Eiro kom
        if (PointManager.eiroKomPlayer == PlayerManager.instance.player1_Name)
        {
            // This chain is separate from the mayor chain, so one player can collect both bonuses,
            // turning a total of 10 into 12.
            pointsP1 += eiroKomPoint;
        }
        else if (PointManager.eiroKomPlayer == PlayerManager.instance.player2_Name)
        {
            pointsP2 += eiroKomPoint;
        }
        else if (PointManager.eiroKomPlayer == PlayerManager.instance.player3_Name)
        {
            pointsP3 += eiroKomPoint;
        }
        else if (PointManager.eiroKomPlayer == PlayerManager.instance.player4_Name)
        {
            pointsP4 += eiroKomPoint;
        }
    }

	/// <summary>
	/// Ranks players by prof points only, with the same single-maximum rule as GetHighestPoints,
	/// and writes the leader's name or the tie text to lieliskaisSpecialists. With one player the
	/// list has a single entry, so that player always gets the award, even with 0 points.
	/// </summary>
	void CalculateLielakaisSpecialists()
	{
		List<int> pointsList = new List<int>();
        switch (PlayerManager.instance.player_Count)
        {
            case 1:
                pointsList.Add(PointManager.p1_profPoints);
                break;
            case 2:
                pointsList.Add(PointManager.p1_profPoints);
                pointsList.Add(PointManager.p2_profPoints);
                break;
            case 3:
                pointsList.Add(PointManager.p1_profPoints);
                pointsList.Add(PointManager.p2_profPoints);
                pointsList.Add(PointManager.p3_profPoints);
                break;
            case 4:
                pointsList.Add(PointManager.p1_profPoints);
                pointsList.Add(PointManager.p2_profPoints);
                pointsList.Add(PointManager.p3_profPoints);
                pointsList.Add(PointManager.p4_profPoints);
                break;
        }

        // The list holds player_Count entries in slot order, so an index maps straight back to a
        // player name.
        int maxValue = pointsList.Max();
        // IndexOf returns the first slot holding the maximum; it is used only when no other slot
        // shares that value.
        int maxValueIndex = pointsList.IndexOf(maxValue);
        int duplicatesCounter = 0;

        // Check for duplicates
        for (int i = 0; i <= pointsList.Count - 1; i++) {
            if (pointsList[i] == maxValue) {
                duplicatesCounter++;
            }
        }

        bool hasDub = false;

        // If max value is more than 1, we have duplicates
        if (duplicatesCounter >= 2) {
            hasDub = true;
        } else {
            hasDub = false;
        }

        if (hasDub == false) {
            switch (maxValueIndex) {
                case 0:
                    lieliskaisSpecialists.text = PlayerManager.instance.player1_Name;
                    break;
                case 1:
                    lieliskaisSpecialists.text = PlayerManager.instance.player2_Name;
                    break;
                case 2:
                    lieliskaisSpecialists.text = PlayerManager.instance.player3_Name;
                    break;
                case 3:
                    lieliskaisSpecialists.text = PlayerManager.instance.player4_Name;
                    break;
            }
        }
        else if (hasDub == true)
        {
            lieliskaisSpecialists.text = "Neizšķirts!";
        }

		pointsList.Clear();
	}

	/// <summary>
	/// Same ranking as the specialist award, applied to valm points. Example: {4, 6, 6, 1} counts 6
	/// twice and shows the tie text.
	/// </summary>
	void CalculateValmierasPatriots()
	{
		List<int> pointsList = new List<int>();
        switch (PlayerManager.instance.player_Count)
        {
            case 1:
                pointsList.Add(PointManager.p1_valmPoints);
                break;
            case 2:
                pointsList.Add(PointManager.p1_valmPoints);
                pointsList.Add(PointManager.p2_valmPoints);
                break;
            case 3:
                pointsList.Add(PointManager.p1_valmPoints);
                pointsList.Add(PointManager.p2_valmPoints);
                pointsList.Add(PointManager.p3_valmPoints);
                break;
            case 4:
                pointsList.Add(PointManager.p1_valmPoints);
                pointsList.Add(PointManager.p2_valmPoints);
                pointsList.Add(PointManager.p3_valmPoints);
                pointsList.Add(PointManager.p4_valmPoints);
                break;
        }

        int maxValue = pointsList.Max();
        int maxValueIndex = pointsList.IndexOf(maxValue);
        int duplicatesCounter = 0;

        // Check for duplicates
        for (int i = 0; i <= pointsList.Count - 1; i++) {
            if (pointsList[i] == maxValue) {
                duplicatesCounter++;
            }
        }

        bool hasDub = false;

        // If max value is more than 1, we have duplicates
        if (duplicatesCounter >= 2) {
            hasDub = true;
        } else {
            hasDub = false;
        }

        if (hasDub == false) {
            switch (maxValueIndex) {
                case 0:
                    valmierasPatriots.text = PlayerManager.instance.player1_Name;
                    break;
                case 1:
                    valmierasPatriots.text = PlayerManager.instance.player2_Name;
                    break;
                case 2:
                    valmierasPatriots.text = PlayerManager.instance.player3_Name;
                    break;
                case 3:
                    valmierasPatriots.text = PlayerManager.instance.player4_Name;
                    break;
            }
        } else if (hasDub == true) {
            valmierasPatriots.text = "Neizšķirts!";
        }

		pointsList.Clear();
	}

	/// <summary>
	/// Same ranking applied to eiro points; leading here is unrelated to the eiroKom bonus, which
	/// goes by the name stored in PointManager.eiroKomPlayer.
	/// </summary>
	void CalculateEiropasPilsonis()
	{
		List<int> pointsList = new List<int>();

        switch (PlayerManager.instance.player_Count)
        {
            case 1:
                pointsList.Add(PointManager.p1_eiroPoints);
                break;
            case 2:
                pointsList.Add(PointManager.p1_eiroPoints);
                pointsList.Add(PointManager.p2_eiroPoints);
                break;
            case 3:
                pointsList.Add(PointManager.p1_eiroPoints);
                pointsList.Add(PointManager.p2_eiroPoints);
                pointsList.Add(PointManager.p3_eiroPoints);
                break;
            case 4:
                pointsList.Add(PointManager.p1_eiroPoints);
                pointsList.Add(PointManager.p2_eiroPoints);
                pointsList.Add(PointManager.p3_eiroPoints);
                pointsList.Add(PointManager.p4_eiroPoints);
                break;
        }

        int maxValue = pointsList.Max();
        int maxValueIndex = pointsList.IndexOf(maxValue);
        int duplicatesCounter = 0;

        // Check for duplicates
        for (int i = 0; i <= pointsList.Count - 1; i++)
        {
            if (pointsList[i] == maxValue)
            {
                duplicatesCounter++;
            }
        }

        bool hasDub = false;

        // If max value is more than 1, we have duplicates
        if (duplicatesCounter >= 2)
        {
            hasDub = true;
        }
        else
        {
            hasDub = false;
        }

        if (hasDub == false)
        {
            switch (maxValueIndex)
            {
                case 0:
                    eiropasPilsonis.text = PlayerManager.instance.player1_Name;
                    break;
                case 1:
                    eiropasPilsonis.text = PlayerManager.instance.player2_Name;
                    break;
                case 2:
                    eiropasPilsonis.text = PlayerManager.instance.player3_Name;
                    break;
                case 3:
                    eiropasPilsonis.text = PlayerManager.instance.player4_Name;
                    break;
            }
        }
        else if (hasDub == true)
        {
            eiropasPilsonis.text = "Neizšķirts!";
        }

        pointsList.Clear();
	}

	/// <summary>
	/// Same ranking applied to raw labd points; because the total doubles labd for every player
	/// alike, the order matches what doubled values would give.
	/// </summary>
	void CalculateSuperFilantrops()
	{
		List<int> pointsList = new List<int>();
        switch (PlayerManager.instance.player_Count)
        {
            case 1:
                pointsList.Add(PointManager.p1_labdPoints);
                break;
            case 2:
                pointsList.Add(PointManager.p1_labdPoints);
                pointsList.Add(PointManager.p2_labdPoints);
                break;
            case 3:
                pointsList.Add(PointManager.p1_labdPoints);
                pointsList.Add(PointManager.p2_labdPoints);
                pointsList.Add(PointManager.p3_labdPoints);
                break;
            case 4:
                pointsList.Add(PointManager.p1_labdPoints);
                pointsList.Add(PointManager.p2_labdPoints);
                pointsList.Add(PointManager.p3_labdPoints);
                pointsList.Add(PointManager.p4_labdPoints);
                break;
        }

        int maxValue = pointsList.Max();
        int maxValueIndex = pointsList.IndexOf(maxValue);
        int duplicatesCounter = 0;

        // Check for duplicates
        for (int i = 0; i <= pointsList.Count - 1; i++) {
            if (pointsList[i] == maxValue) {
                duplicatesCounter++;
            }
        }

        bool hasDub = false;

        // If max value is more than 1, we have duplicates
        if (duplicatesCounter >= 2) {
            hasDub = true;
        } else {
            hasDub = false;
        }

        if (hasDub == false) {
            switch(maxValueIndex) {
                case 0:
                    superFilantrops.text = PlayerManager.instance.player1_Name;
                    break;
                case 1:
                    superFilantrops.text = PlayerManager.instance.player2_Name;
                    break;
                case 2:
                    superFilantrops.text = PlayerManager.instance.player3_Name;
                    break;
                case 3:
                    superFilantrops.text = PlayerManager.instance.player4_Name;
                    break;
            }
        } else if (hasDub == true) {
            superFilantrops.text = "Neizšķirts!";
        }

		pointsList.Clear();
	}
}
