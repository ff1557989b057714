// A plain stand-in for the Unity engine, not the engine: objects, messages and the frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

// The engine's side, driven by example/: the live objects, the scenes by name, the frame.
public static class Engine
{
    public static readonly List<GameObject> objects = new();
    public static readonly Dictionary<string, Action> scenes = new();
    static readonly List<(MonoBehaviour owner, IEnumerator routine, float wake)> routines = new();

    public static void Frame(float dt)
    {
        Time.deltaTime = dt;
        Time.time += dt;
        foreach (var script in Scripts().Where(s => !s.awoken && s.gameObject.activeInHierarchy))
        {
            script.awoken = true;
            Call(script, "Awake");
        }
        foreach (var script in Scripts().Where(s => s.gameObject.activeInHierarchy))
        {
            if (!script.started)
            {
                script.started = true;
                Call(script, "Start");
            }
            Call(script, "Update");
        }
        routines.RemoveAll(r => r.owner.gone);
        foreach (var due in routines.Where(r => r.wake <= Time.time).ToList())
        {
            routines.Remove(due);
            Resume(due.owner, due.routine);
        }
        foreach (var body in objects.SelectMany(g => g.components.OfType<Rigidbody>()).Where(b => !b.isKinematic))
        {
            body.velocity -= 9.81f * dt;
            body.transform.position += Vector3.up * (body.velocity * dt);
        }
    }

    // Runs a coroutine to its next WaitForSeconds.
    internal static void Resume(MonoBehaviour owner, IEnumerator routine)
    {
        // Only WaitForSeconds yields are handled in this stub, where each Current is cast to it.
        // Unity also accepts yield return null and other yield instructions.
        if (routine.MoveNext())
            routines.Add((owner, routine, Time.time + ((WaitForSeconds)routine.Current).seconds));
    }

    static MonoBehaviour[] Scripts() => objects.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray();

    // Whatever its visibility, as the engine does.
    internal static void Call(MonoBehaviour script, string method, params object[] args)
    {
        var found = script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        found?.Invoke(script, found.GetParameters().Length == 0 ? null : args);
    }
}

public class Object
{
    public string name;
    bool destroyed;
    internal virtual bool gone => destroyed;

    // A destroyed object equals null, as in the engine.
    public static bool operator ==(Object a, Object b) => a is null || a.gone ? b is null || b.gone : ReferenceEquals(a, b);
    public static bool operator !=(Object a, Object b) => !(a == b);

    // Copies the name and pose: the scene's prefab has no components.
    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        var copy = new GameObject(original.name + "(Clone)");
        copy.transform.position = position;
        copy.transform.rotation = rotation;
        return copy;
    }

    /// <summary>
    /// Destroy acts at once in this stub, removing a GameObject from the scene list immediately.
    /// Unity destroys the object after the current Update loop.
    /// </summary>
    public static void Destroy(Object obj)
    {
        obj.destroyed = true;
        Engine.objects.Remove(obj as GameObject);
    }
}

public class GameObject : Object
{
    public string tag;
    bool active = true;
    internal readonly List<Component> components = new();

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        Engine.objects.Add(this);
    }

    public Transform transform { get; }
    public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
    public void SetActive(bool value) => active = value;

    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

    /// <summary>
    /// A message that no script handles is silently ignored in this stub. Unity's default
    /// SendMessage requires a receiver and logs an error when there is none.
    /// </summary>
    public void SendMessage(string method, object value)
    {
        foreach (var script in components.OfType<MonoBehaviour>().ToArray())
            Engine.Call(script, method, value);
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    internal override bool gone => gameObject.gone;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class MonoBehaviour : Component
{
    internal bool awoken, started;
    public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);
}
