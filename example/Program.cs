// Plays a game through as a player would, calling what the scene's buttons would call, and prints
// what a player would read. Usage: dotnet run --project example -- Anna Bruno (one to four names).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Each scene step waits on Host.activeScene with a time limit, so a scene that never arrives ends
/// the run with a TimeoutException rather than a wrong printout.
/// </summary>
public static class Program
{
    /// <summary>
    /// Messages already printed; HashSet.Add returns false for one already in the set, which is how
    /// PrintMessages skips repeats across frames and scenes.
    /// </summary>
    static readonly HashSet<Messages> shown = new HashSet<Messages>();
    /// <summary>
    /// The fixed seed 7 makes the sequence of quiz answers the same on each run; the dice use
    /// UnityEngine.Random, which this does not seed.
    /// </summary>
    static readonly System.Random chooser = new System.Random(7);

    /// <summary>
    /// Returns 0 only if MainMenu.Quit set Host.hasQuit, otherwise 1; a scene that does not arrive
    /// in time ends the run with the TimeoutException thrown by RunUntil.
    /// </summary>
    public static int Main(string[] args)
    {
        // At most four names are used, so five arguments drop the fifth, and with no arguments
        // Anna plays against Bruno.
        string[] names = args.Length > 0 ? args.Take(4).ToArray() : new[] { "Anna", "Bruno" };
        // Builders must be registered before the first LoadScene, which asks for a scene by a name
        // registered here.
        Scenes.Register();
        Host.LoadScene("MainMenu");
        // Half a second of frames lets the menu's scripts start before StartGame is called on
        // them.
        Run(0.5f);

        UnityEngine.Object.FindObjectOfType<MainMenu>().StartGame("PlayerSetup");
        RunUntil(() => Host.activeScene == "PlayerSetup", 5);

        PlayerSetup setup = UnityEngine.Object.FindObjectOfType<PlayerSetup>();
        // The count is set before any name is typed, and the 0.1 s of frames lets the setup scene
        // react to the new slider value.
        setup.slider.value = names.Length;
        Run(0.1f);
        // This first call comes before any name or profession is given, so the printed alertText
        // is what the setup answers to an empty form.
        setup.CheckAndLoad("PlayerOrder");
        Console.WriteLine("Iestatījumi: " + setup.alertText.text);
        // Indexed by player number minus one, like names.
        InputField[] inputs = { setup.player1_input, setup.player2_input, setup.player3_input, setup.player4_input };
        for (int p = 1; p <= names.Length; p++)
        {
            inputs[p - 1].text = names[p - 1];
            setup.ChangePlayerName(p);
            setup.OpenProfessionPanel(p);
            // Odd-numbered players take the first profession still marked available, and
            // even-numbered ones call RandomProf; with three names, players 1 and 3 pick and
            // player 2 gets a random one.
            if (p % 2 == 1)
                setup.ChangePlayerProfession(p, PlayerManager.instance._professionList.First(c => c.isAvailable).profession);
            else
                setup.RandomProf(p);
        }
        // This second call comes after every name and profession is filled, and it is the one the
        // wait below expects to load PlayerOrder.
        setup.CheckAndLoad("PlayerOrder");
        // Professions are read back from PlayerManager, so the line shows what the setup stored
        // rather than what was asked for.
        Console.WriteLine("Spēlētāji: " + string.Join(", ", Enumerable.Range(1, names.Length).Select(p => names[p - 1] + " (" + Profession(p) + ")")));
        RunUntil(() => Host.activeScene == "PlayerOrder", 5);
        Run(0.1f);

        // With a single player, no order dice are thrown here.
        if (names.Length > 1)
        {
            DiceThrowScript_PlayerOrder order = UnityEngine.Object.FindObjectOfType<DiceThrowScript_PlayerOrder>();
            Text[] orderTexts = { order.player1_text, order.player2_text, order.player3_text, order.player4_text };
            // A snapshot of the order texts, compared after each step so that only changed lines
            // are printed.
            string[] before = orderTexts.Select(t => t.text).ToArray();
            // Loops until the order scene enables its play button; each pass throws when the throw
            // button is enabled, runs 0.02 s and prints the lines that changed.
            while (!order.playButton.interactable)
            {
                if (order.throwButton.interactable) order.RollDice();
                Run(0.02f);
                for (int i = 0; i < names.Length; i++)
                    if (orderTexts[i].text != before[i] && !orderTexts[i].text.EndsWith(": 0")) Console.WriteLine("Izloze: " + orderTexts[i].text);
                before = orderTexts.Select(t => t.text).ToArray();
            }
            // The same call as the play button, made now that playButton is interactable.
            order.LoadLevel("GameScene_v2");
        }
        RunUntil(() => Host.activeScene == "GameScene_v2", 5);
        PlayGame();

        // Allows up to 10 s for the finish scene, twice the other waits.
        RunUntil(() => Host.activeScene == "FinishScene", 10);
        FinishScript finish = UnityEngine.Object.FindObjectOfType<FinishScript>();
        // Gives the finish scene frames to run before ShowHideTitles is called and its texts are
        // read.
        Run(0.1f);
        finish.ShowHideTitles();
        Console.WriteLine("Rezultāti:");
        // Only the point texts the finish scene left enabled are printed, so unused player slots
        // drop out.
        foreach (Text points in new[] { finish.pointsP1Text, finish.pointsP2Text, finish.pointsP3Text, finish.pointsP4Text }.Where(t => t.enabled))
            Console.WriteLine("  " + points.text);
        Console.WriteLine(finish.congratText.text);
        Console.WriteLine("Lieliskais speciālists: " + finish.lieliskaisSpecialists.text);
        Console.WriteLine("Valmieras patriots: " + finish.valmierasPatriots.text);
        Console.WriteLine("Eiropas pilsonis: " + finish.eiropasPilsonis.text);
        Console.WriteLine("Superfilantrops: " + finish.superFilantrops.text);

        // The LoadingScreen found here is the one Scenes.FinishScene builds.
        UnityEngine.Object.FindObjectOfType<LoadingScreen>().LoadScene("MainMenu");
        RunUntil(() => Host.activeScene == "MainMenu", 5);
        Console.WriteLine("Galvenā izvēlne.");
        UnityEngine.Object.FindObjectOfType<MainMenu>().Quit();
        // Exit code 1 means Quit did not set hasQuit.
        return Host.hasQuit ? 0 : 1;
    }

