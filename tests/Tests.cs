/*
 * Drives the example scenes frame by frame with Application.Tick under xUnit; parallel runs are
 * disabled, since engine state is static and shared. Networked tests call Lobby, which starts a
 * server thread on a fresh port, waits for it to accept, loads Lobby and gathers every InfoBox
 * text in log. Other tests load scenes directly, and the last ones start a second example process
 * or Python device scripts. Until ticks frames until a condition holds and fails the test if it
 * never does.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class Tests
{
    /// <summary>
    /// Each Lobby call takes the next port, from 47001 up, so servers left running as background
    /// threads by earlier tests never clash.
    /// </summary>
    static int port = 47000;
    string log = "";

    public Tests()
    {
        // Quit clears everything an earlier test left, kept objects included, and its
        // OnApplicationQuit lets PhotonHandler close any open client.
        Application.Quit();
        Input.axes.Clear();
        // Port 1 is expected to refuse, so tests that never call Lobby stay disconnected.
        Environment.SetEnvironmentVariable("PHOTON_SERVER", "localhost:1");
        Scenes.Register();
    }

    static void Frames(int count)
    {
        for (int i = 0; i < count; i++) Application.Tick();
    }

    static void Until(Func<bool> done)
    {
        // Up to 1000 frames with 10 ms pauses, about ten seconds, before the final assert fails
        // the test.
        for (int i = 0; i < 1000 && !done(); i++, Thread.Sleep(10)) Application.Tick();
        Assert.True(done());
    }

    static Transform Find(string name) => GameObject.Find(name).transform;
    static void CreateRoom() => GameObject.Find("NetworkManager").SendMessage("createRoom");

    void Lobby()
    {
        Environment.SetEnvironmentVariable("PHOTON_SERVER", "localhost:" + ++port);
        new Thread(Server.Main) { IsBackground = true }.Start();
        // Probes until the server thread accepts. Each probe is accepted as a connection and uses
        // up a player id, so the game's own id need not be 1.
        for (bool up = false; !up; Thread.Sleep(10))
            try
            {
                new TcpClient("localhost", port).Close();
                up = true;
            }
            catch (SocketException) { }
        Application.LoadLevel("Lobby");
        var info = Find("InfoBox").GetComponent<Text>();
        // Appends every new InfoBox text, so log holds the whole history the assertions search.
        info.RegisterDirtyVerticesCallback(() => log += info.text);
        Until(() => log.Contains("You joined the lobby"));
    }

    Transform JoinRoom()
    {
        Lobby();
        CreateRoom();
        Until(() => GameObject.Find("Player") != null);
        return Find("Player");
    }

    [Fact]
    public void GameManagerStaysAloneWithTheDebugText()
    {
        Application.LoadLevel("Lobby");
        var second = new GameObject("GameManager").AddComponent<GameManager>();
        Application.LoadLevel("TestRoom");
        // second == null holds once that GameManager is destroyed, because destroyed objects
        // compare equal to null.
        Assert.True(second == null && GameManager.instance != null && GameObject.Find("InfoBox") != null);
    }

    [Fact]
    public void NetworkManagerConnectsCreatesTheRoomAndLoadsTestRoom()
    {
        Lobby();
        Assert.Contains("ConnectionState: Connected", log);
        CreateRoom();
        Assert.NotNull(GameObject.Find("SpawnManager"));
        Until(() => log.Contains("Created room: DALNOBEX"));
    }

    [Fact]
    public void NetworkManagerSaysWhenItCannotCreateOrJoin()
    {
        Application.LoadLevel("Lobby");
        // One frame lets the lobby start before createRoom, with no server reachable on port 1.
        Frames(1);
        CreateRoom();
        Assert.EndsWith("Can't create. Room always exist. \n", Find("InfoBox").GetComponent<Text>().text);
        Application.Quit();
        Lobby();
        var other = new TcpClient("localhost", port);
        // A raw client takes room DALNOBEX first with MaxPlayers 1. The two reads consume its id
        // and created lines, so the game's own join meets players.Count 1 >= 1 and gets full.
        new StreamWriter(other.GetStream()) { AutoFlush = true }.WriteLine("join\tDALNOBEX\t1");
        var answer = new StreamReader(other.GetStream());
        answer.ReadLine();
        answer.ReadLine();
        CreateRoom();
        Until(() => log.Contains("Can't join the room"));
    }

    [Fact]
    public void SpawnManagerSpawnsThePlayerAtABlueSpotWithItsLocalParts()
    {
        var player = JoinRoom();
        // Both BlueSpot objects lie at z = -10 and the red one at z = 25, so -10 means a blue
        // spot.
        Assert.Equal(-10, player.position.z);
        Assert.True(player.GetComponent<MovementController>().enabled && player.GetComponentInChildren<AudioListener>().enabled);
        // Camera.main returns only an enabled camera tagged MainCamera, so this also checks that
        // the spawned camera was enabled.
        Assert.True(Camera.main == player.GetComponentInChildren<Camera>());
    }

    [Fact]
    public void SpawnManagerSaysWhenItsTeamHasNoSpot()
    {
        Lobby();
        CreateRoom();
        Find("SpawnManager").GetComponent<SpawnManager>().mySelectedTeam = SpawnManager.Teams.Neutral;
        Until(() => log.Contains("kein spawn vorhanden"));
    }

    [Fact]
    public void PlayerScriptTagsTheSpawnedPlayer()
    {
        Assert.Equal("Team1", JoinRoom().gameObject.tag);
    }

    [Fact]
    public void MovementSyncShowsAnotherPlayersMoves()
    {
        JoinRoom();
        var other = Process.Start(new ProcessStartInfo("dotnet", "example.dll") { RedirectStandardInput = true });
        // Three lines: two empty ones tick two idle frames, then createRoom is sent to every
        // object. The child inherits PHOTON_SERVER and so joins the same server.
        other.StandardInput.WriteLine("\n\ncreateRoom");
        Until(() => log.Contains("Player spawned"));
        // The one view not owned here is the other process's player.
        var copy = GameObject.FindObjectsOfType(typeof(PhotonView)).Cast<PhotonView>().Single(v => !v.isMine);
        var start = copy.transform.position;
        // Input.axes is never cleared between frames, so Vertical stays 1 in the other process
        // once set; at speed 5 and 0.02 s per frame a moving player covers 0.1 units a frame.
        for (int i = 0; i < 20; i++) other.StandardInput.WriteLine("Vertical=1");
        Until(() => copy.transform.position.z > start.z + 0.5f && copy.GetComponentInChildren<Animation>().IsPlaying("Walk"));
        // OwnerID and UserID match because a PhotonPlayer's userId is its id as a string.
        Assert.Contains($"OwnerID: {copy.ownerId}\nUserID: {copy.ownerId}", log);
        // Closing stdin ends the child's read loop, so it prints its objects and quits.
        other.StandardInput.Close();
        other.WaitForExit();
    }

    [Fact]
    public void HealthBarSystemShowsTheMinionsHealth()
    {
        JoinRoom();
        Assert.Contains("Minion spawned.", log);
        var minion = Find("Minion").GetComponent<HealthBarSystem>();
        minion.HealthValue = 25;
        Frames(1);
        Assert.Equal(0.25f, Find("Fill").GetComponent<RectTransform>().sizeDelta.x);
        minion.HealthValue = -5;
        Frames(1);
        Assert.Equal(0, minion.HealthValue);
    }

    [Fact]
    public void PathFollowerWalksThePathInTurnAndWraps()
    {
        Application.LoadLevel("Lobby");
        Application.LoadLevel("TestRoom");
        var follower = Find("Minion").GetComponent<PathFollower>();
        var visited = "";
        // 1200 frames are 24 seconds at 0.02 s each; visited gains a digit each time currentPoint
        // changes.
        for (int i = 0; i < 1200; i++)
        {
            int point = follower.currentPoint;
            Frames(1);
            if (follower.currentPoint != point) visited += follower.currentPoint;
        }
        // Starting at point 0, the expected visits are 1, 2, then 0 after wrapping, then 1 again.
        Assert.StartsWith("1201", visited);
        // Gizmos.spheres is cleared each frame before OnDrawGizmos, so it holds only the last
        // frame's spheres.
        Assert.Equal(follower.path.Select(t => (t.position, follower.reachDist)), Gizmos.spheres);
    }

    [Fact]
    public void TowerEventFiresAtThePlayerInItsTrigger()
    {
        var player = JoinRoom();
        var tower = Find("Tower").GetComponent<TowerEvent>();
        // At (0,0,6) the player is 4 units from the tower at (0,0,10); (2,0,6) is about 4.5 away
        // and the origin is 10 away.
        player.position = new Vector3(0, 0, 6);
        Frames(2);
        Assert.True(tower.ps.isPlaying && tower.ps.loop);
        var aim = tower.FireBall.rotation;
        Assert.Equal(Quaternion.LookRotation(player.position - tower.FireBall.position), aim);
        Frames(5);
        player.position = new Vector3(2, 0, 6);
        Frames(1);
        Assert.Equal(aim, tower.FireBall.rotation);
        player.position = Vector3.zero;
        Frames(1);
        Assert.False(tower.ps.isPlaying);
    }

    [Fact]
    public void KIEnemyStandsWalksAndFights()
    {
        Application.LoadLevel("Sandbox");
        var enemy = Find("Enemy").GetComponent<KIEnemy>();
        Frames(1);
        Assert.True(enemy.AnimationObject.IsPlaying("Stand") && !enemy.myAudioObject.isPlaying);
        Find("Player").position = new Vector3(0, 0, 7);
        Frames(1);
        Assert.True(enemy.AnimationObject.IsPlaying("Walk") && enemy.transform.position.z < 15);
        Find("Player").position = enemy.transform.position - new Vector3(0, 0, 1);
        Frames(1);
        Assert.True(enemy.AnimationObject.IsPlaying("Fight") && enemy.myAudioObject.isPlaying);
    }

    [Fact]
    public void MouseLookTurnsWhileFire2IsHeldAndClampsThePitch()
    {
        Application.LoadLevel("Sandbox");
        Input.axes["Mouse X"] = 1;
        Frames(2);
        Assert.Equal(Quaternion.identity, Find("Player").rotation);
        Input.axes["Fire2"] = 1;
        Frames(1);
        Assert.Equal(Quaternion.Euler(0, 2, 0), Find("Player").rotation);
        Input.axes["Mouse Y"] = -10;
        Frames(5);
        Assert.Equal(Quaternion.Euler(65, 0, 0), Find("Camera").localRotation);
        Input.axes["Mouse Y"] = 10;
        Frames(10);
        Assert.Equal(Quaternion.Euler(-40, 0, 0), Find("Camera").localRotation);
    }

    [Fact]
    public void MovementControllerWalksTheWayThePlayerFacesAndChampScriptAnimates()
    {
        Application.LoadLevel("Sandbox");
        var player = Find("Player");
        player.rotation = Quaternion.Euler(0, 90, 0);
        Input.axes["Vertical"] = 1;
        // Two frames are needed. In frame 1 ChampScript updates before MovementController, sees no
        // move and plays Stand, and then the player moves. In frame 2 it sees the move and plays
        // Walk. Yaw 90 turns forward into +x, so two frames of 5 × 0.02 give x ≈ 0.2.
        Frames(2);
        Assert.True(player.position.x > 0.1f && Math.Abs(player.position.z) < 0.001f);
        Assert.True(Find("Model").GetComponent<Animation>().IsPlaying("Walk"));
        Input.axes["Vertical"] = 0;
        // With Vertical back at 0, the first frame still sees the last move and the second plays
        // Stand.
        Frames(2);
        Assert.True(Find("Model").GetComponent<Animation>().IsPlaying("Stand"));
    }

    [Fact]
    public void CompassAndControlFollowTiltAndHeading()
    {
        Application.LoadLevel("Sandbox");
        Input.acceleration = new Vector3(0.3f, -0.8f, -0.5f);
        Input.compass.magneticHeading = 90;
        Frames(400);
        var heading = Find("Needle").rotation.ToString();
        var tilt = Find("Tilt").rotation;
        Assert.NotEqual(Quaternion.identity, tilt);
        // The test expects a 1 degree heading change and a 0.1 tilt change to leave both rotations
        // unchanged, but a move to 180 to turn the needle; the needle is compared as text at five
        // decimals.
        Input.compass.magneticHeading = 91;
        Input.acceleration = new Vector3(0.4f, -0.8f, -0.5f);
        Frames(400);
        Assert.Equal(heading, Find("Needle").rotation.ToString());
        Assert.Equal(tilt, Find("Tilt").rotation);
        Input.compass.magneticHeading = 180;
        Frames(400);
        Assert.NotEqual(heading, Find("Needle").rotation.ToString());
    }

    [Fact]
    public void GyroLookAndGetDatasTurnToTheDeviceOnceTheirKeyIsPressed()
    {
        var devices = new[] { "/tmp/gyrolook", "/tmp/getdatas" }.Select(port =>
        {
            // Old device files are deleted so the wait below is not satisfied by files left from
            // an earlier run.
            File.Delete(port);
            return Process.Start("python3", "../../../../stubs/gyro/gyro.py " + port);
        }).ToArray();
        while (!File.Exists("/tmp/getdatas") || !File.Exists("/tmp/gyrolook")) Thread.Sleep(10);
        Application.LoadLevel("Gyro");
        Frames(1);
        // Keys stay down for one frame only, since Tick clears Input.keys.
        Input.keys.Add(KeyCode.LeftAlt);
        Frames(1);
        Assert.True(Find("GyroLook").rotation.y > 0 && Find("GyroLook").rotation.x == 0);
        Assert.Equal(Quaternion.identity, Find("getDatas").rotation);
        Input.keys.Add(KeyCode.Space);
        Frames(1);
        Assert.True(Find("getDatas").rotation.y > 0 && Find("getDatas").rotation.z == 0);
        Find("getDatas").gameObject.SendMessage("BT_Back");
        Assert.False(Find("getDatas").GetComponent<getDatas>().mySerial.IsOpen);
        // SIGSTOP freezes the gyrolook device; three frames must still finish within 5 s on a
        // worker task.
        Process.Start("kill", "-STOP " + devices[0].Id).WaitForExit();
        Assert.True(Task.Run(() => Frames(3)).Wait(5000));
        foreach (var device in devices) device.Kill();
    }
}
