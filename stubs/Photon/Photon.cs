// Stand-in for Photon Unity Networking's client: rooms, instantiation and view updates over TCP with stubs/PhotonServer.
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;

public static class PhotonNetwork
{
    public static ConnectionState connectionState;
    public static IPunPrefabPool PrefabPool;
    public static PhotonPlayer player;
    internal static TcpClient client;
    static StreamWriter writer;
    static ConcurrentQueue<string> inbox;
    static int lastViewId;

    /// <summary>
    /// Here the address comes from PHOTON_SERVER, default localhost:5055, the connect is a blocking
    /// TCP call and gameVersion is ignored; PUN connects asynchronously from its settings and uses
    /// the game version.
    /// </summary>
    public static void ConnectUsingSettings(string gameVersion)
    {
        var address = (System.Environment.GetEnvironmentVariable("PHOTON_SERVER") ?? "localhost:5055").Split(':');
        try
        {
            client = new TcpClient(address[0], int.Parse(address[1]));
        }
        catch (SocketException)
        {
            connectionState = ConnectionState.Disconnected;
            return;
        }
        var reader = new StreamReader(client.GetStream());
        writer = new StreamWriter(client.GetStream()) { AutoFlush = true };
        player = new PhotonPlayer(int.Parse(reader.ReadLine()));
        var queue = inbox = new ConcurrentQueue<string>();
        new Thread(() =>
        {
            try
            {
                for (string line; (line = reader.ReadLine()) != null;) queue.Enqueue(line);
            }
            catch (IOException) { }
        }) { IsBackground = true }.Start();
        connectionState = ConnectionState.Connected;
        var handler = new GameObject("PhotonMono");
        handler.AddComponent<PhotonHandler>();
        Object.DontDestroyOnLoad(handler);
    }

    /// <summary>
    /// typedLobby and roomOptions.IsVisible are ignored here; PUN applies both.
    /// </summary>
    public static bool JoinOrCreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby)
    {
        if (connectionState != ConnectionState.Connected) return false;
        Send("join", roomName, roomOptions.MaxPlayers);
        return true;
    }

    /// <summary>
    /// group is ignored here, unlike PUN.
    /// </summary>
    public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, int group)
    {
        int viewID = player.ID * 1000 + ++lastViewId;
        Send("inst", viewID, prefabName, Encode(position), Encode(rotation));
        return Spawn(player.ID, viewID, prefabName, position, rotation);
    }

    static GameObject Spawn(int ownerId, int viewID, string prefabName, Vector3 position, Quaternion rotation)
    {
        var go = PrefabPool.Instantiate(prefabName, position, rotation);
        var view = go.GetComponent<PhotonView>();
        view.viewID = viewID;
        view.ownerId = ownerId;
        go.SetActive(true);
        return go;
    }

    internal static void Broadcast(string message)
    {
        foreach (var go in GameObject.all.ToArray()) go.SendMessage(message);
    }

    static IEnumerable<PhotonView> Views => Object.FindObjectsOfType(typeof(PhotonView)).Cast<PhotonView>();

    static void Serialize(PhotonView view, PhotonStream stream) => ((IPunObservable)view.observed).OnPhotonSerializeView(stream, new PhotonMessageInfo { photonView = view });

    internal static void Dispatch()
    {
        while (inbox.TryDequeue(out var line))
        {
            var m = line.Split('\t');
            if (m[0] == "created") Broadcast("OnCreateRoom");
            if (m[0] == "created" || m[0] == "joined") Broadcast("OnJoinedRoom");
            else if (m[0] == "full") Broadcast("OnPhotonJoinRoomFailed");
            else if (m[1] == "inst") Spawn(int.Parse(m[0]), int.Parse(m[2]), m[3], (Vector3)Decode(m[4]), (Quaternion)Decode(m[5]));
            else Serialize(Views.First(v => v.viewID == int.Parse(m[2])), new PhotonStream { items = m.Skip(3).Select(Decode).ToList() });
        }
        // Every owned view is serialized on every Dispatch, that is each frame, where PUN
        // serializes at its own send rate.
        foreach (var view in Views.Where(v => v.isMine && v.observed is IPunObservable).ToArray())
        {
            var stream = new PhotonStream { isWriting = true };
            Serialize(view, stream);
            Send(new object[] { "view", view.viewID }.Concat(stream.items.Select(Encode)).ToArray());
        }
    }

    static void Send(params object[] fields) => writer.WriteLine(string.Join("\t", fields));

    static string Encode(object o) => o switch
    {
        Vector3 v => System.FormattableString.Invariant($"v {v.x} {v.y} {v.z}"),
        Quaternion q => System.FormattableString.Invariant($"q {q.x} {q.y} {q.z} {q.w}"),
        _ => "s " + o
    };

    static object Decode(string s)
    {
        if (s[0] == 's') return s.Substring(2);
        var f = s.Substring(2).Split(' ').Select(t => float.Parse(t, CultureInfo.InvariantCulture)).ToArray();
        return s[0] == 'v' ? new Vector3(f[0], f[1], f[2]) : new Quaternion(f[0], f[1], f[2], f[3]);
    }
}

public class PhotonHandler : UnityEngine.MonoBehaviour
{
    void Start() => PhotonNetwork.Broadcast("OnJoinedLobby");
    void Update() => PhotonNetwork.Dispatch();
    void OnApplicationQuit() => PhotonNetwork.client.Close();
}

namespace Photon
{
    public class MonoBehaviour : UnityEngine.MonoBehaviour
    {
        public PhotonView photonView => GetComponent<PhotonView>();
    }
}

public class PhotonView : Photon.MonoBehaviour
{
    public int viewID, ownerId;
    public Component observed;
    public PhotonPlayer owner => new PhotonPlayer(ownerId);
    public bool isMine => ownerId == PhotonNetwork.player.ID;
}

public class PhotonStream
{
    internal List<object> items = new();
    int next;
    public bool isWriting;
    public void SendNext(object value) => items.Add(value);
    public object ReceiveNext() => items[next++];
}

public struct PhotonMessageInfo
{
    public PhotonView photonView;
}

public class PhotonPlayer
{
    public int ID;
    public string userId;

    public PhotonPlayer(int id)
    {
        ID = id;
        userId = id.ToString();
    }
}

public class RoomOptions
{
    public bool IsVisible;
    public byte MaxPlayers;
}

public class TypedLobby
{
    public static TypedLobby Default = new();
}