    /// <summary>
    /// Maps a 1-based player number to its stored profession: Profession(2) reads
    /// player2_Profession, and 0 or 5 throws IndexOutOfRangeException.
    /// </summary>
    static string Profession(int player) => new[] { PlayerManager.instance.player1_Profession, PlayerManager.instance.player2_Profession, PlayerManager.instance.player3_Profession, PlayerManager.instance.player4_Profession }[player - 1];

    /// <summary>Throws whenever the die is enabled and answers what the game asks, until a piece finishes.</summary>
    static void PlayGame()
    {
        // Looked up once; these references belong to GameScene_v2, which is why the loop stops as
        // soon as the scene changes.
        DiceThrowScript die = UnityEngine.Object.FindObjectOfType<DiceThrowScript>();
        PlayerMovement movement = UnityEngine.Object.FindObjectOfType<PlayerMovement>();
        Database database = UnityEngine.Object.FindObjectOfType<Database>();
        Donate donate = UnityEngine.Object.FindObjectOfType<Donate>();
        Requalify requalify = UnityEngine.Object.FindObjectOfType<Requalify>();
        // The buttons are the parents of the answer texts, as Scenes.GameScene builds them; the
        // colour of their image tells whether an answer was marked.
        Button[] answers = new[] { database.answerAText, database.answerBText, database.answerCText }.Select(t => t.transform.parent.GetComponent<Button>()).ToArray();
        // The last headline printed; it starts empty, so an empty PointManager text prints
        // nothing.
        string headline = string.Empty;
        int throws = 0;
        // Starts as null, so the first finish text always differs from it and is printed.
        string finished = null;

        // Time.time below 5000 caps the game in simulated time if no piece finishes.
        while (Host.activeScene == "GameScene_v2" && Time.time < 5000)
        {
            // The die is thrown only while no finish message is showing and its button is
            // interactable, which DiceThrowScript.Update sets from diceEnabled.
            if (!movement.finishCanvas.enabled && die.throwButton.interactable)
                die.RollDice();
            Run(0.02f);
            // If the scene changed during those frames, the references above are stale, so the
            // loop stops before reading them.
            if (Host.activeScene != "GameScene_v2") break;
            // diceIsThrown is true only on the frame the result is read, so a throw is counted
            // only when that was the last frame Run just ran.
            if (DiceThrowScript.diceIsThrown)
            {
                throws++;
                Console.WriteLine(PlayerController.activePlayer_Name + " met " + DiceThrowScript.diceRolledValue + ".");
                // Every tenth counted throw also prints the scoreboard, as after throws 10, 20 and
                // 30.
                if (throws % 10 == 0) PrintScoreboard();
            }
            if (PointManager.instance.info.text != headline)
            {
                headline = PointManager.instance.info.text;
                if (headline != string.Empty) Console.WriteLine("  " + headline);
            }
            // A question is answered only once: while its canvas shows, Database.hasAnsweredExtra
            // is false and all three buttons are still white, meaning no earlier pick has coloured
            // one.
            if (database.questionCanvas.enabled && !Database.hasAnsweredExtra && answers.All(b => b.image.color == Color.white))
            {
                Console.WriteLine("  Jautājums: " + database.questionText.text);
                Console.WriteLine("    A: " + database.answerAText.text + "  B: " + database.answerBText.text + "  C: " + database.answerCText.text);
                // Next(3) yields 0, 1 or 2, which the string index below maps to A, B and C.
                int choice = chooser.Next(3);
                if (choice == 0) database.checkAnswerA(); else if (choice == 1) database.checkAnswerB(); else database.checkAnswerC();
                // The colour of the picked button after the check decides the printout: green
                // counts as right and any other colour as wrong.
                Console.WriteLine("    Atbilde " + "ABC"[choice] + ": " + (answers[choice].image.color == Color.green ? "zaļa (pareizi)" : "sarkana (nepareizi)"));
            }
            // Every donation offer is accepted.
            if (donate.donateCanvas.enabled)
            {
                Console.WriteLine("  Ziedo: jā");
                donate.donateYes();
            }
            if (requalify.requalifyCanvas.enabled)
            {
                // The first interactable profession button is chosen and its name is read from the
                // label MakeButton put under it; if none is interactable, the offer is declined.
                Button free = requalify.professionButtons.FirstOrDefault(b => b.interactable);
                if (free != null)
                {
                    string profession = free.GetComponentInChildren<Text>().text;
                    Console.WriteLine("  Pārkvalificējas par: " + profession);
                    requalify.ChooseProfession(profession);
                }
                else
                {
                    Console.WriteLine("  Pārkvalifikācija: nē");
                    requalify.DeclineRequalify();
                }
            }
            // Each distinct finish text is printed once, followed by the scoreboard.
            if (movement.finishCanvas.enabled && finished != movement.finishInfoText.text)
            {
                finished = movement.finishInfoText.text;
                Console.WriteLine(finished);
                PrintScoreboard();
            }
        }
    }

