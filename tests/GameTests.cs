/*
 * Runs the game's scenes end to end on the stub host and checks what the players would see. Each
 * test builds on GameTest's reset and helpers. It then writes the game's static fields directly,
 * such as positions, dice value, points and titles, to stage a situation. It advances time with
 * Host.Frame, Run and RunUntil, and asserts on UI texts, static counters and whose turn it is.
 * Those statics survive between scenes, so a test sets every value its assertions depend on before
 * landing or loading. Land acts on whichever piece is active, so the order of turns inside a test
 * matters.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameTests : GameTest
{
    /// <summary>
    /// World position of a board square. The piece's position is compared with it through Vector3's
    /// exact ==, so a piece counts as arrived only when it sits exactly on the tile.
    /// </summary>
    static Vector3 Tile(int index) => Find<PlayerMovement>().boardPosition[index].transform.position;

    /// <summary>
    /// Three players, with player 2 set to start before the load. The test expects the pieces on
    /// their spawn points, the fourth piece hidden, Bruno's name, profession and piece colour on
    /// the panel, and each player's profession icon on the board and the minimap.
    /// </summary>
    [Fact]
    public void TheGameStartsWithThePiecesTheStarterAndTheScoreboard()
    {
        Setup("Anna", "Bruno", "Cilda");
        DiceThrowScript_PlayerOrder.setActivePlayer = 2;
        Load("GameScene_v2");
        PlayerController controller = PlayerController.instance;
        Assert.Equal(controller.spawnPointP1.position, PlayerController.player1.transform.position);
        Assert.Equal(controller.spawnPointP3.position, PlayerController.player3.transform.position);
        Assert.True(PlayerController.player3.activeSelf);
        Assert.False(PlayerController.player4.activeSelf);
        Assert.Same(PlayerController.player2, controller.activePlayer);
        Assert.Equal("Bruno", controller.playerName_Text.text);
        Assert.Equal("aktieris", controller.playerProf_Text.text);
        Assert.Equal(controller.player2_PlayerPiece, controller.playerPiece.color);
        PlayerIngameProfesionIcons icons = Find<PlayerIngameProfesionIcons>();
        Assert.Same(icons.arsts, GameObject.Find("IconP1").GetComponent<Renderer>().material.mainTexture);
        Assert.Same(icons.aktieris, GameObject.Find("IconP2_Minimap").GetComponent<Renderer>().material.mainTexture);
        Assert.Same(icons.skolotajs, GameObject.Find("IconP3").GetComponent<Renderer>().material.mainTexture);

        // The scoreboard is read only after one more frame. Cilda's expected row is her name, then
        // 2 volmarīni, 0 Valmiera, 0 Europe, 1 profession point and 0 charity.
        Host.Frame();
        ScoreboardManager board = Find<ScoreboardManager>();
        Assert.True(board.ScoreEntry_P3.activeSelf);
        Assert.False(board.ScoreEntry_P4.activeSelf);
        Assert.Equal(new[] { "Cilda", "2", "0", "0", "1", "0" }, new[] { board.Name_P3_Text, board.Volmarini_P3_Text, board.Valmiera_P3_Text, board.Eiropa_P3_Text, board.Profesija_P3_Text, board.Labdariba_P3_Text }.Select(t => t.text));
    }

    [Fact]
    public void AThrowWalksThePieceItsTilesAndPassesTheTurn()
    {
        StartGame("Anna", "Bruno");
        DiceThrowScript die = Find<DiceThrowScript>();
        Assert.True(die.throwButton.interactable);
        // The first RollDice and a frame leave the throw button not interactable. The second call
        // is made in that state, and the test then waits for diceIsThrown with RunUntil's limit of
        // 10.
        die.RollDice();
        Host.Frame();
        Assert.False(die.throwButton.interactable);
        die.RollDice();
        Assert.True(Host.RunUntil(() => DiceThrowScript.diceIsThrown, 10));
        int thrown = DiceThrowScript.diceRolledValue;
        // The piece starts from tile 0, so a throw of n puts its index at n; player 2's index
        // stays 0.
        Assert.Equal(thrown, PlayerMovement.p1_currentPos);
        Host.Frame();
        Assert.False(DiceThrowScript.diceIsThrown);
        Assert.True(Host.RunUntil(() => PlayerController.player1.transform.position == Tile(thrown), 5));
        Assert.Equal(0, PlayerMovement.p2_currentPos);

        // The tile's rule runs once the piece has stood there a second; windows wait for the player.
        Host.Run(3.5f);
        // Only a window that the landed tile opened is answered, each with a fixed choice, so the
        // turn can end whichever tile the throw reached.
        if (Find<Database>().questionCanvas.enabled) Find<Database>().checkAnswerA();
        if (Find<Donate>().donateCanvas.enabled) Find<Donate>().donateNo();
        if (Find<Requalify>().requalifyCanvas.enabled) Find<Requalify>().DeclineRequalify();
        Assert.True(Host.RunUntil(() => DiceThrowScript.diceEnabled, 10));
        // A six keeps the turn with Anna; any other value passes it to Bruno.
        Assert.Same(thrown == 6 ? PlayerController.player1 : PlayerController.player2, PlayerController.instance.activePlayer);
    }

    [Fact]
    public void JumpTilesMoveThePieceOnWithAMessage()
    {
        StartGame("Anna");
        // Pairs of start and target tile, for example 30 to 38 forward and 34 to 26 back.
        int[,] jumps = { { 5, 8 }, { 11, 10 }, { 22, 14 }, { 30, 38 }, { 34, 26 }, { 43, 40 }, { 46, 49 }, { 53, 47 }, { 64, 68 }, { 75, 71 } };
        for (int j = 0; j < jumps.GetLength(0); j++)
        {
            int from = jumps[j, 0], to = jumps[j, 1];
            PlayerMovement.p1_currentPos = from;
            // The piece is set down without the arrival flag and with pointsAdded already true,
            // and RunUntil waits until the game has moved its index to the target.
            PlayerMovement.hasReachedTile = false;
            PointManager.pointsAdded = true;
            Assert.True(Host.RunUntil(() => PlayerMovement.p1_currentPos == to, 30));
            // For 34 to 26 the expected message is "Ej atpakaļ no 34 uz 26!"; a forward jump uses
            // "Ej uz priekšu no" instead.
            Assert.Contains((to > from ? "Ej uz priekšu no " : "Ej atpakaļ no ") + from + " uz " + to + "!", Messages());
            Assert.True(Host.RunUntil(() => PlayerController.player1.transform.position == Tile(to), 30));
            // Three more seconds later the index still equals the target, so the piece stays where
            // the jump put it.
            Host.Run(3f);
            Assert.Equal(to, PlayerMovement.p1_currentPos);
        }
    }

    [Fact]
    public void TileRulesPayAndPassTheTurnAndASixThrowsAgain()
    {
        StartGame("Anna", "Bruno");
        PointManager points = PointManager.instance;
        TextPopup popup = Find<TextPopup>();
        // With a throw of 3, tile 6 pays Anna a wage of 1 volmarīns for her 1 profession point,
        // taking her from 2 to 3, and gives no extra throw.
        DiceThrowScript.diceRolledValue = 3;
        Land(6);
        Assert.Equal("Algas diena!", points.info.text);
        Assert.Equal(3, PointManager.p1_volmariniPoints);
        Assert.Contains("Saņem algā 1 volmarīnu par 1 profesijas punktu.", Messages());
        Assert.Equal("+1 Volmarīns", popup.GetComponentInChildren<Text>().text);
        Assert.False(DiceThrowScript.extraThrow);
        // A little over three seconds later the turn has passed to Bruno and the die is enabled
        // again.
        Host.Run(3.1f);
        Assert.Same(PlayerController.player2, PlayerController.instance.activePlayer);
        Assert.True(DiceThrowScript.diceEnabled);
        Assert.Contains("Met Bruno", Messages());

        // With a 6, Bruno on tile 1 gets an extra throw and keeps his 2 volmarīni. He still has
        // the turn after the wait.
        DiceThrowScript.diceRolledValue = 6;
        Land(1);
        Assert.True(DiceThrowScript.extraThrow);
        Assert.Equal(2, PointManager.p2_volmariniPoints);
        Host.Run(3.1f);
        Assert.Same(PlayerController.player2, PlayerController.instance.activePlayer);
        Assert.True(DiceThrowScript.diceEnabled);
    }

    [Fact]
    public void WageFollowsProfessionPoints()
    {
        StartGame("Anna");
        // Read by index, profession points 1, 2, 3 and 0 are expected to pay 1, 3, 4 and 4. The
        // balance is zeroed before each landing on tile 21, so afterwards it equals the wage.
        int[] profPoints = { 1, 2, 3, 0 };
        int[] wages = { 1, 3, 4, 4 };
        for (int i = 0; i < profPoints.Length; i++)
        {
            PointManager.p1_volmariniPoints = 0;
            PointManager.p1_profPoints = profPoints[i];
            Land(21);
            Assert.Equal(wages[i], PointManager.p1_volmariniPoints);
            Host.Run(3.1f);
        }
    }

    [Fact]
    public void TaxIsTwoOrOneWithCharityNeverBelowZero()
    {
        StartGame("Anna");
        // Each row holds volmarīni, charity points and the balance expected after tax on tile 17.
        // 5 with no charity pays 2 and keeps 3; 5 with 2 charity pays 1 and keeps 4. Balances of 1
        // and 0 drop to 0, not below. 2 with a single charity point pays the full 2.
        int[,] cases = { { 5, 0, 3 }, { 5, 2, 4 }, { 1, 0, 0 }, { 0, 2, 0 }, { 2, 1, 0 } };
        for (int i = 0; i < cases.GetLength(0); i++)
        {
            PointManager.p1_volmariniPoints = cases[i, 0];
            PointManager.p1_labdPoints = cases[i, 1];
            Land(17);
            Assert.Equal("Samaksā nodokļus!", PointManager.instance.info.text);
            Assert.Equal(cases[i, 2], PointManager.p1_volmariniPoints);
            Assert.True(PointManager.pointsAdded);
            Host.Run(3.1f);
            Assert.True(DiceThrowScript.diceEnabled);
        }
        Assert.Contains("Samaksā nodokļos 1 volmarīnu. Saņem nodokļu atlaidi, jo tu esi ziedojis labdarībai.", Messages());
    }

    [Fact]
    public void MayorAndCommissionerNeedTheirPoints()
    {
        StartGame("Anna", "Bruno");
        PointManager points = PointManager.instance;
        // Anna's 3 profession, 2 Valmiera and 1 charity point fall short on mayor tile 32. Bruno,
        // with the same counts but 2 charity points, is made mayor on tile 52.
        PointManager.p1_profPoints = 3; PointManager.p1_valmPoints = 2; PointManager.p1_labdPoints = 1; PointManager.p1_eiroPoints = 2;
        Land(32);
        Assert.Equal("Neviens no spēlētājiem nav mērs.", points.mayorTxt.text);
        Assert.Contains("Nepietiek punktu, lai kļūtu par pilsētas mēru!", Messages());
        Host.Run(3.1f);
        PointManager.p2_profPoints = 3; PointManager.p2_valmPoints = 2; PointManager.p2_labdPoints = 2;
        Land(52);
        Assert.Equal("Bruno ir mērs!", points.mayorTxt.text);
        Assert.Equal("Bruno", PointManager.mayorPlayer);
        Host.Run(3.1f);

        // With her charity raised to 2 and her 2 Europe points, Anna becomes commissioner on tile
        // 57. Bruno, with one Europe point, fails on tile 73 and the title stays with her.
        PointManager.p1_labdPoints = 2;
        Land(57);
        Assert.Equal("Anna ir Eiropas komisārs!", points.eiroKomTxt.text);
        Assert.Equal("Anna", PointManager.eiroKomPlayer);
        Assert.Contains("Anna kļuva par Eiropas komisāru!", Messages());
        Host.Run(3.1f);
        PointManager.p2_eiroPoints = 1;
        Land(73);
        Assert.Equal("Anna", PointManager.eiroKomPlayer);
        Assert.Contains("Nepietiek punktu, lai kļūtu par Eiropas komisāru!", Messages());
    }

    [Fact]
    public void BonusTilesGiveOnePointOfTheirKind()
    {
        StartGame("Anna");
        // Tile 24 raises profession points from 1 to 2 and tile 26 gives a Valmiera point; the die
        // is enabled again after each.
        Land(24);
        Assert.Equal(2, PointManager.p1_profPoints);
        Assert.Equal("+1 Profesijas punkts", Find<TextPopup>().GetComponentInChildren<Text>().text);
        Host.Run(3.1f);
        Land(26);
        Assert.Equal(1, PointManager.p1_valmPoints);
        Assert.Contains("Ir pilsētas svētki. Tev tiek dāvināts 1 Valmieras punkts.", Messages());
        Host.Run(3.1f);
        Assert.True(DiceThrowScript.diceEnabled);
    }

    [Fact]
    public void DonationTradesAVolmarinsForTwoCharityPoints()
    {
        StartGame("Anna", "Bruno");
        Donate donate = Find<Donate>();
        // Saying yes on tile 15 takes Anna from 2 volmarīni and 0 charity to 1 and 2.
        Land(15);
        Assert.True(donate.donateCanvas.enabled);
        donate.donateYes();
        Assert.False(donate.donateCanvas.enabled);
        Assert.Equal(1, PointManager.p1_volmariniPoints);
        Assert.Equal(2, PointManager.p1_labdPoints);
        Host.Run(3.1f);
        Assert.Same(PlayerController.player2, PlayerController.instance.activePlayer);

        // Bruno, with no volmarīni, is refused on tile 31 and gains no charity. Anna then says no
        // on tile 38 and keeps her 1.
        PointManager.p2_volmariniPoints = 0;
        Land(31);
        donate.donateYes();
        Assert.Equal(0, PointManager.p2_labdPoints);
        Assert.Contains("Nepietiek volmarīnu!", Messages());
        Host.Run(3.1f);
        Land(38);
        donate.donateNo();
        Assert.Equal(1, PointManager.p1_volmariniPoints);
        Host.Run(3.1f);
        Assert.Same(PlayerController.player2, PlayerController.instance.activePlayer);
    }

    [Fact]
    public void RequalificationGivesAnExtraProfessionForAVolmarins()
    {
        StartGame("Anna", "Bruno");
        Requalify requalify = Find<Requalify>();
        Database database = Find<Database>();
        // On tile 20 only the third of the first three profession buttons can be used. Choosing
        // skolotājs costs Anna 1 volmarīns, shows as her extra profession and marks list entry 2
        // unavailable.
        Land(20);
        Assert.Equal("Pārkvalifikācija!", PointManager.instance.info.text);
        Assert.True(requalify.requalifyCanvas.enabled);
        Assert.Equal(new[] { false, false, true }, requalify.professionButtons.Take(3).Select(b => b.interactable));
        requalify.ChooseProfession("skolotājs");
        Assert.False(requalify.requalifyCanvas.enabled);
        Assert.Equal(1, PointManager.p1_volmariniPoints);
        Assert.Equal("skolotājs", PlayerController.instance.playerProfExtra_Text.text);
        Assert.False(PlayerManager.instance._professionList[2].isAvailable);
        Host.Run(3.1f);
        Assert.Same(PlayerController.player2, PlayerController.instance.activePlayer);

        // Bruno on tile 49 finds that button closed. With no volmarīni, his pick of šoferis is
        // refused and entry 4 stays available.
        PointManager.p2_volmariniPoints = 0;
        Land(49);
        Assert.False(requalify.professionButtons[2].interactable);
        requalify.ChooseProfession("šoferis");
        Assert.Contains("Nepietiek volmarīnu!", Messages());
        Assert.False(PlayerManager.instance.player2_HasExtra);
        Assert.True(PlayerManager.instance._professionList[4].isAvailable);
        Host.Run(3.1f);

        // On question tile 4 Anna's active profession is still ārsts. The first answer is chosen
        // by its text, and a further question follows 2.1 seconds later. After answer B to it her
        // profession points stand at 3, up from the starting 1.
        Land(4);
        Assert.Equal("ārsts", PlayerController.activeProf);
        if (database.answerAText.text == "Ar stetoskopu") database.checkAnswerA(); else database.checkAnswerB();
        Host.Run(2.1f);
        Assert.True(database.questionCanvas.enabled);
        Assert.Equal("Kurā mēnesī Latvijā sākas mācību gads?", database.questionText.text);
        database.checkAnswerB();
        Assert.Equal(3, PointManager.p1_profPoints);
        Host.Run(2.1f);
        Assert.False(database.questionCanvas.enabled);
        Host.Run(3.1f);

        // Declining on tile 56 leaves Bruno's 0 volmarīni and his missing extra profession as they
        // were, and the turn returns to Anna.
        Land(56);
        Assert.True(requalify.requalifyCanvas.enabled);
        requalify.DeclineRequalify();
        Assert.False(requalify.requalifyCanvas.enabled);
        Assert.Equal(0, PointManager.p2_volmariniPoints);
        Assert.Null(PlayerManager.instance.player2_ProfessionExtra);
        Host.Run(3.1f);
        Assert.Same(PlayerController.player1, PlayerController.instance.activePlayer);
    }

    [Fact]
    public void ReachingTheLastTileFinishesTheGame()
    {
        StartGame("Anna", "Bruno");
        PlayerMovement movement = Find<PlayerMovement>();
        // A throw of 6 from tile 72 would reach 78, but the index is expected to end at 76 with
        // the finish window open.
        PlayerMovement.p1_currentPos = 72;
        DiceThrowScript.diceIsThrown = true;
        DiceThrowScript.diceRolledValue = 6;
        movement.PlayTurn();
        Assert.Equal(76, PlayerMovement.p1_currentPos);
        Assert.True(movement.finishCanvas.enabled);
        Assert.Equal("Anna finišēja!", movement.finishInfoText.text);
        // The finish scene is expected to load by itself within RunUntil's limit of 5.
        Assert.True(Host.RunUntil(() => Host.activeScene == "FinishScene", 5));
        Host.Frame();

        FinishScript finish = Find<FinishScript>();
        // Anna's tally is 3, from 2 volmarīni and 1 profession point. Bruno's untouched starting
        // counts give the same 3, so the result is a draw. With no third player, P3's text is off.
        Assert.Equal("Anna: 3", finish.pointsP1Text.text);
        Assert.False(finish.pointsP3Text.enabled);
        Assert.Equal("Neizšķirts!", finish.congratText.text);
        Assert.False(finish.titlePanel.activeSelf);
        finish.ShowHideTitles();
        Assert.True(finish.titlePanel.activeSelf);
        // Loading the main menu is expected to remove PlayerManager, so it doesn't survive back to
        // the menu.
        Find<LoadingScreen>().LoadScene("MainMenu");
        Host.Frame();
        Assert.Equal("MainMenu", Host.activeScene);
        Assert.Null(Find<PlayerManager>());
    }

    [Fact]
    public void TheFinishTallyCountsCharityTwiceAndTheTitles()
    {
        Setup("Anna", "Bruno", "Cilda");
        // Tallies add volmarīni, Valmiera, profession and Europe points, twice the charity points
        // and 1 per title. Anna: 2+3+1+0+4+1 for mayor = 11. Bruno: 5+0+4+1+0 = 10. Cilda:
        // 1+1+1+1+4+1 for commissioner = 9.
        PointManager.p1_volmariniPoints = 2; PointManager.p1_valmPoints = 3; PointManager.p1_profPoints = 1; PointManager.p1_eiroPoints = 0; PointManager.p1_labdPoints = 2;
        PointManager.p2_volmariniPoints = 5; PointManager.p2_valmPoints = 0; PointManager.p2_profPoints = 4; PointManager.p2_eiroPoints = 1; PointManager.p2_labdPoints = 0;
        PointManager.p3_volmariniPoints = 1; PointManager.p3_valmPoints = 1; PointManager.p3_profPoints = 1; PointManager.p3_eiroPoints = 1; PointManager.p3_labdPoints = 2;
        PointManager.mayorPlayer = "Anna";
        PointManager.eiroKomPlayer = "Cilda";
        Load("FinishScene");
        FinishScript finish = Find<FinishScript>();
        Assert.Equal("Anna: 11", finish.pointsP1Text.text);
        Assert.Equal("Bruno: 10", finish.pointsP2Text.text);
        Assert.Equal("Cilda: 9", finish.pointsP3Text.text);
        Assert.Equal("Uzvarēja Anna! Apsveicu!", finish.congratText.text);
        // Each title goes to the single highest count. Bruno's 4 profession points and Anna's 3
        // Valmiera points win, while Europe (Bruno 1, Cilda 1) and charity (Anna 2, Cilda 2) tie.
        Assert.Equal("Bruno", finish.lieliskaisSpecialists.text);
        Assert.Equal("Anna", finish.valmierasPatriots.text);
        Assert.Equal("Neizšķirts!", finish.eiropasPilsonis.text);
        Assert.Equal("Neizšķirts!", finish.superFilantrops.text);

        // With Bruno as commissioner instead, he reaches 11 like Anna, so the result is a draw.
        PointManager.eiroKomPlayer = "Bruno";
        Load("FinishScene");
        Assert.Equal("Neizšķirts!", Find<FinishScript>().congratText.text);
    }

    [Fact]
    public void ANewGameForgetsTheLastGamesTitles()
    {
        // Titles left from an earlier game are expected to be cleared when a new game starts, so
        // the tallies below are the bare sums 3 and 5.
        PointManager.mayorPlayer = "Bruno";
        PointManager.eiroKomPlayer = "Anna";
        StartGame("Anna", "Bruno");
        Assert.Null(PointManager.mayorPlayer);
        Assert.Null(PointManager.eiroKomPlayer);
        PointManager.p1_volmariniPoints = 3; PointManager.p1_valmPoints = 0; PointManager.p1_profPoints = 0; PointManager.p1_eiroPoints = 0; PointManager.p1_labdPoints = 0;
        PointManager.p2_volmariniPoints = 5; PointManager.p2_valmPoints = 0; PointManager.p2_profPoints = 0; PointManager.p2_eiroPoints = 0; PointManager.p2_labdPoints = 0;
        Load("FinishScene");
        FinishScript finish = Find<FinishScript>();
        Assert.Equal("Anna: 3", finish.pointsP1Text.text);
        Assert.Equal("Bruno: 5", finish.pointsP2Text.text);
    }
}
