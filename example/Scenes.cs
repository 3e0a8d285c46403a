// The host's part, done by hand since Unity is not rebuilt: each builder creates the objects that
// its scene's scripts look up and sets every field that the inspector would, with blank
// placeholders for art.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Register hands the five builders to Host by scene name; the rest are private helpers, each
/// returning the component it made so the caller can wire it into other scripts.
/// </summary>
public static class Scenes
{
    /// <summary>The professions in the order of PlayerSetup's list.</summary>
    public static readonly string[] professions = { "ārsts", "aktieris", "skolotājs", "ugunsdzēsējs", "šoferis", "amatnieks", "maiznieks", "bibliotekārs", "uzņēmējs", "frizieris" };

    /// <summary>
    /// The five names must match exactly the strings the scripts and Program load and wait on, so
    /// "GameScene_v2" and not "GameScene".
    /// </summary>
    public static void Register()
    {
        Host.RegisterScene("MainMenu", MainMenuScene);
        Host.RegisterScene("PlayerSetup", PlayerSetupScene);
        Host.RegisterScene("PlayerOrder", PlayerOrderScene);
        Host.RegisterScene("GameScene_v2", GameScene);
        Host.RegisterScene("FinishScene", FinishScene);
    }

    /// <summary>
    /// Creates a named object at position, which is the origin by default since a default Vector3
    /// is zero, and parents it only when a parent is given; with a null parent it stays at the
    /// scene's root.
    /// </summary>
    static GameObject Obj(string name, GameObject parent = null, Vector3 position = default)
    {
        GameObject go = new GameObject(name);
        go.transform.position = position;
        if (parent != null) go.transform.SetParent(parent.transform);
        return go;
    }

    /// <summary>
    /// Gives each component its own new GameObject, named name.
    /// </summary>
    static T Add<T>(string name, GameObject parent = null) where T : Component, new() => Obj(name, parent).AddComponent<T>();

    /// <summary>
    /// A Text on its own child object, empty unless text is given, so the scripts fill it.
    /// </summary>
    static Text Label(string name, GameObject parent, string text = "")
    {
        Text label = Add<Text>(name, parent);
        label.text = text;
        return label;
    }

    /// <summary>
    /// Image is added before Button so that button.image has a graphic whose colour scripts and
    /// Program read; a label child named name + "Text" is made only when label is given, and
    /// callers passing none add their own Text.
    /// </summary>
    static Button MakeButton(string name, GameObject parent, string label = null)
    {
        GameObject go = Obj(name, parent);
        go.AddComponent<Image>();
        Button button = go.AddComponent<Button>();
        if (label != null) Label(name + "Text", go, label);
        return button;
    }

    /// <summary>
    /// Range and wholeNumbers are set before value, so the start value is taken against the final
    /// range; the player count slider, for example, holds whole numbers 1 to 4 and starts at 1.
    /// </summary>
    static Slider MakeSlider(string name, GameObject parent, float min, float max, float value, bool wholeNumbers = false)
    {
        Slider slider = Add<Slider>(name, parent);
        slider.minValue = min;
        slider.maxValue = max;
        slider.wholeNumbers = wholeNumbers;
        slider.value = value;
        return slider;
    }

    static Canvas MakeCanvas(string name, GameObject parent = null) => Add<Canvas>(name, parent);

    /// <summary>
    /// Built hidden, with its slider at 0 of 100; the game and finish scenes each get one, which
    /// PlayerMovement, PauseMenu and Program's return to the menu use.
    /// </summary>
    static LoadingScreen MakeLoadingScreen()
    {
        LoadingScreen loading = Add<LoadingScreen>("LoadingScreen");
        loading.loadingCanvas = MakeCanvas("LoadingCanvas", loading.gameObject);
        loading.loadingCanvas.enabled = false;
        loading.loadingSlider = MakeSlider("LoadingSlider", loading.gameObject, 0, 100, 0);
        return loading;
    }

    /// <summary>
    /// The Canvas, CanvasGroup, raycaster and InfoText child are all in place before the
    /// GameInfoManager component is added last.
    /// </summary>
    static GameInfoManager MakeGameInfoManager()
    {
        GameObject go = Obj("GameInfoManager");
        go.AddComponent<Canvas>();
        go.AddComponent<CanvasGroup>();
        go.AddComponent<GraphicRaycaster>();
        Label("InfoText", go);
        return go.AddComponent<GameInfoManager>();
    }