    /// <summary>
    /// Prints one row per player, in the column order of the header; it prints nothing in a scene
    /// without a ScoreboardManager.
    /// </summary>
    static void PrintScoreboard()
    {
        ScoreboardManager board = UnityEngine.Object.FindObjectOfType<ScoreboardManager>();
        if (board == null) return;
        Console.WriteLine("  Punkti (volmarīni, Valmiera, Eiropa, profesija, labdarība):");
        Text[][] rows = {
            new[] { board.Name_P1_Text, board.Volmarini_P1_Text, board.Valmiera_P1_Text, board.Eiropa_P1_Text, board.Profesija_P1_Text, board.Labdariba_P1_Text },
            new[] { board.Name_P2_Text, board.Volmarini_P2_Text, board.Valmiera_P2_Text, board.Eiropa_P2_Text, board.Profesija_P2_Text, board.Labdariba_P2_Text },
            new[] { board.Name_P3_Text, board.Volmarini_P3_Text, board.Valmiera_P3_Text, board.Eiropa_P3_Text, board.Profesija_P3_Text, board.Labdariba_P3_Text },
            new[] { board.Name_P4_Text, board.Volmarini_P4_Text, board.Valmiera_P4_Text, board.Eiropa_P4_Text, board.Profesija_P4_Text, board.Labdariba_P4_Text } };
        // Only the first player_Count of the four rows built are printed.
        for (int p = 0; p < PlayerManager.instance.player_Count; p++)
            Console.WriteLine("    " + string.Join("  ", rows[p].Select(t => t.text)));
    }

    /// <summary>
    /// Runs whole frames, seconds divided by Time.frameLength and rounded; with a 0.02 s frame,
    /// Run(0.1) runs 5 frames, and a time under half a frame runs none.
    /// </summary>
    static void Run(float seconds)
    {
        int frames = (int)Math.Round(seconds / Time.frameLength);
        for (int i = 0; i < frames; i++)
        {
            Host.Frame();
            PrintMessages();
        }
    }

    /// <summary>
    /// Returns once condition holds; if Host.RunUntil gives up after the given seconds, the run
    /// stops with a TimeoutException that names the time.
    /// </summary>
    static void RunUntil(Func<bool> condition, float seconds)
    {
        // Host.RunUntil checks the condition after every frame, so the messages print as they come.
        if (!Host.RunUntil(() => { PrintMessages(); return condition(); }, seconds)) throw new TimeoutException("The game did not get there in " + seconds + " s.");
    }

    /// <summary>Prints each message once, when GameInfoManager queues it.</summary>
    static void PrintMessages()
    {
        // Scenes builds a GameInfoManager only for the order and game scenes, and the null check
        // lets the other scenes print nothing.
        GameInfoManager info = GameInfoManager.instance;
        if (info == null) return;
        // Where(shown.Add) both filters and records each message, and ToList finishes the
        // recording before anything prints; a message seen in an earlier frame is not printed
        // again, even while it stays queued.
        foreach (Messages message in info.messagesToDisplay.Where(shown.Add).ToList())
            Console.WriteLine("  » " + message.message);
    }
}
