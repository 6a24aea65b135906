/*
 * Builds the example's scenes in code and acts as Photon's prefab pool. Register maps four scene
 * names to builder methods for Application.LoadLevel and installs an instance as
 * PhotonNetwork.PrefabPool. Every network instantiation, local or remote, then goes through
 * Instantiate, which shares Champion with the Sandbox scene.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Scenes : IPunPrefabPool
{
    public static void Register()
    {
        Application.scenes["Lobby"] = Lobby;
        Application.scenes["TestRoom"] = TestRoom;
        Application.scenes["Sandbox"] = Sandbox;
        Application.scenes["Gyro"] = Gyro;
        PhotonNetwork.PrefabPool = new Scenes();
    }

    /// <summary>
    /// Parents first, then sets localPosition, so x, y and z are offsets from the parent if one is
    /// given and world coordinates if not.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent);
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    static void Lobby()
    {
        // InfoBox sits under DebugText; GameObject.Find still reaches it because it searches every
        // active object, not only roots.
        Make("InfoBox", Make("DebugText").transform).AddComponent<Text>();
        Make("GameManager").AddComponent<GameManager>();
        Make("NetworkManager").AddComponent<NetworkManager>();
    }

    static void TestRoom()
    {
        Make("SpawnManager").AddComponent<SpawnManager>();
        Make("BlueSpot", null, -10, 0, -10).AddComponent<SpawnSpot>();
        Make("BlueSpot", null, 10, 0, -10).AddComponent<SpawnSpot>();
        // Only the red spot sets myTeam; the two BlueSpot objects keep SpawnSpot's default team.
        Make("RedSpot", null, 0, 0, 25).AddComponent<SpawnSpot>().myTeam = SpawnSpot.Teams.Red;
        var minion = Make("Minion", null, -5);
        var bar = Make("HealthBar", minion.transform, 0, 2);
        Make("Background", bar.transform);
        // The RectTransform is added before SetParent because adding it replaces the object's
        // Transform; added afterwards, the new transform would have no parent.
        var fill = new GameObject("Fill");
        fill.AddComponent<RectTransform>().sizeDelta = new Vector2(1, 0.1f);
        fill.transform.SetParent(bar.transform);
        minion.AddComponent<HealthBarSystem>();
        // Three waypoints from x = -5, 0, 5 with z = i * 2: Waypoint0 at (-5,0,0), Waypoint1 at
        // (0,0,2), Waypoint2 at (5,0,4).
        minion.AddComponent<PathFollower>().path = new[] { -5, 0, 5 }.Select((x, i) => Make("Waypoint" + i, null, x, 0, i * 2).transform).ToArray();
        var tower = Make("Tower", null, 0, 0, 10);
        // These fields are filled after AddComponent yet before any Awake, since LoadLevel holds
        // Awake back until the builder returns.
        var towerEvent = tower.AddComponent<TowerEvent>();
        var trigger = tower.AddComponent<SphereCollider>();
        trigger.isTrigger = true;
        trigger.radius = towerEvent.rayAbstand;
        towerEvent.ps = tower.AddComponent<ParticleSystem>();
        towerEvent.FireBall = Make("FireBall", tower.transform, 0, 5).transform;
    }

    static void Sandbox()
    {
        Champion(Vector3.zero, true).tag = "Player";
        var enemy = Make("Enemy", null, 0, 0, 15).AddComponent<KIEnemy>();
        enemy.myAudioObject = enemy.gameObject.AddComponent<AudioSource>();
        enemy.AnimationObject = enemy.gameObject.AddComponent<Animation>();
        var phone = Make("Phone", null, 5).AddComponent<compass>();
        phone.CompasObject = Make("Needle", phone.transform);
        Make("Tilt", null, -5).AddComponent<control>();
    }

    static void Gyro()
    {
        Make("GyroLook").AddComponent<GyroLook>().ComPort = System.Environment.GetEnvironmentVariable("GYROLOOK_PORT") ?? "/tmp/gyrolook";
        Make("getDatas").AddComponent<getDatas>().ComPort = System.Environment.GetEnvironmentVariable("GETDATAS_PORT") ?? "/tmp/getdatas";
    }

    /// <summary>
    /// With enabled false the player is inactive and its scripts, camera and model Animation are
    /// added disabled; Camera.main then skips that camera, as it only returns enabled cameras
    /// tagged MainCamera.
    /// </summary>
    static GameObject Champion(Vector3 position, bool enabled)
    {
        var player = Make("Player", null, position.x, position.y, position.z);
        player.SetActive(enabled);
        player.AddComponent<ChampScript>().enabled = enabled;
        player.AddComponent<MouseLook>().enabled = enabled;
        player.AddComponent<MovementController>().enabled = enabled;
        var camera = Make("Camera", player.transform, 0, 2, -4);
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>().enabled = enabled;
        Make("Model", player.transform).AddComponent<Animation>().enabled = enabled;
        return player;
    }

    /// <summary>
    /// Every prefabId yields the same champion, built inactive; PhotonNetwork.Spawn sets its view
    /// ids and then activates it. MovementSync becomes the view's observed component, the one
    /// Dispatch serializes or feeds, and the collider and camera parts start disabled.
    /// </summary>
    public GameObject Instantiate(string prefabId, Vector3 position, Quaternion rotation)
    {
        var player = Champion(position, false);
        player.transform.rotation = rotation;
        player.AddComponent<PlayerScript>();
        player.AddComponent<SphereCollider>().enabled = false;
        player.AddComponent<PhotonView>().observed = player.AddComponent<MovementSync>();
        var camera = player.GetComponentInChildren<Camera>().gameObject;
        camera.AddComponent<FlareLayer>().enabled = false;
        camera.AddComponent<GUILayer>().enabled = false;
        camera.AddComponent<AudioListener>().enabled = false;
        return player;
    }

    public void Destroy(GameObject gameObject) => Object.Destroy(gameObject);
}
