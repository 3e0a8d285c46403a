/*
 * Covers the flow before the game starts. PlayerSetup validates the player count set by the
 * slider, the names and the professions, and stores them in PlayerManager.
 * DiceThrowScript_PlayerOrder then lets each player throw in turn and picks the starter. Tests set
 * field values and then call the handler methods that UI events would call, and use Host.Run and
 * RunUntil to let timed behaviour reach the state being checked. UnityEngine.Random is seeded
 * before the throws. The tie test resets the Host and registers the scenes again for each seed,
 * because every run loads the scenes anew.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SetupTests : GameTest
{
    /// <summary>
    /// Finds a profession button by the text of its child label. First throws if no button has that
    /// label.
    /// </summary>
    static Button ProfessionButton(GameObject panel, string profession) =>
        panel.GetComponentsInChildren<Button>().First(b => b.GetComponentInChildren<Text>().text == profession);

    [Fact]
    public void PlayerSetupChecksTheFieldsAndHandsThePlayersOn()
    {
        Load("PlayerSetup");
        PlayerSetup setup = Find<PlayerSetup>();
        Assert.False(setup.player2_input.interactable);
        // The slider sets the player count shown in its label and in PlayerManager, and enables
        // the name inputs up to that count.
        setup.slider.value = 2;
        Assert.Equal("2", setup.sliderText.text);
        Assert.Equal(2, PlayerManager.instance.player_Count);
        Assert.True(setup.player2_input.interactable);
        Assert.False(setup.player3_input.interactable);

        // A name only counts once ChangePlayerName has been called after setting the input text.
        // Empty fields and identical names give two different alerts.
        setup.CheckAndLoad("PlayerOrder");
        Assert.Equal("Jāaizpilda visi lauki!", setup.alertText.text);
        setup.player1_input.text = "Anna"; setup.ChangePlayerName(1);
        setup.player2_input.text = "Anna"; setup.ChangePlayerName(2);
        setup.CheckAndLoad("PlayerOrder");
        Assert.Equal("Ievadiet atšķirīgus vārdus!", setup.alertText.text);
        setup.player2_input.text = "Bruno"; setup.ChangePlayerName(2);

        setup.OpenProfessionPanel(1);
        Assert.True(setup.professionPanel_P1.activeSelf);
        // Choosing a profession closes the panel and makes that profession non-interactable for
        // the other player. RandomProf then has to pick a different profession from
        // Scenes.professions.
        setup.ChangePlayerProfession(1, "ārsts");
        Assert.False(setup.professionPanel_P1.activeSelf);
        setup.OpenProfessionPanel(2);
        Assert.False(ProfessionButton(setup.professionPanel_P2, "ārsts").interactable);
        Assert.True(ProfessionButton(setup.professionPanel_P2, "aktieris").interactable);
        setup.RandomProf(2);
        Assert.NotEqual("ārsts", PlayerManager.instance.player2_Profession);
        Assert.Contains(PlayerManager.instance.player2_Profession, Scenes.professions);
        Assert.Equal("ārsts", setup.player1_profBut.transform.parent.Find("Player1ProfessionLabel").GetComponentInChildren<Text>().text);

        // A successful check clears the alert. The order scene is active after 0.1 s, with each
        // name shown next to a zero roll.
        setup.CheckAndLoad("PlayerOrder");
        Assert.Equal(string.Empty, setup.alertText.text);
        Host.Run(0.1f);
        Assert.Equal("PlayerOrder", Host.activeScene);
        DiceThrowScript_PlayerOrder order = Find<DiceThrowScript_PlayerOrder>();
        Assert.Equal("Anna: 0", order.player1_text.text);
        Assert.Equal("Bruno: 0", order.player2_text.text);

        Load("PlayerSetup");
        // Going back to the menu from setup clears the players and marks every profession as
        // available again.
        Find<PlayerSetup>().LoadLevel("MainMenu");
        Assert.Null(PlayerManager.instance.player1_Name);
        Assert.Null(PlayerManager.instance.player2_Profession);
        Assert.All(PlayerManager.instance._professionList, p => Assert.True(p.isAvailable));
    }

    [Fact]
    public void DuplicatesAreCheckedBeforeCompletenessAndBlankNamesAreNeverDuplicates()
    {
        Load("PlayerSetup");
        PlayerSetup setup = Find<PlayerSetup>();
        setup.slider.value = 3;
        setup.player1_input.text = "Anna"; setup.ChangePlayerName(1);
        setup.player2_input.text = "Anna"; setup.ChangePlayerName(2);
        // With three players, "Anna", "Anna" and a blank name give the duplicate alert, so
        // duplicates are checked before completeness. Two blank names are not reported as
        // duplicates.
        setup.CheckAndLoad("PlayerOrder");
        Assert.Equal("Ievadiet atšķirīgus vārdus!", setup.alertText.text);
        setup.player2_input.text = ""; setup.ChangePlayerName(2);
        setup.CheckAndLoad("PlayerOrder");
        Assert.Equal("Jāaizpilda visi lauki!", setup.alertText.text);
        // Names that differ only in case do not count as duplicates. The completeness alert still
        // shows, because no professions have been chosen in this test.
        setup.player1_input.text = "anna"; setup.ChangePlayerName(1);
        setup.player2_input.text = "Anna"; setup.ChangePlayerName(2);
        setup.player3_input.text = "Cilda"; setup.ChangePlayerName(3);
        setup.CheckAndLoad("PlayerOrder");
        Assert.Equal("Jāaizpilda visi lauki!", setup.alertText.text);
    }

    [Fact]
    public void EachPlayerThrowsInTurnAndTheHighestStarts()
    {
        Setup("Anna", "Bruno", "Cilda");
        Find<PlayerSetup>().CheckAndLoad("PlayerOrder");
        // The seed is set after CheckAndLoad but before the time that runs the order scene.
        Random.InitState(1);
        Host.Run(0.1f);
        DiceThrowScript_PlayerOrder order = Find<DiceThrowScript_PlayerOrder>();
        Assert.False(order.playButton.interactable);
        Assert.Contains("Met Anna.", Messages());
        Text[] texts = { order.player1_text, order.player2_text, order.player3_text };
        int[] rolls = new int[3];
        for (int p = 0; p < 3; p++)
        {
            // Each pass waits up to 10 s for the throw button, checks that a throw disables it,
            // and then parses the number after ": " once the text no longer ends in ": 0".
            Assert.True(Host.RunUntil(() => order.throwButton.interactable, 10));
            order.RollDice();
            Host.Frame();
            Assert.False(order.throwButton.interactable);
            Assert.True(Host.RunUntil(() => !texts[p].text.EndsWith(": 0"), 10));
            rolls[p] = int.Parse(texts[p].text.Split(": ")[1]);
            Assert.InRange(rolls[p], 1, 6);
        }
        Host.Run(3.1f);
        // With seed 1, the maximum is unique, so play is enabled. setActivePlayer is the 1-based
        // index of the highest roll: for rolls 4, 6, 2 it would be 2, meaning Bruno starts.
        Assert.Equal(1, rolls.Count(r => r == rolls.Max()));
        Assert.True(order.playButton.interactable);
        Assert.False(order.throwButton.interactable);
        int starter = System.Array.IndexOf(rolls, rolls.Max()) + 1;
        Assert.Equal(starter, DiceThrowScript_PlayerOrder.setActivePlayer);
        Assert.Contains("Spēli sāks " + new[] { "Anna", "Bruno", "Cilda" }[starter - 1] + ". Varat sākt spēlēt!", Messages());
        order.LoadLevel("GameScene_v2");
        Host.Run(0.1f);
        Assert.Equal("GameScene_v2", Host.activeScene);
    }

    [Fact]
    public void ATieAtTheTopThrowsAgainAndATieBelowItDoesNot()
    {
        bool tieSeen = false, lowTieSeen = false;
        // Seeds 1 to 39 are tried until both cases have been seen, and the final assert requires
        // that both actually occur.
        for (int seed = 1; seed < 40 && !(tieSeen && lowTieSeen); seed++)
        {
            Host.Reset();
            Scenes.Register();
            Setup("Anna", "Bruno", "Cilda");
            Find<PlayerSetup>().CheckAndLoad("PlayerOrder");
            Random.InitState(seed);
            Host.Run(0.1f);
            DiceThrowScript_PlayerOrder order = Find<DiceThrowScript_PlayerOrder>();
            Text[] texts = { order.player1_text, order.player2_text, order.player3_text };
            int[] rolls = new int[3];
            for (int p = 0; p < 3; p++)
            {
                Host.RunUntil(() => order.throwButton.interactable, 10);
                order.RollDice();
                Host.RunUntil(() => !texts[p].text.EndsWith(": 0"), 10);
                rolls[p] = int.Parse(texts[p].text.Split(": ")[1]);
            }
            Host.Run(3.1f);
            int top = rolls.Count(r => r == rolls.Max());
            // A tie at the top resets all three texts to ": 0", disables play and restarts the
            // throws with Anna.
            if (top > 1)
            {
                tieSeen = true;
                Assert.False(order.playButton.interactable);
                Assert.All(texts, t => Assert.EndsWith(": 0", t.text));
                Assert.Contains("Jāmet vēlreiz! Met Anna.", Messages());
                Assert.True(order.throwButton.interactable);
            }
            else if (rolls.Distinct().Count() < 3)
            {
                lowTieSeen = true;
                Assert.True(order.playButton.interactable);
            }
        }
        Assert.True(tieSeen && lowTieSeen);
    }

    [Fact]
    public void OnePlayerSkipsTheOrderThrow()
    {
        // A single player skips the throw and lands in the game scene within 0.2 s, as active
        // player 1.
        Setup("Anna");
        Find<PlayerSetup>().CheckAndLoad("PlayerOrder");
        Host.Run(0.2f);
        Assert.Equal("GameScene_v2", Host.activeScene);
        Assert.Equal(1, DiceThrowScript_PlayerOrder.setActivePlayer);
        Assert.Equal("Anna", PlayerController.activePlayer_Name);
    }
}
