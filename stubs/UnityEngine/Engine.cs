// Stand-in for Unity's engine services and built-in components; the host sets time and input as a device would.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public static class Time
{
    /// <summary>
    /// A fixed, writable 0.02 s here; Unity's deltaTime is read-only and measured each frame.
    /// </summary>
    public static float deltaTime = 0.02f;
}

public static class Random
{
    static System.Random random = new();
    public static int Range(int min, int max) => random.Next(min, max);
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}

public class HeaderAttribute : Attribute
{
    public HeaderAttribute(string header) { }
}

public class RequireComponent : Attribute
{
    public RequireComponent(Type type) { }
}

public enum KeyCode { Space, LeftAlt }

public static class Input
{
    public static Dictionary<string, float> axes = new();
    public static HashSet<KeyCode> keys = new();
    public static Vector3 acceleration;
    public static Gyroscope gyro = new();
    public static LocationService location = new();
    public static Compass compass = new();
    /// <summary>
    /// Returns the host's value unsmoothed and 0 for an unknown name; Unity smooths keyboard axes
    /// and throws for an axis that is not set up.
    /// </summary>
    public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
    public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
}

public class Gyroscope
{
    public bool enabled;
}

public class LocationService
{
    public void Start() { }
}

public class Compass
{
    public bool enabled;
    public float magneticHeading;
}

public static class Gizmos
{
    public static List<(Vector3 center, float radius)> spheres = new();
    public static void DrawSphere(Vector3 center, float radius) => spheres.Add((center, radius));
}

public class Camera : Behaviour
{
    public static Camera main => Object.FindObjectsOfType(typeof(Camera)).Cast<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.tag == "MainCamera");
}

public class FlareLayer : Behaviour { }
public class GUILayer : Behaviour { }
public class AudioListener : Behaviour { }

public class AudioSource : Behaviour
{
    public bool isPlaying;
    public void Play() => isPlaying = true;
    public void Stop() => isPlaying = false;
}

public class Animation : Behaviour
{
    public string clip;
    public void Play(string animation) => clip = animation;
    public void CrossFade(string animation) => clip = animation;
    /// <summary>
    /// Stays true until another clip is played; in Unity a clip that ends stops playing.
    /// </summary>
    public bool IsPlaying(string animation) => clip == animation;
}

public class ParticleSystem : Component
{
    public bool loop, isPlaying;
    public float time, duration = 5;
    public void Play() => isPlaying = true;

    public void Stop()
    {
        isPlaying = false;
        time = 0;
    }

    internal void Advance(float deltaTime)
    {
        if (!isPlaying) return;
        time += deltaTime;
        if (time < duration) return;
        if (loop) time -= duration;
        else Stop();
    }
}

public class Collider : Component
{
    public bool enabled = true, isTrigger;
}

public class SphereCollider : Collider
{
    public float radius = 0.5f;
}
