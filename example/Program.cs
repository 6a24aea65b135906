/*
 * Runs a scene headlessly: it loads the scene named by the first argument, or Lobby, and echoes
 * each change of the InfoBox text to standard output. Each input line is split on commas. A key
 * name is pressed for one frame, any other bare name is sent as a message to every object, and a
 * name=value pair sets acceleration, compass heading or an axis. One frame then ticks. At end of
 * input it prints each object's name, position and rotation and quits.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

Scenes.Register();
Application.LoadLevel(args.Length > 0 ? args[0] : "Lobby");
var info = GameObject.Find("InfoBox")?.GetComponent<Text>();
info?.RegisterDirtyVerticesCallback(() => Console.Write(info.text));
for (string line; (line = Console.ReadLine()) != null; Thread.Sleep(20))
{
    foreach (var item in line.Split(',', StringSplitOptions.TrimEntries | StringSplitOptions.RemoveEmptyEntries))
    {
        var pair = item.Split('=');
        if (pair.Length == 1 && Enum.TryParse(item, out KeyCode key)) Input.keys.Add(key);
        else if (pair.Length == 1) foreach (var go in GameObject.all.ToArray()) go.SendMessage(item);
        else
        {
            var v = pair[1].Split(' ').Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
            if (pair[0] == "acceleration") Input.acceleration = new Vector3(v[0], v[1], v[2]);
            else if (pair[0] == "heading") Input.compass.magneticHeading = v[0];
            else Input.axes[pair[0]] = v[0];
        }
    }
    Application.Tick();
}
foreach (var go in GameObject.all) Console.WriteLine(go.name + " " + go.transform.position + " " + go.transform.rotation);
Application.Quit();
