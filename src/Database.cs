/*
 * Runs the quiz: it reads multiple-choice questions from a SQLite file, shows one on a canvas,
 * checks the clicked answer and awards points. generateNumber counts a category's rows into
 * _itemCount, which the repeat rules in CheckQuestionAvailability rely on. generateQuestion draws
 * a random row, draws again while the check refuses it, and records the row's index in that
 * category's used list. The static hasAnswered and hasAnsweredExtra flags and hasClickedOnce
 * decide what a click does. A first click scores the main question, and a player with an extra
 * profession then gets a second Profesija question through AnswerChecking. After the last answer a
 * coroutine hides the canvas and passes the turn.
 */
using UnityEngine;
using UnityEngine.UI;
using Mono.Data.SqliteClient;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using System;

public class Database : MonoBehaviour 
{
    private string _constr;
    private IDbConnection _dbc;
    /// <summary>
    /// Every query shares these fields and sets them back to null after use, so each query must
    /// finish before the next one starts.
    /// </summary>
    private IDbCommand _dbcm;
    private IDataReader _dbr;

    /// <summary>
    /// Row count from the last generateNumber call, 0 until then. It caps the Valmiera and Eiropa
    /// used lists and sets when the Profesija list clears.
    /// </summary>
    private int _itemCount;
    private string question;
    private string answerA;
    private string answerB;
    private string answerC;
    /// <summary>
    /// Holds the text of the right choice rather than a letter. An answer is right when its text
    /// equals this value.
    /// </summary>
    private string correctAnswer;

    private int randNumber;

    public Text questionText;
    public Text answerAText;
    public Text answerBText;
    public Text answerCText;
    private Button answerAButton;
    private Button answerBButton;
    private Button answerCButton;

    public Canvas questionCanvas;
    public Image questionPanel;
    public string questionType;

    /// <summary>
    /// With hasClickedOnce, these pick the branch in the answer handlers. Both false means the main
    /// question is open. hasAnswered alone means the extra question is open. Both true means no
    /// question is open.
    /// </summary>
    public static bool hasAnswered;
    public static bool hasAnsweredExtra;
    /// <summary>
    /// Set by the first click and cleared only when a new question is generated, so further clicks
    /// on the same question do nothing.
    /// </summary>
    private bool hasClickedOnce;

    public PointManager pointManager;
    public SwitchPlayers switchPlayers;

    public Color color_Profession;
    public Color color_Valmiera;
    public Color color_Eiropa;

   [SerializeField]
   List<UsedProfessions> usedProfessionIndexes = new List<UsedProfessions>();
    /// <summary>
    /// Used row indexes, taken from column 0 of each draw.
    /// </summary>
    List<int> usedValmieraIndexes = new List<int>();
    List<int> usedEiropaIndexes = new List<int>();
    private int questionIndex;
   private UsedProfessions usedProfessions;


	void Awake()
    {
        // Replaces each inspector reference with the component of that type on its GameObject.
        pointManager = pointManager.GetComponent<PointManager>();
        switchPlayers = switchPlayers.GetComponent<SwitchPlayers>();
        // Each answer Text sits under its Button, whose image is recolored green or red after a
        // click.
        answerAButton = answerAText.transform.parent.gameObject.GetComponent<Button>();
        answerBButton = answerBText.transform.parent.gameObject.GetComponent<Button>();
        answerCButton = answerCText.transform.parent.gameObject.GetComponent<Button>();

        questionCanvas.enabled = false;
        // SQLite URI for questionsDB.db in the Resources folder under Application.dataPath.
        _constr = "URI=file:" + Application.dataPath + "/Resources/questionsDB.db";

        
        // An existing connection is closed and replaced instead of being left open beside the new
        // one.
        if(_dbc == null)
        {
            OpenDatabase();
        }
        else
        {
            CloseDatabase();
            OpenDatabase();
        }

        randNumber = 1;

        question = null;
        answerA = null;
        answerB = null;
        answerC = null;
        correctAnswer = null;
        questionType = null;

        questionText.text = null;
        answerAText.text = null;
        answerBText.text = null;
        answerCText.text = null;

        // With both flags true, neither branch of the answer handlers matches, so clicks do
        // nothing until a question is generated.
        hasAnswered = true;
        hasAnsweredExtra = true;

        usedEiropaIndexes.Clear();
        usedProfessionIndexes.Clear();
        usedValmieraIndexes.Clear();
    }

