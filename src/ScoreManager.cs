/*
 * Stores integer scores by player name and score type in nested dictionaries, created lazily on
 * first use, and counts every write so pollers such as PlayerScoreList can see when to refresh.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ScoreManager : MonoBehaviour {

    private Dictionary<string, Dictionary<string, int>> playerScores;
    private int changeCounter;

    private string p1_name;
    private string p2_name;
    private string p3_name;
    private string p4_name;

    private void Init()
    {
        if (playerScores != null)
            return;

        playerScores = new Dictionary<string, Dictionary<string, int>>();
    }

    /// <summary>
    /// A missing player or score type reads as 0, so ChangeScore can add to a score that was never
    /// set.
    /// </summary>
    public int GetScore(string username, string scoreType)
    {
        Init();

        if (!playerScores.ContainsKey(username))
            return 0;

        if (!playerScores[username].ContainsKey(scoreType))
            return 0;

        return playerScores[username][scoreType];
    }

    public void SetScore(string username, string scoreType, int value)
    {
        Init();
        // Raised on every write, even when the stored value does not change.
        changeCounter++;

        if (!playerScores.ContainsKey(username))
            playerScores[username] = new Dictionary<string, int>();

        playerScores[username][scoreType] = value;
    }

    public void ChangeScore(string username, string scoreType, int amount)
    {
        Init();

        int score = GetScore(username, scoreType);
        SetScore(username, scoreType, score + amount);

    }

    public string[] GetPlayerNames()
    {
        Init();
        return playerScores.Keys.ToArray();
    }

    public string[] GetPlayerNames(string sortingScoreType)
    {
        Init();
        // Ascending, lowest score first; a name without that score type sorts as 0.
        return playerScores.Keys.OrderBy(n => GetScore(n, sortingScoreType)).ToArray();
    }

    public int GetChangeCounter()
    {
        return changeCounter;
    }
}
