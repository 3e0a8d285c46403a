/*
 * Plays through the Database quiz: landing on a board tile opens a question of that tile's
 * category, and answering colours the clicked button, changes the points, shows a popup, closes
 * the canvas and passes the turn. The helpers read the expected right answer straight from
 * questionsDB.db over its three question tables and click through Database's checkAnswer methods,
 * so the tests know the correct option without looking into Database's state. Host.Run advances
 * time to the points where the canvas closes and the turn switches, and those timings are pinned
 * here.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class QuizTests : GameTest
{
    /// <summary>
    /// Each answer Text sits under its Button, so the button is taken from the text's parent. The
    /// A, B, C order matches the index that Answer computes.
    /// </summary>
    static Button[] Buttons(Database database) =>
        new[] { database.answerAText, database.answerBText, database.answerCText }.Select(t => t.transform.parent.GetComponent<Button>()).ToArray();

    /// <summary>Clicks the right answer when right is true, else a wrong one; returns the button clicked.</summary>
    static Button Answer(Database database, string correct, bool right)
    {
        Text[] answers = { database.answerAText, database.answerBText, database.answerCText };
        // The predicate matches the correct text when right is true, and the first other text when
        // right is false. For example, with the correct answer in B and right false, the index is
        // 0 and A is clicked. If nothing matches, the index is -1, so checkAnswerC is clicked and
        // the array access then throws.
        int index = System.Array.FindIndex(answers, t => (t.text == correct) == right);
        if (index == 0) database.checkAnswerA(); else if (index == 1) database.checkAnswerB(); else database.checkAnswerC();
        return Buttons(database)[index];
    }

    static string Correct(string question)
    {
        // The file is read from Application.dataPath/Resources. Valmiera is selected with *, so
        // its columns must line up with the explicit lists of the other two tables for UNION ALL
        // to work, with column 1 holding the question and column 5 the right answer. The method
        // returns the answer of the first exact match, or null when no row matches.
        using var connection = new Mono.Data.SqliteClient.SqliteConnection("URI=file:" + Application.dataPath + "/Resources/questionsDB.db");
        connection.Open();
        using var command = connection.CreateCommand();
        command.CommandText = "SELECT * FROM Valmiera UNION ALL SELECT id, Jautajums, AtbildeA, AtbildeB, AtbildeC, PareizaAtbilde FROM Eiropa UNION ALL SELECT id, Jautajums, AtbildeA, AtbildeB, AtbildeC, PareizaAtbilde FROM Profesija";
        using var reader = command.ExecuteReader();
        while (reader.Read())
            if (reader.GetString(1) == question) return reader.GetString(5);
        return null;
    }

    [Fact]
    public void AQuizTileAsksItsCategoryAndPaysARightAnswer()
    {
        StartGame("Anna", "Bruno");
        Database database = Find<Database>();
        // After landing on tile 3, the info text and the panel colour must match the Valmiera
        // category.
        Land(3);
        Assert.Equal("Iepazīsti Valmieru!", PointManager.instance.info.text);
        Assert.True(database.questionCanvas.enabled);
        Assert.Equal("Valmiera", database.questionType);
        Assert.Equal(database.color_Valmiera, database.questionPanel.color);
        string correct = Correct(database.questionText.text);
        Assert.Contains(correct, new[] { database.answerAText.text, database.answerBText.text, database.answerCText.text });
        // A right answer turns the clicked button green, adds one Valmiera point and pops a "+1"
        // text. The canvas has closed 2.1 s later, and a further 3 s passes the turn to player 2.
        Assert.Equal(Color.green, Answer(database, correct, true).image.color);
        Assert.Equal(1, PointManager.p1_valmPoints);
        Assert.Equal("+1 Valmieras punkts", Find<TextPopup>().GetComponentInChildren<Text>().text);
        Host.Run(2.1f);
        Assert.False(database.questionCanvas.enabled);
        Host.Run(3f);
        Assert.Same(PlayerController.player2, PlayerController.instance.activePlayer);

        Land(8);
        Assert.Equal("Eiropa", database.questionType);
        // On tile 8, a wrong answer turns the button red and leaves the Eiropa points at 0. The
        // turn returns to player 1 after 5.1 s.
        Assert.Equal(Color.red, Answer(database, Correct(database.questionText.text), false).image.color);
        Assert.Equal(0, PointManager.p2_eiroPoints);
        Host.Run(5.1f);
        Assert.Same(PlayerController.player1, PlayerController.instance.activePlayer);

        Land(2);
        Assert.Equal("Pilnveido prasmes!", PointManager.instance.info.text);
        // Tile 2 must ask one of two fixed profession questions, and a right answer there is worth
        // 2 profession points, not 1.
        Assert.Contains(database.questionText.text, new[] { "Kā sauc ārstu, kas ārstē zobus?", "Ar ko ārsts klausās sirdi?" });
        Answer(database, Correct(database.questionText.text), true);
        Assert.Equal(2, PointManager.p1_profPoints);
        Host.Run(2.1f);
        Assert.False(database.questionCanvas.enabled);
    }

    [Fact]
    public void AUsedUpCategoryStartsOverWithoutRepeatsBefore()
    {
        StartGame("Anna");
        Database database = Find<Database>();
        List<string> asked = new List<string>();
        for (int i = 0; i < 20; i++)
        {
            // Twenty draws make sure the category wraps around. Each block of eight draws is free
            // of repeats, so no question comes back before its cycle is used up.
            database.generateNumber("Valmiera");
            database.generateQuestion("Valmiera");
            asked.Add(database.questionText.text);
        }
        Assert.Equal(8, asked.Take(8).Distinct().Count());
        Assert.Equal(8, asked.Skip(8).Take(8).Distinct().Count());

        asked.Clear();
        for (int i = 0; i < 10; i++)
        {
            database.generateNumber("Profesija");
            database.generateQuestion("Profesija");
            asked.Add(database.questionText.text);
        }
        // Profession draws are only checked for never repeating the previous question back to
        // back.
        Assert.All(Enumerable.Range(1, 9), i => Assert.NotEqual(asked[i - 1], asked[i]));

        // A profession with one question asks it again once it is used up.
        PlayerManager.instance.player1_ProfessionExtra = "frizieris";
        // UpdateProfessions has to run after the fields are set for the extra profession to be
        // picked up. The second call then runs after the single question has already been used.
        PlayerManager.instance.player1_HasExtra = true;
        PlayerController.instance.UpdateProfessions();
        database.GenerateExtraQuestion();
        database.GenerateExtraQuestion();
        Assert.Equal("Ar ko frizieris griež matus?", database.questionText.text);
    }

    [Fact]
    public void OnlyTheFirstClickOnAnAnswerCounts()
    {
        StartGame("Anna");
        Database database = Find<Database>();
        Land(3);
        string correct = Correct(database.questionText.text);
        // Clicking wrong first and then right shows that the second click changes nothing: its
        // button stays white and no point is added.
        Button wrong = Answer(database, correct, false);
        Button right = Answer(database, correct, true);
        Assert.Equal(Color.red, wrong.image.color);
        Assert.Equal(Color.white, right.image.color);
        Assert.Equal(0, PointManager.p1_valmPoints);
    }

    [Fact]
    public void TheExtraQuestionFollowsOnlyAProfessionQuestionOfAPlayerWithAnExtraProfession()
    {
        StartGame("Anna", "Bruno");
        Database database = Find<Database>();
        // Player 1 is given an extra profession. Player 1's Valmiera tile and player 2's
        // profession tile must both close normally, with no extra question.
        PlayerManager.instance.player1_ProfessionExtra = "frizieris";
        PlayerManager.instance.player1_HasExtra = true;
        PlayerController.instance.UpdateProfessions();

        Land(3);
        Answer(database, Correct(database.questionText.text), true);
        Host.Run(2.1f);
        Assert.False(database.questionCanvas.enabled);
        Host.Run(3f);
        Assert.Same(PlayerController.player2, PlayerController.instance.activePlayer);

        Land(2);
        Answer(database, Correct(database.questionText.text), true);
        Host.Run(2.1f);
        Assert.False(database.questionCanvas.enabled);
        Host.Run(3f);

        Land(7);
        // Player 1's profession tile triggers the extra question even after a wrong answer: the
        // canvas is still open after 2.1 s, and every button has been reset to white. Because the
        // first answer was wrong, the 2 profession points come from the extra question alone.
        Answer(database, Correct(database.questionText.text), false);
        Host.Run(2.1f);
        Assert.True(database.questionCanvas.enabled);
        Assert.Equal("Ar ko frizieris griež matus?", database.questionText.text);
        Assert.All(Buttons(database), b => Assert.Equal(Color.white, b.image.color));
        Answer(database, "Ar šķērēm", true);
        Assert.Equal(2, PointManager.p1_profPoints);
        Host.Run(2.1f);
        Assert.False(database.questionCanvas.enabled);
    }
}