    public void OpenDatabase()
    {
        _dbc = new SqliteConnection(_constr);
        _dbc.Open();
    }

    public void CloseDatabase()
    {
        _dbc.Close();
        _dbc = null;
    }

    /// <summary>
    /// Counts the rows of the table named by type into _itemCount for later
    /// CheckQuestionAvailability calls, and clears the answer flags.
    /// </summary>
    public void generateNumber(string type)
    {
        hasAnswered = false;
        hasAnsweredExtra = false;
        hasClickedOnce = false;

        _dbcm = _dbc.CreateCommand();
        // The table name goes inside single quotes with any quote in it doubled, so a name such as
        // O'x stays one literal.
        _dbcm.CommandText = "SELECT COUNT(*) FROM '" + type.Replace("'", "''") + "';";
        _dbr = _dbcm.ExecuteReader();
        while (_dbr.Read())
        {
            _itemCount = _dbr.GetInt16(0);
        }
        _dbr.Close(); _dbr = null;
        _dbcm.Dispose(); _dbcm = null;

        // The int overload's upper bound is exclusive, so 40 rows give a number from 1 to 40.
        randNumber = UnityEngine.Random.Range(1, _itemCount + 1);
    }
    /// <summary>
    /// Draws a random row from the category table, shows it and records its index. Columns are read
    /// by position: 0 is the index, 1 the question, 2 to 4 the choices and 5 the right answer's
    /// text. If the query returns no row, the fields keep the previous question's values.
    /// </summary>
    public void generateQuestion(string type)
    {
        hasAnswered = false;
        hasAnsweredExtra = false;
        hasClickedOnce = false;

        // Clears the green or red left from the last answer.
        answerAButton.image.color = Color.white;
        answerBButton.image.color = Color.white;
        answerCButton.image.color = Color.white;

        switch (type)
        {
            case "Profesija":
                _dbcm = _dbc.CreateCommand();
                // Every matching row has the same Profesija value, so the ordering comes down to
                // RANDOM(), and LIMIT 1 picks a random row for that profession.
                _dbcm.CommandText = "SELECT * FROM Profesija WHERE `Profesija`=@prof ORDER BY Profesija, RANDOM() LIMIT 1";
                IDbDataParameter profParam = _dbcm.CreateParameter();
                profParam.ParameterName = "@prof";
                // Draws for PlayerController.activeProf, sending null as an empty string.
                profParam.Value = PlayerController.activeProf ?? string.Empty;
                _dbcm.Parameters.Add(profParam);
                _dbr = _dbcm.ExecuteReader();
                while (_dbr.Read())
                {
                    questionIndex = _dbr.GetInt16(0);
                    question = _dbr.GetString(1);
                    answerA = _dbr.GetString(2);
                    answerB = _dbr.GetString(3);
                    answerC = _dbr.GetString(4);
                    correctAnswer = _dbr.GetString(5);
                }
                _dbr.Close(); _dbr = null;
                _dbcm.Dispose(); _dbcm = null;

                // A refused draw starts a new draw by recursion. The nested call shows its
                // question, then this call reaches the display code again with the same fields.
                // The Contains checks stop the index from being recorded twice.
                if (CheckQuestionAvailability("Profesija",questionIndex, PlayerController.activeProf))
                {
                }
                else
                {
                     generateQuestion(type);
                }

                break;
            default:
                _dbcm = _dbc.CreateCommand();
                // Any other type is used as a table name. Valmiera and Eiropa go through the
                // used-list checks, and other names are accepted at once.
                _dbcm.CommandText = "SELECT * FROM '" + type.Replace("'", "''") + "' ORDER BY RANDOM() LIMIT 1";
                _dbr = _dbcm.ExecuteReader();
                while (_dbr.Read())
                {
                    questionIndex = _dbr.GetInt16(0);
                    question = _dbr.GetString(1);
                    answerA = _dbr.GetString(2);
                    answerB = _dbr.GetString(3);
                    answerC = _dbr.GetString(4);
                    correctAnswer = _dbr.GetString(5);

                }
                _dbr.Close(); _dbr = null;
                _dbcm.Dispose(); _dbcm = null;

                if (CheckQuestionAvailability(type, questionIndex))
                {
                }
                else
                {
                    generateQuestion(type);
                    break;
                }

                break;
        }

        // The display step runs for every type, but only Profesija, Valmiera and Eiropa recolor
        // the panel and record the index.
        questionCanvas.enabled = true;

        if (type =="Profesija")
        {
            questionPanel.color = color_Profession;
            // Pairs are compared through UsedProfessions.Equals, so the same index under two
            // professions counts as two entries.
            if (!usedProfessionIndexes.Contains(new UsedProfessions (PlayerController.activeProf,questionIndex)))
            {
                usedProfessionIndexes.Add(new UsedProfessions(PlayerController.activeProf, questionIndex));
            }
        }
        else if(type == "Valmiera")
        {
            questionPanel.color = color_Valmiera;
            if (!usedValmieraIndexes.Contains(questionIndex))
            {
                usedValmieraIndexes.Add(questionIndex);
            }
        }
        else if (type == "Eiropa")
        {
            questionPanel.color = color_Eiropa;
            if (!usedEiropaIndexes.Contains(questionIndex))
            {
                usedEiropaIndexes.Add(questionIndex);
            }
        }

        // addPoints uses this to pick the counter, and AnswerChecking offers an extra question
        // only after Profesija.
        questionType = type;
        questionText.text = question;
        answerAText.text = answerA;
        answerBText.text = answerB;
        answerCText.text = answerC;
    }