    /// <summary>
    /// OptionsMenu sits on the panel itself, and the quality caption is a child of its dropdown;
    /// the component is returned so that the game scene can add the camera settings to it.
    /// </summary>
    static OptionsMenu MakeOptions(GameObject panel)
    {
        OptionsMenu options = panel.AddComponent<OptionsMenu>();
        options.resolutionDropdown = Add<Dropdown>("ResolutionDropdown", panel);
        options.qualityDropdown = Add<Dropdown>("QualityDropdown", panel);
        options.qualityDropdown.captionText = Label("QualityCaption", options.qualityDropdown.gameObject);
        options.currentQualityLevel = Label("CurrentQuality", panel);
        Add<Toggle>("FullscreenToggle", panel);
        return options;
    }

    /// <summary>
    /// The menu's panels, loading canvas and slider hang under the MainMenu object, while
    /// GameManager is a separate root object.
    /// </summary>
    static void MainMenuScene()
    {
        MainMenu menu = Add<MainMenu>("MainMenu");
        menu.mainMenu = Obj("MainPanel", menu.gameObject);
        menu.rulesMenu = Obj("RulesPanel", menu.gameObject);
        Label("RulesText", menu.rulesMenu, "Spēles noteikumi");
        menu.optionsPanel = Obj("OptionsPanel", menu.gameObject);
        MakeOptions(menu.optionsPanel);
        menu.loadingCanvas = MakeCanvas("LoadingCanvas", menu.gameObject);
        menu.loadingSlider = MakeSlider("LoadingSlider", menu.gameObject, 0, 100, 0);

        // The FPS counter is built as an ordinary object and handed to Host.MakePrefab, and only
        // the result is stored on the menu.
        GameObject fps = Obj("Canvas_FPSCounter");
        fps.AddComponent<Canvas>();
        fps.AddComponent<FPSController>();
        Label("FPSText", fps, "FPS");
        menu.fpsCounter = Host.MakePrefab(fps);

        Add<GameManager>("GameManager");
    }

    /// <summary>
    /// PlayerManager is created only here; its Awake calls DontDestroyOnLoad, so the order, game
    /// and finish scenes read this same object and build none of their own.
    /// </summary>
    static void PlayerSetupScene()
    {
        PlayerManager manager = Add<PlayerManager>("PlayerManager");
        // All ten professions start available, in the order of professions.
        foreach (string profession in professions)
            manager._professionList.Add(new ProfessionClass { profession = profession, isAvailable = true });

        PlayerSetup setup = Add<PlayerSetup>("PlayerSetup");
        GameObject root = setup.gameObject;
        setup.playerSetupCanvas = MakeCanvas("PlayerSetupCanvas", root);
        setup.loadingCanvas = MakeCanvas("LoadingCanvas", root);
        setup.loadingSlider = MakeSlider("LoadingSlider", root, 0, 100, 0);
        // "1" matches the start value of the count slider built below.
        setup.sliderText = Label("SliderText", root, "1");
        setup.alertText = Label("AlertText", root);
        setup.enabledColor = Color.white;
        setup.disabledColor = Color.gray;

        InputField[] inputs = new InputField[4];
        Button[] profButtons = new Button[4];
        Image[] profLabels = new Image[4];
        GameObject[] panels = new GameObject[4];
        // All four player rows are built whatever the count: an input, a profession button, a
        // label image with a Text child, and a panel holding one button per profession, named and
        // labelled after it.
        for (int p = 0; p < 4; p++)
        {
            inputs[p] = Add<InputField>("Player" + (p + 1) + "Input", root);
            profButtons[p] = MakeButton("Player" + (p + 1) + "ProfessionButton", root, "Profesija");
            profLabels[p] = Add<Image>("Player" + (p + 1) + "ProfessionLabel", root);
            Label("Player" + (p + 1) + "ProfessionLabelText", profLabels[p].gameObject);
            panels[p] = Obj("ProfessionPanel_P" + (p + 1), root);
            foreach (string profession in professions)
                MakeButton(profession, panels[p], profession);
        }
        setup.player1_input = inputs[0]; setup.player2_input = inputs[1]; setup.player3_input = inputs[2]; setup.player4_input = inputs[3];
        setup.player1_profBut = profButtons[0]; setup.player2_profBut = profButtons[1]; setup.player3_profBut = profButtons[2]; setup.player4_profBut = profButtons[3];
        setup.player1_profLabel = profLabels[0]; setup.player2_profLabel = profLabels[1]; setup.player3_profLabel = profLabels[2]; setup.player4_profLabel = profLabels[3];
        setup.professionPanel_P1 = panels[0]; setup.professionPanel_P2 = panels[1]; setup.professionPanel_P3 = panels[2]; setup.professionPanel_P4 = panels[3];
        // Whole numbers from 1 to 4, starting at 1; Program sets it to the number of names.
        setup.slider = MakeSlider("PlayerCountSlider", root, 1, 4, 1, true);
    }

