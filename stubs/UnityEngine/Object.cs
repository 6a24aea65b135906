// Stand-in for Unity's object model and player loop: objects, components, transforms, messages, scenes and frames.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    internal bool destroyed;
    public virtual string name { get; set; }

    public static bool operator ==(Object a, Object b) => a is null || a.destroyed ? b is null || b.destroyed : (object)a == b;
    public static bool operator !=(Object a, Object b) => !(a == b);

    /// <summary>
    /// Destroys at once, where Unity waits until the end of the frame, and casts to GameObject, so
    /// a Component throws here; Unity would remove just that component.
    /// </summary>
    public static void Destroy(Object o)
    {
        o.destroyed = true;
        var g = (GameObject)o;
        GameObject.all.Remove(g);
        foreach (var c in g.components) c.destroyed = true;
        foreach (var t in g.transform.children) Destroy(t.gameObject);
    }

    public static void DontDestroyOnLoad(Object o) => (o as GameObject ?? ((Component)o).gameObject).kept = true;

    public static Object[] FindObjectsOfType(Type type)
    {
        var found = GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components).Where(type.IsInstanceOfType).ToArray();
        var a = Array.CreateInstance(type, found.Length);
        Array.Copy(found, a, found.Length);
        return (Object[])a;
    }
}

public class GameObject : Object
{
    public static List<GameObject> all = new();
    internal List<Component> components = new();
    internal bool kept;
    public Transform transform;
    public string tag = "Untagged";
    public bool activeSelf { get; private set; } = true;
    public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

    public GameObject(string name)
    {
        this.name = name;
        all.Add(this);
        transform = AddComponent<Transform>();
    }

    public T AddComponent<T>() where T : Component, new()
    {
        var c = new T { gameObject = this };
        if (c is Transform t) { components.Remove(transform); transform = t; }
        components.Add(c);
        // Inside LoadLevel, Awake waits until the builder returns; Unity calls Awake as the
        // component is added to an active object.
        if (activeInHierarchy) Application.WakeAll();
        return c;
    }

    public void SetActive(bool value)
    {
        activeSelf = value;
        if (value) Application.WakeAll();
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    public T GetComponentInChildren<T>() => GetComponent<T>() ?? transform.children.Select(c => c.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
    public static GameObject Find(string name) => all.FirstOrDefault(g => g.activeInHierarchy && g.name == name);
    public static GameObject FindGameObjectWithTag(string tag) => all.FirstOrDefault(g => g.activeInHierarchy && g.tag == tag);

    public void SendMessage(string methodName, params object[] args)
    {
        // Also reaches inactive objects and skips a missing method silently; Unity sends no
        // messages to inactive objects and by default logs an error when nothing receives.
        foreach (var m in components.OfType<MonoBehaviour>().ToArray()) m.Send(methodName, args);
    }
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public override string name { get => gameObject.name; set => gameObject.name = value; }
    public T GetComponent<T>() => gameObject.GetComponent<T>();
    public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
}

public class Behaviour : Component
{
    public bool enabled = true;
}

public class MonoBehaviour : Behaviour
{
    internal bool awoken, started;

    internal void Send(string methodName, params object[] args)
    {
        try
        {
            GetType().GetMethod(methodName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)?.Invoke(this, args);
        }
        catch (TargetInvocationException e)
        {
            Console.WriteLine(e.InnerException);
        }
    }
}

public class Transform : Component
{
    internal List<Transform> children = new();
    public Transform parent { get; private set; }
    public Vector3 localPosition;
    public Quaternion localRotation = Quaternion.identity;

    public Vector3 position
    {
        get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
        set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
    }

    public Quaternion rotation
    {
        get => parent == null ? localRotation : parent.rotation * localRotation;
        set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
    }

    public Vector3 localEulerAngles { set => localRotation = Quaternion.Euler(value); }
    public Vector3 eulerAngles { set => rotation = Quaternion.Euler(value); }

    public void SetParent(Transform p)
    {
        // Keeps the local pose and leaves the old parent's children untouched; Unity's SetParent
        // keeps the world pose by default and detaches from the old parent.
        parent = p;
        p.children.Add(this);
    }

    public Transform GetChild(int index) => children[index];
    public void LookAt(Transform target) => rotation = Quaternion.LookRotation(target.position - position);
    public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers);
}

public class RectTransform : Transform
{
    public Vector2 sizeDelta;
}

public static class Application
{
    public static Dictionary<string, Action> scenes = new();
    internal static bool loading;
    static HashSet<(SphereCollider, SphereCollider)> touching = new();

    static T[] Active<T>() => Object.FindObjectsOfType(typeof(T)).Cast<T>().ToArray();

    internal static void WakeAll()
    {
        if (loading) return;
        foreach (var m in Active<MonoBehaviour>()) if (!m.awoken) { m.awoken = true; m.Send("Awake"); }
    }

    public static void LoadLevel(string name)
    {
        foreach (var g in GameObject.all.ToArray()) if (g.transform.parent == null && !g.kept) Object.Destroy(g);
        loading = true;
        scenes[name]();
        loading = false;
        WakeAll();
    }

    public static void Tick()
    {
        foreach (var m in Active<MonoBehaviour>()) if (m.enabled && !m.started) { m.started = true; m.Send("Start"); }
        foreach (var m in Active<MonoBehaviour>()) if (m.enabled && m.started && !m.destroyed) m.Send("Update");
        foreach (var p in Active<ParticleSystem>()) p.Advance(Time.deltaTime);
        var colliders = Active<SphereCollider>().Where(c => c.enabled).ToArray();
        foreach (var a in colliders.Where(c => c.isTrigger))
            foreach (var b in colliders.Where(c => c != a))
            {
                if (Vector3.Distance(a.transform.position, b.transform.position) <= a.radius + b.radius)
                {
                    if (touching.Add((a, b))) a.gameObject.SendMessage("OnTriggerEnter", b);
                }
                else if (touching.Remove((a, b))) a.gameObject.SendMessage("OnTriggerExit", b);
            }
        Gizmos.spheres.Clear();
        foreach (var m in Active<MonoBehaviour>()) m.Send("OnDrawGizmos");
        Input.keys.Clear();
    }

    public static void Quit()
    {
        foreach (var m in Active<MonoBehaviour>()) m.Send("OnApplicationQuit");
        foreach (var g in GameObject.all.ToArray()) Object.Destroy(g);
    }
}