    /// <summary>
    /// Shows a second Profesija question for the active player's extra profession, using the same
    /// draw, check and redraw steps as generateQuestion.
    /// </summary>
    public void GenerateExtraQuestion()
    {
        // hasAnswered true with hasAnsweredExtra false sends the next click to the extra branch of
        // the answer handlers.
        hasAnswered = true;
        hasAnsweredExtra = false;
        hasClickedOnce = false;
        string newProf = PlayerController.instance.activeProfExtra;

        answerAButton.image.color = Color.white;
        answerBButton.image.color = Color.white;
        answerCButton.image.color = Color.white;

        _dbcm = _dbc.CreateCommand();
        _dbcm.CommandText = "SELECT * FROM Profesija WHERE `Profesija`=@prof ORDER BY Profesija, RANDOM() LIMIT 1";
        IDbDataParameter profParam = _dbcm.CreateParameter();
        profParam.ParameterName = "@prof";
        profParam.Value = PlayerController.instance.activeProfExtra ?? string.Empty;
        _dbcm.Parameters.Add(profParam);
        _dbr = _dbcm.ExecuteReader();
        while (_dbr.Read())
        {
            questionIndex = _dbr.GetInt16(0);
            question = _dbr.GetString(1);
            answerA = _dbr.GetString(2);
            answerB = _dbr.GetString(3);
            answerC = _dbr.GetString(4);
            correctAnswer = _dbr.GetString(5);
        }
        _dbr.Close(); _dbr = null;
        _dbcm.Dispose(); _dbcm = null;

        // A refused draw is redrawn by recursion, and this call then repeats the recording and
        // display with the nested call's fields.
        if (CheckQuestionAvailability("Profesija",questionIndex, newProf))
        {

        }
        else
        {
            GenerateExtraQuestion();
        }

        // questionType is left as it was. When this is reached from AnswerChecking it is already
        // Profesija, so a right answer adds profession points.
        if(!usedProfessionIndexes.Contains(new UsedProfessions (PlayerController.instance.activeProfExtra,questionIndex)))
        {
            usedProfessionIndexes.Add(new UsedProfessions (PlayerController.instance.activeProfExtra, questionIndex));
        }

        questionCanvas.enabled = true;

        questionPanel.color = color_Profession;

        questionText.text = question;
        answerAText.text = answerA;
        answerBText.text = answerB;
        answerCText.text = answerC;
    }

