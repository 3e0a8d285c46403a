/*
 * Rebuilds a score table under this object from ScoreManager whenever its change counter moves:
 * one row per player, each with a name and five score columns read by score type.
 */
using UnityEngine.UI;
using UnityEngine;

public class PlayerScoreList : MonoBehaviour {

	public GameObject playerScoreEntryPrefab;
	private ScoreManager scoreManager;
	private int lastChangeCounter;
    private int playerCount;

	void Start () {
		scoreManager = FindObjectOfType<ScoreManager>();
        playerCount = PlayerManager.instance.player_Count;

		if (scoreManager != null)
			lastChangeCounter = scoreManager.GetChangeCounter();
	}

    void Update()
    {
        if (scoreManager == null)
            return;

        // Comparing counters avoids rebuilding the rows every frame; each SetScore call in
        // ScoreManager raises the counter.
        if (scoreManager.GetChangeCounter() == lastChangeCounter)
            return;

        lastChangeCounter = scoreManager.GetChangeCounter();

        while (transform.childCount > 0) {
            var child = transform.GetChild(0);
            // Detaching first is needed because Destroy takes effect only at the end of the frame;
            // without it childCount would not drop and this loop would never end.
            child.SetParent(null);
            Destroy(child.gameObject);
        }

        string[] names = scoreManager.GetPlayerNames();

        // Loops to the player count, not names.Length, so ScoreManager must hold at least
        // playerCount names or names[i] throws.
        for (int i = 0; i < playerCount; i++)
        {
            GameObject entry = Instantiate(playerScoreEntryPrefab);
            entry.transform.SetParent(transform, false);
            // The prefab needs children named Name, Volmarini, Valmiera, Eiropa, Profesija and
            // Labdariba, each with a Text component.
            entry.transform.Find("Name").GetComponent<Text>().text = names[i];
            entry.transform.Find("Volmarini").GetComponent<Text>().text = scoreManager.GetScore(names[i], "Volmarini").ToString();
            entry.transform.Find("Valmiera").GetComponent<Text>().text = scoreManager.GetScore(names[i], "Valmiera").ToString();
            entry.transform.Find("Eiropa").GetComponent<Text>().text = scoreManager.GetScore(names[i], "Eiropa").ToString();
            entry.transform.Find("Profesija").GetComponent<Text>().text = scoreManager.GetScore(names[i], "Profesija").ToString();
            entry.transform.Find("Labdariba").GetComponent<Text>().text = scoreManager.GetScore(names[i], "Labdariba").ToString();
        }
    }

	
}
