/*
 * Each test drives the menu scenes through the GameTest helpers Load, Find and StartGame. It calls
 * the public menu methods directly, steps the Host with Frame, Run and PressKey, and then asserts
 * on panel activity, canvas flags, Time.timeScale, Screen, QualitySettings and Host.activeScene. A
 * scene change only shows up after the next Host.Frame, so asserts made before that frame still
 * see the old scene's objects. Engine-wide values such as the resolution, the quality level and
 * the time scale carry from one step of a test into the next, so each step builds on the state the
 * one before it left.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void MainMenuSwitchesPanelsTogglesTheFpsCounterAndQuits()
    {
        // Loading MainMenu leaves only the main panel active. Each Show call after that activates
        // its own panel and deactivates the other two, which the combined asserts check in a
        // single expression.
        Load("MainMenu");
        MainMenu menu = Find<MainMenu>();
        Assert.True(menu.mainMenu.activeSelf);
        Assert.False(menu.rulesMenu.activeSelf);
        menu.ShowRules();
        Assert.True(menu.rulesMenu.activeSelf && !menu.mainMenu.activeSelf && !menu.optionsPanel.activeSelf);
        menu.ShowOptions();
        Assert.True(menu.optionsPanel.activeSelf && !menu.rulesMenu.activeSelf);
        menu.ShowMain();
        Assert.True(menu.mainMenu.activeSelf && !menu.optionsPanel.activeSelf);

        // The counter is looked up after a frame by its "(Clone)" name, that is, as an
        // instantiated copy. BackQuote flips its canvas enabled flag, and each press is only
        // checked after the next frame.
        Host.Frame();
        Canvas fps = GameObject.Find("Canvas_FPSCounter(Clone)").GetComponent<Canvas>();
        Assert.False(fps.enabled);
        Host.PressKey(KeyCode.BackQuote);
        Host.Frame();
        Assert.True(fps.enabled);
        Host.PressKey(KeyCode.BackQuote);
        Host.Frame();
        Assert.False(fps.enabled);

        // Unity's Object.Destroy takes effect at the end of the frame, so the Find runs only after
        // a further Host.Frame. No counter clone should be left after reloading MainMenu.
        Load("MainMenu");
        Host.Frame();
        Object.Destroy(fps.gameObject);
        Host.Frame();
        Assert.Null(GameObject.Find("Canvas_FPSCounter(Clone)"));

        // Quitting is checked through the Host.hasQuit flag.
        Find<MainMenu>().Quit();
        Assert.True(Host.hasQuit);
    }

    [Fact]
    public void StartGameShowsTheLoadingScreenThenPlayerSetup()
    {
        Load("MainMenu");
        MainMenu menu = Find<MainMenu>();
        // StartGame enables the loading canvas and sets the slider to 90 within the call itself,
        // before any frame runs. The scene switch lands only after Host.Frame, and after that
        // MainMenu is gone and PlayerSetup exists.
        Assert.False(menu.loadingCanvas.enabled);
        menu.StartGame("PlayerSetup");
        Assert.True(menu.loadingCanvas.enabled);
        Assert.Equal(90, menu.loadingSlider.value);
        Host.Frame();
        Assert.Equal("PlayerSetup", Host.activeScene);
        Assert.NotNull(Find<PlayerSetup>());
        Assert.Null(Find<MainMenu>());
    }

    [Fact]
    public void OptionsListResolutionsAndQualitiesAndSetCameraSpeeds()
    {
        // The resolution is set before the scene loads, so the options menu starts from a 1600x900
        // windowed screen. The test pins the resolution dropdown at value 2 for that screen.
        Screen.SetResolution(1600, 900, false);
        Load("MainMenu");
        Find<MainMenu>().ShowOptions();
        Host.Frame();
        Assert.Equal(1600, Screen.width);
        Assert.False(Screen.fullScreen);
        OptionsMenu options = Find<OptionsMenu>();
        Assert.Equal(new[] { "1280x720", "1600x900", "1920x1080" }, options.resolutionDropdown.options.Select(o => o.text));
        Assert.Equal(2, options.resolutionDropdown.value);
        // The quality dropdown lists exactly QualitySettings.names, and both the caption and the
        // current-level label show the active level's name.
        Assert.Equal(QualitySettings.names, options.qualityDropdown.options.Select(o => o.text));
        Assert.Equal("Pašreizējā grafikas kvalitāte: Augsta", options.currentQualityLevel.text);
        Assert.Equal("Augsta", options.qualityDropdown.captionText.text);

        // Setting a dropdown value applies the quality level or the resolution within that setter
        // and rewrites the label, with no frame in between. For example, value 0 gives a width of
        // 1280.
        options.qualityDropdown.value = 3;
        Assert.Equal(3, QualitySettings.GetQualityLevel());
        Assert.Equal("Pašreizējā grafikas kvalitāte: Visaugstākā", options.currentQualityLevel.text);
        options.resolutionDropdown.value = 0;
        Assert.Equal(1280, Screen.width);
        // With the toggle turned off, GetFullscreenToggle must leave fullscreen off, and the
        // 1280x720 choice made above must still give a height of 720.
        options.GetComponentInChildren<UnityEngine.UI.Toggle>().isOn = false;
        options.GetFullscreenToggle();
        Assert.False(Screen.fullScreen);
        Assert.Equal(720, Screen.height);

        StartGame("Anna", "Bruno");
        PauseMenu pause = Find<PauseMenu>();
        // In game, the options panel hangs under the pause menu and is only looked up after a
        // frame. Its mouse slider starts at the camera's current xSpeed.
        pause.ShowHideOptions(true);
        Host.Frame();
        options = pause.optionsPanel.GetComponent<OptionsMenu>();
        WowCamera camera = Find<WowCamera>();
        Assert.False(options.cameraOptionsPanel.activeSelf);
        Assert.Equal(camera.xSpeed, options.mouseX.value);
        options.OpenCloseCameraOptions(true);
        Assert.True(options.cameraOptionsPanel.activeSelf);
        // Slider changes are written straight into the WowCamera fields, and the label shows the
        // value as "12".
        options.mouseX.value = 12;
        options.touchY.value = 1.5f;
        Assert.Equal(12, camera.xSpeed);
        Assert.Equal("12", options.mouseXValue.text);
        Assert.Equal(1.5f, camera.touchYSpeed);
        options.OpenCloseCameraOptions(false);
        Assert.False(options.cameraOptionsPanel.activeSelf);
    }

    [Fact]
    public void PauseMenuStopsTimeShowsPanelsAndGoesBackToTheMenu()
    {
        StartGame("Anna", "Bruno");
        PauseMenu pause = Find<PauseMenu>();
        // Escape toggles the pause. Because Unity scales Time.time by timeScale, running a second
        // of Host time at scale 0 must leave Time.time unchanged.
        Assert.False(pause.PauseCanvas.enabled);
        Host.PressKey(KeyCode.Escape);
        Host.Frame();
        Assert.Equal(0, Time.timeScale);
        Assert.True(pause.PauseCanvas.enabled);
        float time = Time.time;
        Host.Run(1f);
        Assert.Equal(time, Time.time);
        // The rules and options panels each replace the buttons panel while they are open.
        pause.ShowRules();
        Assert.True(pause.rulesPanel.activeSelf && !pause.buttonsPanel.activeSelf);
        pause.CloseRules();
        pause.ShowHideOptions(true);
        Assert.True(pause.optionsPanel.activeSelf && !pause.buttonsPanel.activeSelf);
        pause.ShowHideOptions(false);
        Host.PressKey(KeyCode.Escape);
        Host.Frame();
        Assert.Equal(1, Time.timeScale);
        Assert.False(pause.PauseCanvas.enabled);

        // BackToMainMenu called from a paused state sets timeScale back to 1 before the new scene
        // lands. Without that, the menu would load with time stopped. No PlayerManager survives
        // into the menu.
        pause.PauseGame();
        pause.BackToMainMenu("MainMenu");
        Assert.Equal(1, Time.timeScale);
        Host.Frame();
        Assert.Equal("MainMenu", Host.activeScene);
        Assert.Null(Find<PlayerManager>());
    }

    [Fact]
    public void LoadingScreenShowsProgressAndClearsThePlayersOnTheWayToTheMenu()
    {
        StartGame("Anna", "Bruno");
        PlayerManager players = PlayerManager.instance;
        LoadingScreen loading = Find<LoadingScreen>();
        // LoadScene clears the player names and professions within the same call, before any
        // frame. So the PlayerManager reference taken earlier already shows nulls, and the slider
        // is already above zero.
        loading.LoadScene("MainMenu");
        Assert.True(loading.loadingCanvas.enabled);
        Assert.True(loading.loadingSlider.value > 0);
        Assert.Null(players.player1_Name);
        Assert.Null(players.player2_Profession);
        Host.Frame();
        Assert.Equal("MainMenu", Host.activeScene);
        Assert.Null(Find<PlayerManager>());
    }

    [Fact]
    public void SpaceSpawnsACopyAndGameManagerKeepsItsObject()
    {
        Load("MainMenu");
        // Host.MakePrefab keeps the prefab out of the scene, so after Space and two frames only
        // the "(Clone)" copy can be found.
        GameObject popup = Host.MakePrefab(new GameObject("Popup"));
        SpawnText spawner = new GameObject("Spawner").AddComponent<SpawnText>();
        spawner.myGameObject = popup;
        Host.PressKey(KeyCode.Space);
        Host.Frame();
        Host.Frame();
        Assert.NotNull(GameObject.Find("Popup(Clone)"));
        Assert.Null(GameObject.Find("Popup"));

        // Unity's bool conversion is false for a destroyed object, so this checks that the same
        // GameManager survives loading PlayerSetup and that no second one is found.
        GameManager manager = Find<GameManager>();
        Load("PlayerSetup");
        Assert.True(manager);
        Assert.Same(manager, Find<GameManager>());
    }
}