    /// <summary>
    /// profession is the one that the Profesija question was drawn for.
    /// </summary>
    private bool CheckQuestionAvailability(string type, int index, string profession = null)
    {
        // Called right after a draw and before the caller adds the index, so an accepted draw is
        // recorded after any clearing done here.
        switch(type)
        {
            // A used question is refused only while its profession still has one that is not in
            // the list, so a profession whose questions are all used asks one again.
            case "Profesija":
                // The COUNT query in ProfessionQuestionCount runs only when the pair is already
                // used, because && skips it otherwise.
                if (usedProfessionIndexes.Contains(new UsedProfessions (profession, questionIndex)) && usedProfessionIndexes.FindAll(u => u.profession == profession).Count < ProfessionQuestionCount(profession))
                {
                    return false;
                }
                else
                {
                    // The pair list clears once it holds a tenth of _itemCount, using integer
                    // division. With 120 rows counted it clears at 12 entries. With fewer than 10
                    // rows, or before generateNumber, the limit is 0, so it clears on every
                    // accepted draw.
                    if (usedProfessionIndexes.Count >= _itemCount/10)
                    {
                        usedProfessionIndexes.Clear();
                        return true;
                    }
                    return true;
                }               
            // Valmiera and Eiropa compare plain ints. Once the list holds _itemCount entries the
            // category is used up: the draw is accepted, the list clears and the draw is added.
            case "Valmiera":
                // Before generateNumber, _itemCount is 0, so the first test fails, the list clears
                // and every draw is accepted.
                if (usedValmieraIndexes.Count < _itemCount && usedValmieraIndexes.Contains(index))
                {
                    return false;
                }
                else
                {
                    if (usedValmieraIndexes.Count >= _itemCount)
                    {
                        usedValmieraIndexes.Clear();
                        return true;
                    }
                    return true;
                }          
            // Same rule as Valmiera. With _itemCount 20, once the list holds 20 entries the next
            // draw is accepted even if used, and the list restarts with that draw.
            case "Eiropa":
                if (usedEiropaIndexes.Count < _itemCount && usedEiropaIndexes.Contains(index))
                {
                    return false;
                }
                else
                {
                    if (usedEiropaIndexes.Count >= _itemCount)
                    {
                        usedEiropaIndexes.Clear();
                        return true;
                    }
                    return true;
                }
                
            default:
                return true;
        }
    }

    /// <summary>
    /// How many Profesija rows the profession has.
    /// </summary>
    private int ProfessionQuestionCount(string profession)
    {
        // Uses the shared _dbcm field, so it must run only after the caller has disposed its own
        // command, as both question generators do before calling the check.
        _dbcm = _dbc.CreateCommand();
        _dbcm.CommandText = "SELECT COUNT(*) FROM Profesija WHERE `Profesija`=@prof";
        IDbDataParameter profParam = _dbcm.CreateParameter();
        profParam.ParameterName = "@prof";
        profParam.Value = profession ?? string.Empty;
        _dbcm.Parameters.Add(profParam);
        // ExecuteScalar returns the single COUNT value, and Convert turns the provider's number
        // type into an int.
        int count = Convert.ToInt32(_dbcm.ExecuteScalar());
        _dbcm.Dispose(); _dbcm = null;
        return count;
    }