    static void PlayerOrderScene()
    {
        // The Rigidbody sits on the same object as the order script, the way the game die needs it
        // for GetComponent in its Start.
        GameObject dice = Obj("Dice");
        dice.AddComponent<Rigidbody>();
        DiceThrowScript_PlayerOrder order = dice.AddComponent<DiceThrowScript_PlayerOrder>();
        // Impulse makes each push and spin of a throw take effect at once instead of over time.
        order.forceMode = ForceMode.Impulse;
        GameObject ui = Obj("PlayerOrderCanvas");
        order.throwButton = MakeButton("ThrowButton", ui, "Mest");
        // This one has no label, unlike the two buttons around it.
        order.throwButtonAlt = MakeButton("ThrowButtonAlt", ui);
        order.playButton = MakeButton("PlayButton", ui, "Spēlēt");
        order.player1_text = Label("Player1Text", ui);
        order.player2_text = Label("Player2Text", ui);
        order.player3_text = Label("Player3Text", ui);
        order.player4_text = Label("Player4Text", ui);
        // The loading canvas starts hidden.
        order.loadingCanvas = MakeCanvas("LoadingCanvas", ui);
        order.loadingCanvas.enabled = false;
        order.loadingSlider = MakeSlider("LoadingSlider", ui, 0, 100, 0);
        // The order scene gets a GameInfoManager so that its messages reach Program's
        // PrintMessages.
        MakeGameInfoManager();
    }

