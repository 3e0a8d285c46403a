using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the players chosen in PlayerSetup: count, names, professions and extra professions. It is
/// kept across scene loads, so every later scene reads the same players.
/// </summary>
public class PlayerManager : MonoBehaviour
{
    public int player_Count;

    public string player1_Name;
    public string player2_Name;
    public string player3_Name;
    public string player4_Name;

    public string player1_Profession;
    public string player2_Profession;
    public string player3_Profession;
    public string player4_Profession;

    public string player1_ProfessionExtra;
    public string player2_ProfessionExtra;
    public string player3_ProfessionExtra;
    public string player4_ProfessionExtra;

    public bool player1_HasExtra;
    public bool player2_HasExtra;
    public bool player3_HasExtra;
    public bool player4_HasExtra;

    /// <summary>
    /// Filled in the inspector, in the order of PlayerSetup's list, all available.
    /// </summary>
    public List<ProfessionClass> _professionList = new List<ProfessionClass>();

    private static PlayerManager _instance;

    public static PlayerManager instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<PlayerManager>();
            }
            return _instance;
        }
    }

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }

    public void ResetPlayers()
    {
        player1_Name = null;
        player2_Name = null;
        player3_Name = null;
        player4_Name = null;

        player1_Profession = null;
        player2_Profession = null;
        player3_Profession = null;
        player4_Profession = null;

        player1_ProfessionExtra = null;
        player2_ProfessionExtra = null;
        player3_ProfessionExtra = null;
        player4_ProfessionExtra = null;

        player1_HasExtra = false;
        player2_HasExtra = false;
        player3_HasExtra = false;
        player4_HasExtra = false;

        for (int i = 0; i < _professionList.Count; i++)
        {
            _professionList[i].isAvailable = true;
        }
    }
}