    #region Atbildes
    /// <summary>
    /// Scores choice A. For a player with an extra profession, a right click on the main question
    /// turns A green, adds a point and sets hasAnswered. AnswerChecking then waits and calls
    /// GenerateExtraQuestion, which clears hasClickedOnce. The next click takes the second branch
    /// and sets both flags, and AnswerChecking then hides the canvas.
    /// </summary>
    public void checkAnswerA()
    {
        if (!hasClickedOnce)
        {
            if (!hasAnswered && !hasAnsweredExtra)
            {
                if (answerA == correctAnswer)
                {
                    answerAButton.image.color = Color.green;
                    addPoints();
                    hasAnswered = true;
                    hasAnsweredExtra = false;

                }
                else
                {
                    answerAButton.image.color = Color.red;
                    hasAnswered = true;
                    hasAnsweredExtra = false;
                }
                AnswerChecking();
            }else if(hasAnswered && !hasAnsweredExtra)
            {
                // Without an extra profession, a click in this state changes only hasClickedOnce.
                if (PlayerController.instance.activeHasExtraProf)
                {
                    if (answerA == correctAnswer)
                    {
                        answerAButton.image.color = Color.green;
                        addPoints();
                        hasAnswered = true;
                        hasAnsweredExtra = true;
                    }
                    else
                    {
                        answerAButton.image.color = Color.red;
                        hasAnswered = true;
                        hasAnsweredExtra = true;
                    }
                    AnswerChecking();
                }
            }
            // Set even when no branch ran, so a click while no question is open also blocks clicks
            // until the next question is generated.
            hasClickedOnce = true;
        }
    }

    /// <summary>
    /// Same state handling as checkAnswerA, for choice B.
    /// </summary>
    public void checkAnswerB()
    {
        if (!hasClickedOnce)
        {
            if (!hasAnswered && !hasAnsweredExtra)
            {
                if (answerB == correctAnswer)
                {
                    answerBButton.image.color = Color.green;
                    addPoints();
                    hasAnswered = true;
                }
                else
                {
                    answerBButton.image.color = Color.red;
                    hasAnswered = true;
                    hasAnsweredExtra = false;
                }
                AnswerChecking();
            }
            else if (hasAnswered && !hasAnsweredExtra)
            {
                if (PlayerController.instance.activeHasExtraProf)
                {
                    if (answerB == correctAnswer)
                    {
                        answerBButton.image.color = Color.green;
                        addPoints();
                        hasAnswered = true;
                        hasAnsweredExtra = true;
                    }
                    else
                    {
                        answerBButton.image.color = Color.red;
                        hasAnswered = true;
                        hasAnsweredExtra = true;
                    }
                    AnswerChecking();
                }
            }
            hasClickedOnce = true;
        }
    }

    /// <summary>
    /// Same state handling as checkAnswerA, for choice C.
    /// </summary>
    public void checkAnswerC()
    {
        if (!hasClickedOnce)
        {
            if (!hasAnswered && !hasAnsweredExtra)
            {
                if (answerC == correctAnswer)
                {
                    answerCButton.image.color = Color.green;
                    addPoints();
                    hasAnswered = true;
                }
                else
                {
                    answerCButton.image.color = Color.red;
                    hasAnswered = true;
                    hasAnsweredExtra = false;
                }
                AnswerChecking();
            }
            else if (hasAnswered && !hasAnsweredExtra)
            {
                if (PlayerController.instance.activeHasExtraProf)
                {
                    if (answerC == correctAnswer)
                    {
                        answerCButton.image.color = Color.green;
                        addPoints();
                        hasAnswered = true;
                        hasAnsweredExtra = true;
                    }
                    else
                    {
                        answerCButton.image.color = Color.red;
                        hasAnswered = true;
                        hasAnsweredExtra = true;
                    }
                    AnswerChecking();
                }

            }
            hasClickedOnce = true;
        }
    }
    #endregion