    static void GameScene()
    {
        // Four pieces are built whatever the player count, each with a NavMeshAgent, a Collider, a
        // world icon held 2 units up and turned to the camera, and a minimap icon.
        GameObject[] players = new GameObject[4];
        for (int p = 1; p <= 4; p++)
        {
            GameObject player = Obj("Player" + p);
            player.AddComponent<NavMeshAgent>();
            player.AddComponent<Collider>();
            GameObject icon = Obj("IconP" + p, player);
            icon.AddComponent<Renderer>();
            icon.AddComponent<LookAtCamera>().offset = new Vector3(0, 2, 0);
            Obj("IconP" + p + "_Minimap", player).AddComponent<Renderer>();
            players[p - 1] = player;
        }
        GameObject board = Obj("Board");
        List<GameObject> tiles = new List<GameObject>();
        // 77 tiles, 0 to 76, laid in rows of 11 and 2 units apart: tile i is at x = 2·(i % 11), z
        // = 2·(i / 11), so tile 23 is at (2, 0, 4) and tile 76 at (20, 0, 12).
        for (int i = 0; i <= 76; i++)
            tiles.Add(Obj("Tile" + i, board, new Vector3(2 * (i % 11), 0, 2 * (i / 11))));
        Transform[] spawns = new Transform[4];
        // The spawn points stand at x = -2, left of tile 0, at z = -1.5, -0.5, 0.5 and 1.5, one
        // per player.
        for (int p = 0; p < 4; p++)
            spawns[p] = Obj("SpawnPointP" + (p + 1), board, new Vector3(-2, 0, p - 1.5f)).transform;

        // A plain root object that parents the on-screen texts, the throw button, the finish
        // canvas, the scoreboard and the minimap.
        GameObject hud = Obj("HUD");
        PlayerController controller = Add<PlayerController>("PlayerController");
        controller.playerName_Text = Label("PlayerName", hud);
        controller.playerProf_Text = Label("PlayerProfession", hud);
        controller.playerProfExtra_Text = Label("PlayerProfessionExtra", hud);
        controller.playerPiece = Add<Image>("PlayerPiece", hud);
        controller.spawnPointP1 = spawns[0]; controller.spawnPointP2 = spawns[1]; controller.spawnPointP3 = spawns[2]; controller.spawnPointP4 = spawns[3];
        // One piece colour for each player from 1 to 4: red, blue, green and yellow.
        controller.player1_PlayerPiece = new Color(0.85f, 0.2f, 0.2f);
        controller.player2_PlayerPiece = new Color(0.2f, 0.4f, 0.85f);
        controller.player3_PlayerPiece = new Color(0.2f, 0.7f, 0.3f);
        controller.player4_PlayerPiece = new Color(0.9f, 0.8f, 0.2f);
        controller.activeTag = "Active";
        controller.inactiveTag = "Inactive";

        PlayerIngameProfesionIcons icons = Add<PlayerIngameProfesionIcons>("PlayerIcons");
        // Each profession icon is a blank 64 by 64 texture.
        icons.arsts = new Texture2D(64, 64); icons.aktieris = new Texture2D(64, 64); icons.skolotajs = new Texture2D(64, 64);
        icons.ugunsdzesejs = new Texture2D(64, 64); icons.soferis = new Texture2D(64, 64); icons.amatnieks = new Texture2D(64, 64);
        icons.maiznieks = new Texture2D(64, 64); icons.bibliotekars = new Texture2D(64, 64); icons.uznemejs = new Texture2D(64, 64);
        icons.frizieris = new Texture2D(64, 64);
        controller.playerIcons = icons;

        // PlayerMovement gets the four pieces, the ordered tile list and the controller; its
        // finish canvas and text are what Program watches to see a piece finish.
        PlayerMovement movement = Add<PlayerMovement>("PlayerMovement");
        movement.player1 = players[0]; movement.player2 = players[1]; movement.player3 = players[2]; movement.player4 = players[3];
        movement.boardPosition = tiles;
        movement.playerController = controller;
        movement.finishCanvas = MakeCanvas("FinishCanvas", hud);
        movement.finishInfoText = Label("FinishInfoText", movement.finishCanvas.gameObject);

        // The Rigidbody is added before DiceThrowScript, whose Start reads it with GetComponent;
        // playerMovement must be set, since Update calls PlayTurn once a result is read.
        GameObject dice = Obj("Dice", null, new Vector3(0, 1, -4));
        dice.AddComponent<Rigidbody>();
        DiceThrowScript die = dice.AddComponent<DiceThrowScript>();
        die.forceMode = ForceMode.Impulse;
        // The throw button has its Image from MakeButton, and DiceThrowScript.Update recolours it
        // green or red.
        die.throwButton = MakeButton("ThrowButton", hud, "Mest");
        die.playerMovement = movement;

        // PointManager's info text is the tile headline that Program prints whenever it changes.
        PointManager points = Add<PointManager>("PointManager");
        movement.pointManager = points;
        points.mayorTxt = Label("MayorText", hud);
        points.eiroKomTxt = Label("EiroKomText", hud);
        points.info = Label("TileHeadline", hud);
        points.tileInfo = Label("TileInfo", hud);
        points.profesijasCanvas = MakeCanvas("ProfesijasCanvas", hud);
        // playerController here is the controller's GameObject, not the component, and Donate gets
        // the same.
        points.playerController = controller.gameObject;

        Database database = Add<Database>("Database");
        GameObject question = Obj("QuestionCanvas");
        database.questionCanvas = question.AddComponent<Canvas>();
        database.questionPanel = Add<Image>("QuestionPanel", question);
        database.questionText = Label("QuestionText", question);
        // Each answer button is made without a label, so the Text added here is the only one under
        // it; Program finds the button as this text's parent.
        database.answerAText = Label("AnswerAText", MakeButton("AnswerA", question).gameObject);
        database.answerBText = Label("AnswerBText", MakeButton("AnswerB", question).gameObject);
        database.answerCText = Label("AnswerCText", MakeButton("AnswerC", question).gameObject);
        database.color_Profession = new Color(0.9f, 0.6f, 0.2f);
        database.color_Valmiera = new Color(0.2f, 0.6f, 0.3f);
        database.color_Eiropa = new Color(0.2f, 0.3f, 0.8f);
        database.pointManager = points;
        // PointManager and Database each hold the other, so both links are set after both exist.
        points.databaseQuestions = database;

        // One SwitchPlayers instance is shared by Database, PointManager, Donate and Requalify.
        SwitchPlayers switchPlayers = Add<SwitchPlayers>("SwitchPlayers");
        switchPlayers.playerController = controller;
        database.switchPlayers = switchPlayers;
        points.switchPlayers = switchPlayers;

        Donate donate = Add<Donate>("Donate");
        donate.donateCanvas = MakeCanvas("DonateCanvas", donate.gameObject);
        donate.playerController = controller.gameObject;
        donate.pointManager = points;
        donate.switchPlayers = switchPlayers;
        points.donateScript = donate;

        Requalify requalify = Add<Requalify>("Requalify");
        requalify.requalifyCanvas = MakeCanvas("RequalifyCanvas", requalify.gameObject);
        // One button per profession, in the order of professions and labelled with its name;
        // Program picks the first one that is interactable.
        requalify.professionButtons = new Button[professions.Length];
        for (int i = 0; i < professions.Length; i++)
            requalify.professionButtons[i] = MakeButton(professions[i], requalify.requalifyCanvas.gameObject, professions[i]);
        requalify.switchPlayers = switchPlayers;
        points.requalifyScript = requalify;

        MakeGameInfoManager();

        // The popup's panel and text are its children, and end is a point 3 units up; PointManager
        // gets the popup's GameObject rather than its TextPopup.
        GameObject popup = Obj("TextPopup", null, new Vector3(0, 0, 0));
        popup.AddComponent<Canvas>();
        popup.AddComponent<CanvasGroup>();
        TextPopup textPopup = popup.AddComponent<TextPopup>();
        textPopup.popupPanel = Obj("PopupPanel", popup);
        Label("PopupText", textPopup.popupPanel);
        textPopup.end = Obj("PopupEnd", popup, new Vector3(0, 3, 0)).transform;
        points.textPopup = popup;

        // Six label columns per player, in the order of names below, which matches both the field
        // assignments and the header Program prints.
        ScoreboardManager scoreboard = Add<ScoreboardManager>("Scoreboard", hud);
        GameObject[] entries = new GameObject[4];
        Text[][] columns = new Text[4][];
        for (int p = 0; p < 4; p++)
        {
            entries[p] = Obj("ScoreEntry_P" + (p + 1), scoreboard.gameObject);
            columns[p] = new Text[6];
            string[] names = { "Name", "Volmarini", "Valmiera", "Eiropa", "Profesija", "Labdariba" };
            for (int c = 0; c < 6; c++) columns[p][c] = Label(names[c], entries[p]);
        }
        scoreboard.ScoreEntry_P1 = entries[0]; scoreboard.ScoreEntry_P2 = entries[1]; scoreboard.ScoreEntry_P3 = entries[2]; scoreboard.ScoreEntry_P4 = entries[3];
        scoreboard.Name_P1_Text = columns[0][0]; scoreboard.Volmarini_P1_Text = columns[0][1]; scoreboard.Valmiera_P1_Text = columns[0][2]; scoreboard.Eiropa_P1_Text = columns[0][3]; scoreboard.Profesija_P1_Text = columns[0][4]; scoreboard.Labdariba_P1_Text = columns[0][5];
        scoreboard.Name_P2_Text = columns[1][0]; scoreboard.Volmarini_P2_Text = columns[1][1]; scoreboard.Valmiera_P2_Text = columns[1][2]; scoreboard.Eiropa_P2_Text = columns[1][3]; scoreboard.Profesija_P2_Text = columns[1][4]; scoreboard.Labdariba_P2_Text = columns[1][5];
        scoreboard.Name_P3_Text = columns[2][0]; scoreboard.Volmarini_P3_Text = columns[2][1]; scoreboard.Valmiera_P3_Text = columns[2][2]; scoreboard.Eiropa_P3_Text = columns[2][3]; scoreboard.Profesija_P3_Text = columns[2][4]; scoreboard.Labdariba_P3_Text = columns[2][5];
        scoreboard.Name_P4_Text = columns[3][0]; scoreboard.Volmarini_P4_Text = columns[3][1]; scoreboard.Valmiera_P4_Text = columns[3][2]; scoreboard.Eiropa_P4_Text = columns[3][3]; scoreboard.Profesija_P4_Text = columns[3][4]; scoreboard.Labdariba_P4_Text = columns[3][5];
        // The scoreboard starts at x = -300, the same place as closedPos, and openPos is at x = 0.
        ToggleScoreboard toggle = scoreboard.gameObject.AddComponent<ToggleScoreboard>();
        scoreboard.transform.position = new Vector3(-300, 0, 0);
        toggle.closedPos = Obj("ScoreboardClosed", hud, new Vector3(-300, 0, 0)).transform;
        toggle.openPos = Obj("ScoreboardOpen", hud, new Vector3(0, 0, 0)).transform;

        MinimapScript minimap = Add<MinimapScript>("Minimap", hud);
        // The minimap starts at x = 300, its closed position; its open position is x = 200.
        minimap.transform.position = new Vector3(300, 0, 0);
        minimap.minimapObject = minimap.gameObject;
        minimap.closedPos = Obj("MinimapClosed", hud, new Vector3(300, 0, 0)).transform;
        minimap.openPos = Obj("MinimapOpen", hud, new Vector3(200, 0, 0)).transform;
        // An orthographic camera 30 units above the board, which spans x 0 to 20 and z 0 to 12,
        // tagged MinimapCam.
        GameObject minimapCam = Obj("MinimapCamera", null, new Vector3(10, 30, 7));
        minimapCam.tag = "MinimapCam";
        minimapCam.AddComponent<Camera>().orthographic = true;

        // One loading screen serves both PlayerMovement and PauseMenu.
        LoadingScreen loading = MakeLoadingScreen();
        movement.loadingScreen = loading;

        PauseMenu pause = Add<PauseMenu>("PauseMenu");
        pause.loadingScreen = loading;
        pause.PauseCanvas = MakeCanvas("PauseCanvas", pause.gameObject);
        pause.buttonsPanel = Obj("ButtonsPanel", pause.gameObject);
        pause.rulesPanel = Obj("RulesPanel", pause.gameObject);
        Label("RulesText", pause.rulesPanel, "Spēles noteikumi");
        pause.optionsPanel = Obj("OptionsPanel", pause.gameObject);
        OptionsMenu options = MakeOptions(pause.optionsPanel);
        options.cameraOptionsPanel = Obj("CameraOptionsPanel", pause.optionsPanel);
        GameObject cameraPanel = options.cameraOptionsPanel;
        // The mouse sliders range from 0 to 20 and the touch sliders from 0 to 2, all starting at
        // 0.
        options.mouseX = MakeSlider("MouseX", cameraPanel, 0, 20, 0);
        options.mouseY = MakeSlider("MouseY", cameraPanel, 0, 20, 0);
        options.touchX = MakeSlider("TouchX", cameraPanel, 0, 2, 0);
        options.touchY = MakeSlider("TouchY", cameraPanel, 0, 2, 0);
        options.mouseXValue = Label("MouseXValue", cameraPanel);
        options.mouseYValue = Label("MouseYValue", cameraPanel);
        options.touchXValue = Label("TouchXValue", cameraPanel);
        options.touchYValue = Label("TouchYValue", cameraPanel);
        // Each listener ignores the new value and passes UpdateCameraSettings the key of the
        // slider that changed.
        options.mouseX.onValueChanged.AddListener(v => options.UpdateCameraSettings("mouseX"));
        options.mouseY.onValueChanged.AddListener(v => options.UpdateCameraSettings("mouseY"));
        options.touchX.onValueChanged.AddListener(v => options.UpdateCameraSettings("touchX"));
        options.touchY.onValueChanged.AddListener(v => options.UpdateCameraSettings("touchY"));

        // Tagged MainCamera so that lookups through Camera.main find it.
        GameObject camera = Obj("Main Camera", null, new Vector3(0, 8, -10));
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.AddComponent<WowCamera>();
    }

    /// <summary>
    /// Four point texts, and four title texts under TitlePanel; the loading screen built last is
    /// the one Program calls to return to the main menu.
    /// </summary>
    static void FinishScene()
    {
        FinishScript finish = Add<FinishScript>("FinishScript");
        GameObject root = finish.gameObject;
        finish.pointsP1Text = Label("PointsP1", root);
        finish.pointsP2Text = Label("PointsP2", root);
        finish.pointsP3Text = Label("PointsP3", root);
        finish.pointsP4Text = Label("PointsP4", root);
        finish.congratText = Label("CongratText", root);
        finish.titlePanel = Obj("TitlePanel", root);
        finish.lieliskaisSpecialists = Label("LieliskaisSpecialists", finish.titlePanel);
        finish.valmierasPatriots = Label("ValmierasPatriots", finish.titlePanel);
        finish.eiropasPilsonis = Label("EiropasPilsonis", finish.titlePanel);
        finish.superFilantrops = Label("SuperFilantrops", finish.titlePanel);
        MakeLoadingScreen();
    }
}
