/*
 * Checks the in-game UI: the GameInfoManager message queue and its fades, the point popups, the
 * scoreboard and minimap slide panels, the camera scripts that follow or orbit the active piece,
 * and ScoreManager with its PlayerScoreList view. Tests advance Host time and feed mouse, axis,
 * touch and key input, then assert on positions, alphas and texts at chosen moments.
 * WowCamera.switchView is static state shared between the message system and the camera: showing a
 * message clears it and closing the last one sets it again. The orbit test relies on this to show
 * that drags are ignored while a message is up.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class UiTests : GameTest
{
    [Fact]
    public void MessagesFadeInAndOutOneAtATime()
    {
        StartGame("Anna", "Bruno");
        Host.Run(6f);
        GameInfoManager info = GameInfoManager.instance;
        CanvasGroup group = info.GetComponent<CanvasGroup>();
        // A self-closing message turns switchView off and the raycaster on while it shows. It is
        // fully visible within 0.5 s, and after 6 s in total it has faded out and the queue is
        // empty.
        info.CreateNewMessage("Sveiki!", true);
        Assert.False(WowCamera.switchView);
        Assert.True(info.GetComponent<GraphicRaycaster>().enabled);
        Host.Run(0.5f);
        Assert.True(group.alpha >= 1f);
        Assert.Equal("Sveiki!", info.GetComponentInChildren<Text>().text);
        Host.Run(5.5f);
        Assert.True(group.alpha <= 0f);
        Assert.Empty(info.messagesToDisplay);
        Assert.True(WowCamera.switchView);

        // A message that does not close itself is still fully visible after 10 s. Only
        // CloseMessage removes it, after which the raycaster is turned off again.
        info.CreateNewMessage("Paliek!", false);
        Host.Run(10f);
        Assert.True(group.alpha >= 1f);
        info.CloseMessage();
        Host.Run(0.5f);
        Assert.Empty(info.messagesToDisplay);
        Assert.True(WowCamera.switchView);
        Assert.False(info.GetComponent<GraphicRaycaster>().enabled);

        // A message created while another is showing waits in the queue. After 8 s the first one
        // is gone, "Otrā" is showing and is the only queued entry, and 5 s later the queue is
        // empty.
        info.CreateNewMessage("Pirmā", true);
        Host.Run(2f);
        info.CreateNewMessage("Otrā", true);
        Host.Run(6f);
        Assert.True(group.alpha >= 1f);
        Assert.Equal("Otrā", info.GetComponentInChildren<Text>().text);
        Assert.Equal(new[] { "Otrā" }, Messages());
        Host.Run(5f);
        Assert.Empty(info.messagesToDisplay);
    }

    [Fact]
    public void PointPopupsRiseForGainsAndSinkForLosses()
    {
        StartGame("Anna");
        TextPopup popup = TextPopup.instance;
        CanvasGroup group = popup.GetComponent<CanvasGroup>();
        Transform panel = popup.popupPanel.transform;
        Assert.Equal(0, group.alpha);
        // A gain shows the text at once at almost full alpha. At 0.8 s the panel is partway up and
        // still visible, and at 1.8 s it sits at popup.end with alpha 0.
        PointManager.instance.PointPopup("Eiropa", 1);
        Assert.Equal("+1 Eiropas punkts", popup.GetComponentInChildren<Text>().text);
        Assert.True(group.alpha > 0.99f);
        Host.Run(0.8f);
        Assert.InRange(panel.position.y, 0.5f, 2.5f);
        Assert.True(group.alpha > 0.5f);
        Host.Run(1f);
        Assert.Equal(popup.end.position, panel.position);
        Assert.Equal(0, group.alpha);

        // A loss moves the other way and ends back at the popup's own position. The wording
        // follows the amount: 2 gives "Volmarīni" and 1 gives "Volmarīns".
        PointManager.instance.PointPopup("Nodokli", 2);
        Assert.Equal("-2 Volmarīni", popup.GetComponentInChildren<Text>().text);
        Host.Run(1.8f);
        Assert.Equal(popup.transform.position, panel.position);

        PointManager.instance.PointPopup("Ziedo", 1);
        Assert.Equal("-1 Volmarīns", popup.GetComponentInChildren<Text>().text);
        // A donation first shows the money loss, and 2.1 s later shows a second popup with the
        // charity points.
        Host.Run(2.1f);
        Assert.Equal("+2 Labdarības punkti", popup.GetComponentInChildren<Text>().text);
    }

    [Fact]
    public void TheScoreboardShowsLiveValuesAndSlidesOpenAndClosed()
    {
        StartGame("Anna", "Bruno");
        ScoreboardManager board = Find<ScoreboardManager>();
        // The board shows the new value of the static field after a single frame.
        PointManager.p2_eiroPoints = 4;
        Host.Frame();
        Assert.Equal("4", board.Eiropa_P2_Text.text);

        ToggleScoreboard toggle = board.GetComponent<ToggleScoreboard>();
        // A slide takes longer than 0.4 s but finishes by 0.9 s, in both directions.
        toggle.ToggleState();
        Host.Run(0.4f);
        Assert.NotEqual(toggle.openPos.position, toggle.transform.position);
        Host.Run(0.5f);
        Assert.Equal(toggle.openPos.position, toggle.transform.position);
        toggle.ToggleState();
        Host.Run(0.9f);
        Assert.Equal(toggle.closedPos.position, toggle.transform.position);
    }

    [Fact]
    public void TheMinimapSlidesOpenWithItsCameraAndCloses()
    {
        StartGame("Anna");
        MinimapScript minimap = Find<MinimapScript>();
        // The minimap camera, found by its tag, exists only while the minimap is open.
        Assert.Null(GameObject.FindGameObjectWithTag("MinimapCam"));
        minimap.ToggleMinimap();
        Assert.NotNull(GameObject.FindGameObjectWithTag("MinimapCam"));
        Host.Run(0.9f);
        Assert.Equal(minimap.openPos.position, minimap.transform.position);
        minimap.ToggleMinimap();
        Assert.Null(GameObject.FindGameObjectWithTag("MinimapCam"));
        Host.Run(0.9f);
        Assert.Equal(minimap.closedPos.position, minimap.transform.position);
    }

    /// <summary>
    /// Returns the angle in degrees between two vectors. The dot product is clamped because
    /// rounding after normalizing can push it just outside [-1, 1], where Acos returns NaN.
    /// </summary>
    static float Angle(Vector3 a, Vector3 b) => (float)System.Math.Acos(Mathf.Clamp(Vector3.Dot(a.normalized, b.normalized), -1f, 1f)) * Mathf.Rad2Deg;

    /// <summary>
    /// Holds the left button for ten frames while moving one pixel per frame, with the given Mouse
    /// X axis, and returns where the camera ends up.
    /// </summary>
    static Vector3 Drag(float mouseX)
    {
        for (int i = 0; i < 10; i++)
        {
            Host.HoldMouse(0, new Vector3(100 + i, 100, 0));
            Host.SetAxis("Mouse X", mouseX);
            Host.Frame();
        }
        return Camera.main.transform.position;
    }

    [Fact]
    public void WowCameraOrbitsTheActivePieceByMouseAndTouchUnlessAMessageShows()
    {
        StartGame("Anna", "Bruno");
        WowCamera camera = Find<WowCamera>();
        Transform piece = PlayerController.player1.transform;
        Vector3 start = Camera.main.transform.position;
        // A drag must keep the camera at camera.distance (compared to 3 decimals), turn it by more
        // than 1 degree and keep it aimed at the piece.
        Assert.Equal(camera.distance, Vector3.Distance(start, piece.position), 3);
        Vector3 slow = Drag(1f) - piece.position;
        Assert.Equal(camera.distance, slow.magnitude, 3);
        float slowTurn = Angle(start - piece.position, slow);
        Assert.True(slowTurn > 1f);
        Assert.True(Vector3.Dot(Camera.main.transform.forward, (piece.position - Camera.main.transform.position).normalized) > 0.999f);

        // With xSpeed doubled, the same drag has to turn the camera more than 1.5 times as far.
        camera.xSpeed *= 2;
        Vector3 before = Camera.main.transform.position - piece.position;
        Assert.True(Angle(before, Drag(1f) - piece.position) > slowTurn * 1.5f);

        before = Camera.main.transform.position;
        Host.AddTouch(new Vector2(20, 0), TouchPhase.Moved);
        Host.Frame();
        Assert.NotEqual(before, Camera.main.transform.position);

        // While a message is showing, the drag leaves the camera exactly where it was.
        GameInfoManager.instance.CreateNewMessage("Uzmanību!", true);
        before = Camera.main.transform.position;
        Assert.Equal(before, Drag(1f));

        // After 6 s the message is gone, and the camera re-centres on player 2 within one frame of
        // SwitchPlayers.
        Host.Run(6f);
        PlayerController.instance.SwitchPlayers();
        Host.Frame();
        Assert.Equal(camera.distance, Vector3.Distance(Camera.main.transform.position, PlayerController.player2.transform.position), 3);
    }

    [Fact]
    public void TheOtherCameraScriptsFollowTheActivePiece()
    {
        StartGame("Anna", "Bruno");
        Transform piece = PlayerController.player1.transform;
        GameObject main = Camera.main.gameObject;
        // The frame after the Destroy lets WowCamera go away, so it no longer moves the camera
        // alongside the scripts added below.
        Object.Destroy(main.GetComponent<WowCamera>());
        Host.Frame();

        MoveCamera move = main.AddComponent<MoveCamera>();
        Host.Run(3f);
        // After 3 s, MoveCamera sits within 0.1 of a point above the piece and behind it along the
        // piece's forward axis.
        Vector3 goal = piece.position + Vector3.up * move.distanceUp - piece.forward * move.distanceAway;
        Assert.True(Vector3.Distance(goal, main.transform.position) < 0.1f);
        GameObject wall = new GameObject("Wall");
        // A collider placed halfway between the piece and the camera pulls the camera closer
        // within one frame.
        wall.transform.position = Vector3.Lerp(piece.position, main.transform.position, 0.5f);
        wall.AddComponent<Collider>();
        float away = Vector3.Distance(piece.position, main.transform.position);
        Host.Frame();
        Assert.True(Vector3.Distance(piece.position, main.transform.position) < away);
        Object.Destroy(move);
        Host.Frame();

        main.transform.position = piece.position + new Vector3(0, 3, -8);
        main.transform.rotation = Quaternion.Euler(0, 90, 0);
        // With the wall to the side, CameraFollowPlayer settles at the pulled-in offset (0, 0.7,
        // -1.5) from a pivot one unit above the piece. Once the wall is destroyed, it returns to
        // camOffset.
        wall.transform.position = piece.position + new Vector3(-1.5f, 0.85f, 0);
        CameraFollowPlayer follow = main.AddComponent<CameraFollowPlayer>();
        Host.Run(3f);
        Vector3 pivot = piece.position + new Vector3(0, 1, 0);
        Assert.True(Vector3.Distance(pivot + main.transform.rotation * new Vector3(0, 0.7f, -1.5f), main.transform.position) < 0.1f);
        Object.Destroy(wall);
        Host.Run(3f);
        Assert.True(Vector3.Distance(pivot + main.transform.rotation * follow.camOffset, main.transform.position) < 0.1f);
        Object.Destroy(follow);

        GameObject orbiter = new GameObject("Orbiter");
        orbiter.transform.position = piece.position + new Vector3(5, 5, 5);
        orbiter.AddComponent<MouseOrbit>();
        Host.Run(2f);
        Assert.True(Vector3.Dot(orbiter.transform.forward, (piece.position - orbiter.transform.position).normalized) > 0.99f);

        Camera.main.orthographic = true;
        main.AddComponent<CameraDrag>();
        Host.Frame();
        Vector3 before = main.transform.position;
        Host.HoldMouse(0, new Vector3(100, 100, 0));
        Host.Frame();
        Host.HoldMouse(0, new Vector3(110, 100, 0));
        Host.Frame();
        // In orthographic mode, dragging 10 pixels right moves the camera 0.3 units (10 × 0.03)
        // left along its own axes.
        Assert.True(Vector3.Distance(before + main.transform.rotation * new Vector3(-10 * 0.03f, 0, 0), main.transform.position) < 0.001f);
        // A scroll value of 20 leaves orthographicSize at exactly 4.
        Host.SetAxis("Mouse ScrollWheel", 20);
        Host.Frame();
        Assert.Equal(4f, Camera.main.orthographicSize);

        Transform icon = GameObject.Find("IconP1").transform;
        // LookAtCamera keeps the icon at the piece plus its offset, with the same rotation as the
        // camera.
        Assert.Equal(piece.position + icon.GetComponent<LookAtCamera>().offset, icon.position);
        Assert.Equal(main.transform.rotation, icon.rotation);

        GameObject marker = new GameObject("Marker");
        FollowObject follower = marker.AddComponent<FollowObject>();
        // With player 3's transform as the target in a two-player game, the marker is inactive
        // after one frame. Once retargeted and reactivated, it sits one unit above the piece.
        follower.target = PlayerController.player3.transform;
        follower.offset = new Vector3(0, -1, 0);
        Host.Frame();
        Assert.False(marker.activeSelf);
        follower.target = piece;
        marker.SetActive(true);
        Host.Frame();
        Assert.Equal(piece.position + new Vector3(0, 1, 0), marker.transform.position);
    }

    [Fact]
    public void ScoreManagerKeepsScoresAndTheListShowsEachPlayer()
    {
        StartGame("Anna", "Bruno");
        ScoreManager scores = new GameObject("ScoreManager").AddComponent<ScoreManager>();
        // A player and column that were never set read as 0. The prefab row holds one Text per
        // column, found by name.
        Assert.Equal(0, scores.GetScore("Anna", "Volmarini"));
        GameObject row = new GameObject("ScoreRow");
        foreach (string column in new[] { "Name", "Volmarini", "Valmiera", "Eiropa", "Profesija", "Labdariba" })
        {
            GameObject cell = new GameObject(column);
            cell.AddComponent<Text>();
            cell.transform.SetParent(row.transform);
        }
        PlayerScoreList list = new GameObject("PlayerScoreList").AddComponent<PlayerScoreList>();
        list.playerScoreEntryPrefab = Host.MakePrefab(row);
        Host.Frame();
        // The list has no rows until some score exists.
        Assert.Equal(0, list.transform.childCount);

        scores.SetScore("Anna", "Volmarini", 3);
        scores.SetScore("Bruno", "Eiropa", 1);
        // Bruno's Eiropa score goes 1 + 2 = 3, and each of the three writes counts toward the
        // change counter.
        scores.ChangeScore("Bruno", "Eiropa", 2);
        Assert.Equal(3, scores.GetScore("Bruno", "Eiropa"));
        Assert.Equal(3, scores.GetChangeCounter());
        // Names come back ordered from low to high score: Bruno, with no Volmarini score (0),
        // comes before Anna with 3.
        Assert.Equal(new[] { "Bruno", "Anna" }, scores.GetPlayerNames("Volmarini"));
        Host.Frame();
        Assert.Equal(2, list.transform.childCount);
        Text Cell(int r, string column) => list.transform.GetChild(r).Find(column).GetComponent<Text>();
        // Rows follow the order in which the players were first set, and a column a player never
        // set shows "0".
        Assert.Equal("Anna", Cell(0, "Name").text);
        Assert.Equal("3", Cell(0, "Volmarini").text);
        Assert.Equal("Bruno", Cell(1, "Name").text);
        Assert.Equal("3", Cell(1, "Eiropa").text);
        Assert.Equal("0", Cell(1, "Volmarini").text);
    }
}
