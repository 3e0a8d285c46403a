/*
 * Drives a player setup screen where a slider value of one to four unlocks that many name fields,
 * profession buttons and profession labels. Names and professions are written into the shared
 * PlayerManager instance. Profession choices, whether picked from a per-player panel or drawn at
 * random, run through an availability pass that marks taken professions in PlayerManager's
 * profession list and greys out their buttons. CheckAndLoad rejects duplicate names and empty
 * enabled fields, then a coroutine loads the requested scene asynchronously behind a loading
 * canvas with a progress slider.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerSetup : MonoBehaviour
{
    /// <summary>
    /// Truncated slider value, copied into PlayerManager.player_Count on every slider change.
    /// </summary>
    public int playerCount;
    private string sliderTextString = "1";
    /// <summary>
    /// Local copies of the entered names, filled only by ChangePlayerName;
    /// CheckIfNameDuplicatesExist reads these rather than the input fields themselves.
    /// </summary>
    private string player1_name, player2_name, player3_name, player4_name;

    /// <summary>
    /// Start overwrites all four slots with the player1..4 inputs, so anything assigned here in the
    /// inspector is replaced.
    /// </summary>
    public InputField[] allInputFields = new InputField[4];
    public InputField player1_input;
    public InputField player2_input;
    public InputField player3_input;
    public InputField player4_input;

    public Button player1_profBut;
    public Button player2_profBut;
    public Button player3_profBut;
    public Button player4_profBut;

    public Image player1_profLabel;
    public Image player2_profLabel;
    public Image player3_profLabel;
    public Image player4_profLabel;

    /// <summary>
    /// Indexed 0..3 like the inputs; the label colour is read back in CheckIfAllFieldsComplete to
    /// tell which players are active.
    /// </summary>
    private Image[] allProfessionLabels = new Image[4];
    Text player1_profLabelText;
    Text player2_profLabelText;
    Text player3_profLabelText;
    Text player4_profLabelText;

    private Text[] allProfessionLabelText = new Text[4];

    public GameObject professionPanel_P1, professionPanel_P2, professionPanel_P3, professionPanel_P4;

    public Text sliderText;
    public Slider slider;
    public Canvas loadingCanvas;
    public Canvas playerSetupCanvas;
    public Slider loadingSlider;

    List<string> allProfesionsList = new List<string>();
    /// <summary>
    /// Professions currently taken by any player, kept in step with PlayerManager's isAvailable
    /// flags by CheckProfessionAvailability and consulted by GenerateRandomProfession.
    /// </summary>
    List<string> usedProfessionsList = new List<string>();

    public Text alertText;

    /// <summary>
    /// Buttons of the most recently refreshed profession panel; DisableUsedProfessions indexes them
    /// in parallel with PlayerManager's profession list.
    /// </summary>
    private Button[] professionButtons;

    /// <summary>
    /// Besides tinting, these colours act as the active/inactive flag for each profession label, so
    /// the two should differ.
    /// </summary>
    public Color disabledColor;
    public Color enabledColor;
    List<string> allPlayerNames = new List<string>();

    private void Start()
    {
        usedProfessionsList.Clear();

        // Shows the setup UI and hides the loading canvas until a scene load starts.
        playerSetupCanvas.enabled = true;
        loadingCanvas.enabled = false;

        professionPanel_P1.SetActive(false);
        professionPanel_P2.SetActive(false);
        professionPanel_P3.SetActive(false);
        professionPanel_P4.SetActive(false);

        // The label texts are cached here; UpdateUI and the completeness check both write or read
        // them.
        player1_profLabelText = player1_profLabel.GetComponentInChildren<Text>();
        player2_profLabelText = player2_profLabel.GetComponentInChildren<Text>();
        player3_profLabelText = player3_profLabel.GetComponentInChildren<Text>();
        player4_profLabelText = player4_profLabel.GetComponentInChildren<Text>();

        alertText.text = string.Empty;

        allInputFields[0] = player1_input;
        allInputFields[1] = player2_input;
        allInputFields[2] = player3_input;
        allInputFields[3] = player4_input;

        allProfessionLabels[0] = player1_profLabel;
        allProfessionLabels[1] = player2_profLabel;
        allProfessionLabels[2] = player3_profLabel;
        allProfessionLabels[3] = player4_profLabel;

        allProfessionLabelText[0] = player1_profLabelText;
        allProfessionLabelText[1] = player2_profLabelText;
        allProfessionLabelText[2] = player3_profLabelText;
        allProfessionLabelText[3] = player4_profLabelText;

        // Pool of names that GenerateRandomProfession draws from; it is separate from
        // PlayerManager's profession list.
        allProfesionsList.Add("ārsts");
        allProfesionsList.Add("aktieris");
        allProfesionsList.Add("skolotājs");
        allProfesionsList.Add("ugunsdzēsējs");
        allProfesionsList.Add("šoferis");
        allProfesionsList.Add("amatnieks");
        allProfesionsList.Add("maiznieks");
        allProfesionsList.Add("bibliotekārs");
        allProfesionsList.Add("uzņēmējs");
        allProfesionsList.Add("frizieris");

        // Applies the slider's starting value; OnEnable runs before Start and has already done
        // this through ChangeValue.
        EnableDisablePlayers((int)slider.value);

    }
    public void OnDisable()
    {
        // RemoveAllListeners clears runtime listeners, so re-enabling the object and calling
        // AddListener again does not register ChangeValue twice.
        slider.onValueChanged.RemoveAllListeners();
    }
    public void OnEnable()
    {
        slider.onValueChanged.AddListener(ChangeValue);
        // Runs the handler once by hand so the label, player count and field states match the
        // slider before any drag.
        ChangeValue(slider.value);
    }

    /// <summary>
    /// The label shows the passed value, while the count comes from slider.value truncated to int;
    /// a value of 3 yields "3" and unlocks players 1 to 3.
    /// </summary>
    public void ChangeValue(float textUpdateNumber){
        sliderTextString = textUpdateNumber.ToString();
        sliderText.text = sliderTextString;

        playerCount = (int)slider.value;
        PlayerManager.instance.player_Count = playerCount;

        EnableDisablePlayers(playerCount);
    }
    /// <summary>
    /// The panel is activated before DisableUsedProfessions because GetComponentsInChildren skips
    /// inactive objects by default, and an inactive panel would return no buttons to index.
    /// </summary>
    public void OpenProfessionPanel(int playerNumber)
    {
        switch (playerNumber)
        {
            case 1:
                professionPanel_P1.SetActive(true);
                DisableUsedProfessions(1);
                break;
            case 2:
                professionPanel_P2.SetActive(true);
                DisableUsedProfessions(2);
                break;
            case 3:
                professionPanel_P3.SetActive(true);
                DisableUsedProfessions(3);
                break;
            case 4:
                professionPanel_P4.SetActive(true);
                DisableUsedProfessions(4);
                break;
        }
    }
    /// <summary>
    /// Closes every panel regardless of which one was open.
    /// </summary>
    public void CloseProfessionPanel()
    {
        professionPanel_P1.SetActive(false);
        professionPanel_P2.SetActive(false);
        professionPanel_P3.SetActive(false);
        professionPanel_P4.SetActive(false);
    }
    /// <summary>
    /// Player slots up to playerCount get interactable fields and buttons plus enabledColor labels,
    /// and the rest are disabled; a value outside 1..4 leaves the current state unchanged.
    /// </summary>
    void EnableDisablePlayers(int playerCount)
    {
        switch (playerCount)
        {
            case 1:
                player1_input.interactable = true;
                player2_input.interactable = false;
                player3_input.interactable = false;
                player4_input.interactable = false;

                player1_profBut.interactable = true;
                player2_profBut.interactable = false;
                player3_profBut.interactable = false;
                player4_profBut.interactable = false;

                player1_profLabel.color = enabledColor;
                player2_profLabel.color = disabledColor;
                player3_profLabel.color = disabledColor;
                player4_profLabel.color = disabledColor;
                break;
            case 2:
                player1_input.interactable = true;
                player2_input.interactable = true;
                player3_input.interactable = false;
                player4_input.interactable = false;

                player1_profBut.interactable = true;
                player2_profBut.interactable = true;
                player3_profBut.interactable = false;
                player4_profBut.interactable = false;

                player1_profLabel.color = enabledColor;
                player2_profLabel.color = enabledColor;
                player3_profLabel.color = disabledColor;
                player4_profLabel.color = disabledColor;
                break;
            case 3:
                player1_input.interactable = true;
                player2_input.interactable = true;
                player3_input.interactable = true;
                player4_input.interactable = false;

                player1_profBut.interactable = true;
                player2_profBut.interactable = true;
                player3_profBut.interactable = true;
                player4_profBut.interactable = false;

                player1_profLabel.color = enabledColor;
                player2_profLabel.color = enabledColor;
                player3_profLabel.color = enabledColor;
                player4_profLabel.color = disabledColor;
                break;
            case 4:
                player1_input.interactable = true;
                player2_input.interactable = true;
                player3_input.interactable = true;
                player4_input.interactable = true;

                player1_profBut.interactable = true;
                player2_profBut.interactable = true;
                player3_profBut.interactable = true;
                player4_profBut.interactable = true;

                player1_profLabel.color = enabledColor;
                player2_profLabel.color = enabledColor;
                player3_profLabel.color = enabledColor;
                player4_profLabel.color = enabledColor;
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Copies all four professions from PlayerManager into the labels; these texts are what
    /// CheckIfAllFieldsComplete checks for emptiness.
    /// </summary>
    void UpdateUI()
    {
        player1_profLabelText.text = PlayerManager.instance.player1_Profession;
        player2_profLabelText.text = PlayerManager.instance.player2_Profession;
        player3_profLabelText.text = PlayerManager.instance.player3_Profession;
        player4_profLabelText.text = PlayerManager.instance.player4_Profession;
    }
    public void ChangePlayerProfession(int playerNumber, string profession)
    {
        // The call after the assignment below reruns the availability pass with the new choice, so
        // the old profession is freed and the new one marked taken.
        DisableUsedProfessions(playerNumber);

        switch (playerNumber)
        {
            case 1:
                PlayerManager.instance.player1_Profession = profession;
                DisableUsedProfessions(1);
                break;
            case 2:
                PlayerManager.instance.player2_Profession = profession;
                DisableUsedProfessions(2);
                break;
            case 3:
                PlayerManager.instance.player3_Profession = profession;
                DisableUsedProfessions(3);
                break;
            case 4:
                PlayerManager.instance.player4_Profession = profession;
                DisableUsedProfessions(4);
                break;
            default:
                break;
        }
        // Labels are refreshed before the panels close so the chosen profession is visible
        // immediately.
        UpdateUI();
        CloseProfessionPanel();
    }
    /// <summary>
    /// Meant to be called with the player's slot number; it mirrors the input text both to
    /// PlayerManager and to the local name cache used for duplicate checks.
    /// </summary>
    public void ChangePlayerName(int playerNumber)
    {
        switch (playerNumber)
        {
            case 1:
                PlayerManager.instance.player1_Name = player1_input.text;
                player1_name = player1_input.text;
                break;
            case 2:
                PlayerManager.instance.player2_Name = player2_input.text;
                player2_name = player2_input.text;
                break;
            case 3:
                PlayerManager.instance.player3_Name = player3_input.text;
                player3_name = player3_input.text;
                break;
            case 4:
                PlayerManager.instance.player4_Name = player4_input.text;
                player4_name = player4_input.text;
                break;
            default:
                break;
        }
       
    }
    /// <summary>
    /// For each entry in PlayerManager's profession list, an entry held by any player as main or
    /// extra profession is made unavailable, and every other entry becomes available again. An
    /// entry is added to usedProfessionsList only when it flips from available to unavailable, so
    /// repeated passes do not add it twice. For example, if player 1 switches from profession A to
    /// B, A becomes available and is removed, and B becomes unavailable and is added.
    /// </summary>
    void CheckProfessionAvailability()
    {
        for (int i = 0; i < PlayerManager.instance._professionList.Count; i++)
        {
            if (PlayerManager.instance._professionList[i].profession == PlayerManager.instance.player1_Profession
            || PlayerManager.instance._professionList[i].profession == PlayerManager.instance.player2_Profession
            || PlayerManager.instance._professionList[i].profession == PlayerManager.instance.player3_Profession
            || PlayerManager.instance._professionList[i].profession == PlayerManager.instance.player4_Profession
            || PlayerManager.instance._professionList[i].profession == PlayerManager.instance.player1_ProfessionExtra
            || PlayerManager.instance._professionList[i].profession == PlayerManager.instance.player2_ProfessionExtra
            || PlayerManager.instance._professionList[i].profession == PlayerManager.instance.player3_ProfessionExtra
            || PlayerManager.instance._professionList[i].profession == PlayerManager.instance.player4_ProfessionExtra
            )
            {
                if (PlayerManager.instance._professionList[i].isAvailable)
                {
                    PlayerManager.instance._professionList[i].isAvailable = false;
                    usedProfessionsList.Add(PlayerManager.instance._professionList[i].profession);
                }
                
            }
            else
            {
                PlayerManager.instance._professionList[i].isAvailable = true;
                usedProfessionsList.Remove(PlayerManager.instance._professionList[i].profession);

            }
        }
    }
    /// <summary>
    /// Picks the buttons of the given player's panel and recomputes availability. Button i is then
    /// toggled only when its child Text equals entry i of the profession list, so the panel must
    /// list its buttons in the same order as the list and have at least as many of them.
    /// </summary>
    void DisableUsedProfessions(int playerNumber)
    {

        switch (playerNumber)
        {
            case 1:
                professionButtons = professionPanel_P1.GetComponentsInChildren<Button>();
                break;
            case 2:
                professionButtons = professionPanel_P2.GetComponentsInChildren<Button>();
                break;
            case 3:
                professionButtons = professionPanel_P3.GetComponentsInChildren<Button>();
                break;
            case 4:
                professionButtons = professionPanel_P4.GetComponentsInChildren<Button>();
                break;
        }
        // Availability is recomputed before the buttons are touched so their interactable state
        // reflects the latest assignments.
        CheckProfessionAvailability();

        for (int i = 0; i < PlayerManager.instance._professionList.Count; i++)
        {
            if (PlayerManager.instance._professionList[i].profession == professionButtons[i].GetComponentInChildren<Text>().text)
            {
                if (!PlayerManager.instance._professionList[i].isAvailable)
                {
                    professionButtons[i].interactable = false;
                }
                else
                {
                    professionButtons[i].interactable = true;
                }

            }
        }
    }
    /// <summary>
    /// The random pick is stored before UpdateUI and DisableUsedProfessions so that both the label
    /// and the button states include it.
    /// </summary>
    public void RandomProf(int playerNumber) 
    {
        switch (playerNumber)
        {
            case 1:
                PlayerManager.instance.player1_Profession = GenerateRandomProfession();
                break;
            case 2:
                PlayerManager.instance.player2_Profession = GenerateRandomProfession();
                break;
            case 3:
                PlayerManager.instance.player3_Profession = GenerateRandomProfession();
                break;
            case 4:
                PlayerManager.instance.player4_Profession = GenerateRandomProfession();
                break;
            default:
                break;
        }
        UpdateUI();
        DisableUsedProfessions(playerNumber);
        CloseProfessionPanel();
    }
    /// <summary>
    /// Draws uniformly from the ten names; Random.Range with int bounds excludes the upper bound,
    /// giving indices 0..9. A name found in usedProfessionsList, as last refreshed by the
    /// availability pass, causes a recursive redraw.
    /// </summary>
    string GenerateRandomProfession()
    {
        string generatedProfession = allProfesionsList[Random.Range(0, allProfesionsList.Count)];

        if (!usedProfessionsList.Contains(generatedProfession))
        {
            return generatedProfession;
        }
        else
        {
            return GenerateRandomProfession();
        }
    }

    /// <summary>
    /// Only non-empty cached names are compared, so blank slots never count as duplicates.
    /// HashSet.Add returns false on a repeat, and the comparison is case-sensitive: "A" and "a" are
    /// treated as different names.
    /// </summary>
    bool CheckIfNameDuplicatesExist()
    {
        allPlayerNames.Clear();
        if (!string.IsNullOrEmpty(player1_name)){
            allPlayerNames.Add(player1_name);
        }
        if (!string.IsNullOrEmpty(player2_name))
        {
            allPlayerNames.Add(player2_name);
        }
        if (!string.IsNullOrEmpty(player3_name))
        {
            allPlayerNames.Add(player3_name);
        }
        if (!string.IsNullOrEmpty(player4_name))
        {
            allPlayerNames.Add(player4_name);
        }

        HashSet<string> set = new HashSet<string>(); //a hashset doesn't contain any duplicates
        for (int i = 0; i < allPlayerNames.Count; i++)
        {
            if (!set.Add(allPlayerNames[i]))
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Returns false if any interactable name field is empty or any label coloured enabledColor has
    /// empty text; disabled slots are ignored by both tests.
    /// </summary>
    bool CheckIfAllFieldsComplete()
    {
        if ((allInputFields[0].interactable && allInputFields[0].text == string.Empty
            || allInputFields[1].interactable && allInputFields[1].text == string.Empty
            || allInputFields[2].interactable && allInputFields[2].text == string.Empty
            || allInputFields[3].interactable && allInputFields[3].text == string.Empty
            || allProfessionLabels[0].color == enabledColor && allProfessionLabelText[0].text == string.Empty
            || allProfessionLabels[1].color == enabledColor && allProfessionLabelText[1].text == string.Empty
            || allProfessionLabels[2].color == enabledColor && allProfessionLabelText[2].text == string.Empty
            || allProfessionLabels[3].color == enabledColor && allProfessionLabelText[3].text == string.Empty))
        {
            return false;
        }
        return true;
    }
    /// <summary>
    /// Duplicate names are checked first, so when both checks would fail only the duplicate-name
    /// alert is shown; the alert is cleared only on success, just before loading.
    /// </summary>
    public void CheckAndLoad(string levelName)
    {
        if (CheckIfNameDuplicatesExist())
        {
            alertText.text = "Ievadiet atšķirīgus vārdus!";
        }
        else if (!CheckIfAllFieldsComplete())
        {
            alertText.text = "Jāaizpilda visi lauki!";
        }
        else
        {
            alertText.text = string.Empty;
            LoadLevel(levelName);
        }
        
    }
    public void LoadLevel(string levelName)
    {
        // Returning to the main menu clears the stored player data before the scene changes.
        if (levelName == "MainMenu")
        {
            PlayerManager.instance.ResetPlayers();
        }
        StartCoroutine(DisplayLoadingScreen(levelName));
    }
    IEnumerator DisplayLoadingScreen(string levelName)
    {
        // The loading canvas is switched on before the load starts so it covers the screen while
        // the new scene streams in.
        loadingCanvas.enabled = true;

        AsyncOperation async = SceneManager.LoadSceneAsync(levelName);

        while (!async.isDone)
        {
            // progress runs from 0 to 1 (Unity reports up to 0.9 until activation) and is scaled
            // to a whole percent, so the slider's maximum should be 100: 0.5 shows as 50.
            int loadProgress = (int)(async.progress * 100);

            loadingSlider.value = loadProgress;
            // Yields one frame per iteration so the slider redraws; the loop ends once the scene
            // has finished loading and activated.
            yield return null;
        }

    }

}
