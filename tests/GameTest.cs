using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The game keeps its state in static fields, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from a reset host with the example's scenes registered.</summary>
public abstract class GameTest
{
    protected GameTest()
    {
        Host.Reset();
        Scenes.Register();
    }

    protected static T Find<T>() where T : Object => Object.FindObjectOfType<T>();

    protected static void Load(string scene)
    {
        Host.LoadScene(scene);
        Host.Frame();
    }

    protected static string[] Messages() => GameInfoManager.instance.messagesToDisplay.Select(m => m.message).ToArray();

    /// <summary>Fills PlayerSetup as a player would: names typed, professions picked from each panel.</summary>
    protected static PlayerSetup Setup(params string[] names)
    {
        Load("PlayerSetup");
        PlayerSetup setup = Find<PlayerSetup>();
        setup.slider.value = names.Length;
        InputField[] inputs = { setup.player1_input, setup.player2_input, setup.player3_input, setup.player4_input };
        for (int p = 1; p <= names.Length; p++)
        {
            inputs[p - 1].text = names[p - 1];
            setup.ChangePlayerName(p);
            setup.OpenProfessionPanel(p);
            setup.ChangePlayerProfession(p, Scenes.professions[p - 1]);
        }
        return setup;
    }

    /// <summary>Sets up the players, player 1 starting, and opens the game scene with the pieces at rest.</summary>
    protected static void StartGame(params string[] names)
    {
        Setup(names);
        DiceThrowScript_PlayerOrder.setActivePlayer = 1;
        DiceThrowScript.diceRolledValue = 1;
        PlayerMovement.hasReachedTile = false;
        Load("GameScene_v2");
        Host.Run(3f);
    }

    /// <summary>Puts the active piece on a tile as if it had just arrived there.</summary>
    protected static void Land(int tile)
    {
        GameObject active = PlayerController.instance.activePlayer;
        if (active == PlayerController.player1) PlayerMovement.p1_currentPos = tile;
        if (active == PlayerController.player2) PlayerMovement.p2_currentPos = tile;
        if (active == PlayerController.player3) PlayerMovement.p3_currentPos = tile;
        if (active == PlayerController.player4) PlayerMovement.p4_currentPos = tile;
        PlayerMovement.hasReachedTile = true;
        PointManager.pointsAdded = false;
        Host.Frame();
    }
}