    /// <summary>
    /// Adds one point to the active player's counter for the current questionType and shows a
    /// popup; for example, player 2 answering Eiropa right gets p2_eiroPoints + 1. A player other
    /// than the four, or a questionType outside the three cases, adds nothing.
    /// </summary>
    private void addPoints()
    {
        if (PlayerController.instance.activePlayer == PlayerController.player1)
        {
            switch (questionType)
            {
                case "Valmiera":
                    PointManager.p1_valmPoints++;
                    pointManager.PointPopup("Valmiera",1);
                    break;
                case "Eiropa":
                    PointManager.p1_eiroPoints++;
                    pointManager.PointPopup("Eiropa",1);
                    break;
                case "Profesija":
                    PointManager.p1_profPoints++;
                    pointManager.PointPopup("Profesija",1);
                    break;
            }
        }
        else if (PlayerController.instance.activePlayer == PlayerController.player2)
        {
            switch (questionType)
            {
                case "Valmiera":
                    PointManager.p2_valmPoints++;
                    pointManager.PointPopup("Valmiera",1);
                    break;
                case "Eiropa":
                    PointManager.p2_eiroPoints++;
                    pointManager.PointPopup("Eiropa",1);
                    break;
                case "Profesija":
                    PointManager.p2_profPoints++;
                    pointManager.PointPopup("Profesija",1);
                    break;
            }
        }
        else if (PlayerController.instance.activePlayer == PlayerController.player3)
        {
            switch (questionType)
            {
                case "Valmiera":
                    PointManager.p3_valmPoints++;
                    pointManager.PointPopup("Valmiera",1);
                    break;
                case "Eiropa":
                    PointManager.p3_eiroPoints++;
                    pointManager.PointPopup("Eiropa",1);
                    break;
                case "Profesija":
                    PointManager.p3_profPoints++;
                    pointManager.PointPopup("Profesija",1);
                    break;
            }
        }
        else if (PlayerController.instance.activePlayer == PlayerController.player4)
        {
            switch (questionType)
            {
                case "Valmiera":
                    PointManager.p4_valmPoints++;
                    pointManager.PointPopup("Valmiera",1);
                    break;
                case "Eiropa":
                    PointManager.p4_eiroPoints++;
                    pointManager.PointPopup("Eiropa",1);
                    break;
                case "Profesija":
                    PointManager.p4_profPoints++;
                    pointManager.PointPopup("Profesija",1);
                    break;
            }
        }
    }

    //extra question added
    private void AnswerChecking()
    {
        // An extra question follows only a Profesija question whose extra part is still open, for
        // a player with an extra profession. Every other case waits and ends the turn, so a
        // Valmiera question for such a player goes straight to WaitAndHide.
        if(PlayerController.instance.activeHasExtraProf)
        {
            if (!hasAnsweredExtra)
            {
                if (questionType == "Profesija")
                {
                    StartCoroutine(WaitAndGenerateExtra());
                }
                else
                {
                    StartCoroutine(WaitAndHide());
                }
            }
            else
            {
                StartCoroutine(WaitAndHide());
            }
            
        }else
        {
            StartCoroutine(WaitAndHide());
        }
    }

   

    /// <summary>
    /// Keeps the colored answer visible for 2 seconds, then hides the canvas, sets both flags to
    /// false and passes the turn. hasClickedOnce stays true, so clicks stay blocked until the next
    /// question.
    /// </summary>
    IEnumerator WaitAndHide()
    {
        yield return new WaitForSeconds(2f);

        questionCanvas.enabled = false;
        DiceThrowScript.CheckForExtraThrow();
        hasAnswered = false;
        hasAnsweredExtra = false;
        switchPlayers.SwitchPlayer();
    }
    /// <summary>
    /// Gives the same 2-second pause before the extra question replaces the main one on the open
    /// canvas.
    /// </summary>
    IEnumerator WaitAndGenerateExtra()
    {
        yield return new WaitForSeconds(2f);
        GenerateExtraQuestion();
    }
}

[Serializable]
public class UsedProfessions
{
    /// <summary>
    /// One used Profesija draw: the profession it was drawn for and its row index.
    /// </summary>
    public string profession { get; set; }
    public int index { get; set; }
    public UsedProfessions (string _profession, int _index)
    {
        this.profession = _profession;
        this.index = _index;
    }

    // The used list's Contains compares entries by profession and index.
    public override bool Equals(object obj)
    {
        UsedProfessions other = obj as UsedProfessions;
        return other != null && other.profession == profession && other.index == index;
    }

    /// <summary>
    /// Equal pairs always share an index, so hashing by index alone agrees with Equals. The same
    /// index under two professions shares a hash but still compares unequal.
    /// </summary>
    public override int GetHashCode()
    {
        return index;
    }
}
