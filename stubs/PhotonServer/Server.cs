// Stand-in for the Photon game server: rooms by name on loopback; what a player sends reaches the others in its room.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

public class Server
{
    class Room
    {
        public int maxPlayers;
        public Dictionary<int, StreamWriter> players = new();
        public List<string> instantiations = new();
    }

    public static void Main()
    {
        var port = (Environment.GetEnvironmentVariable("PHOTON_SERVER") ?? "localhost:5055").Split(':')[1];
        var rooms = new Dictionary<string, Room>();
        var listener = new TcpListener(IPAddress.Loopback, int.Parse(port));
        listener.Start();
        Console.WriteLine("Listening on port " + port);
        // Ids count connections server-wide from 1, probe connections included; Photon numbers
        // actors within each room instead.
        for (int id = 1; ; id++)
        {
            var client = listener.AcceptTcpClient();
            int player = id;
            new Thread(() => Serve(client, player, rooms)) { IsBackground = true }.Start();
        }
    }

    static void Serve(TcpClient client, int id, Dictionary<string, Room> rooms)
    {
        var reader = new StreamReader(client.GetStream());
        var writer = new StreamWriter(client.GetStream()) { AutoFlush = true };
        string roomName = null;
        try
        {
            writer.WriteLine(id);
            for (string line; (line = reader.ReadLine()) != null;)
                lock (rooms)
                {
                    var m = line.Split('\t');
                    if (m[0] != "join")
                    {
                        var room = rooms[roomName];
                        line = id + "\t" + line;
                        if (m[0] == "inst") room.instantiations.Add(line);
                        foreach (var p in room.players) if (p.Key != id) p.Value.WriteLine(line);
                    }
                    else if (rooms.TryGetValue(m[1], out var joined) && joined.players.Count >= joined.maxPlayers) writer.WriteLine("full");
                    else
                    {
                        writer.WriteLine(joined == null ? "created" : "joined");
                        roomName = m[1];
                        joined ??= rooms[roomName] = new Room { maxPlayers = int.Parse(m[2]) };
                        joined.players[id] = writer;
                        foreach (var i in joined.instantiations) writer.WriteLine(i);
                    }
                }
        }
        catch (IOException) { }
        lock (rooms)
            if (roomName != null)
            {
                var room = rooms[roomName];
                room.players.Remove(id);
                room.instantiations.RemoveAll(i => i.StartsWith(id + "\t"));
                if (room.players.Count == 0) rooms.Remove(roomName);
            }
    }
}
