// The engine's stand-in: objects, scripts, frames, timers and scenes, as the game's scripts and the
// host example call them.
using System.Collections;
using System.Reflection;

namespace UnityEngine;

// The host registers the scenes by name, opens the first and runs frames.
public static class Engine
{
    public static readonly Dictionary<string, Action> Scenes = new();
    public static string Scene;
    internal static readonly List<GameObject> objects = new();
    static readonly List<(int due, Object owner, Action act)> timers = new();
    static int frame;
    static string next;

    /// <summary>
    /// Delays are rounded to whole frames of Time.deltaTime, so 0.5 seconds falls due 5 frames
    /// later. Unity counts delays in seconds.
    /// </summary>
    internal static void After(float seconds, Object owner, Action act) => timers.Add((frame + (int)Math.Round(seconds / Time.deltaTime), owner, act));

    internal static void Load(string name)
    {
        if (Scenes.ContainsKey(name)) next = name;
        else Console.WriteLine("unknown scene: " + name);
    }

    public static void Frame()
    {
        frame++;
        var scripts = Object.FindObjectsOfType<MonoBehaviour>();
        foreach (var s in scripts.Where(s => !s.started))
        {
            s.started = true;
            s.Call("Start");
        }
        foreach (var s in scripts) s.Call("Update");
        foreach (var t in timers.Where(t => t.due <= frame).ToList())
        {
            timers.Remove(t);
            if (t.owner == null || !t.owner.destroyed) t.act();
        }
        if (next != null) Open(next);
    }

    // The current scene's objects are gone and the named one is built.
    public static void Open(string name)
    {
        foreach (var o in objects.ToList()) Kill(o);
        timers.Clear();
        next = null;
        Scene = name;
        Scenes[name]();
    }

    internal static void Kill(Object o)
    {
        o.destroyed = true;
        if (o is Component c) c.gameObject.components.Remove(c);
        if (o is GameObject g)
        {
            objects.Remove(g);
            g.transform.parent?.children.Remove(g.transform);
            foreach (var part in g.components) part.destroyed = true;
            foreach (var child in g.transform.children.ToList()) Kill(child.gameObject);
        }
    }
}

public class Object
{
    public string name;
    internal bool destroyed;

    // At the end of the frame, or after the delay.
    public static void Destroy(Object obj, float t = 0f) => Engine.After(t, null, () => Engine.Kill(obj));

    public static T[] FindObjectsOfType<T>() => Engine.objects.SelectMany(o => o.components).OfType<T>().ToArray();

    public static GameObject Instantiate(GameObject original, Transform parent)
    {
        var go = new GameObject(original.name) { tag = original.tag };
        if (parent != null)
        {
            go.transform.parent = parent;
            parent.children.Add(go.transform);
        }
        go.transform.localPosition = original.transform.localPosition;
        // Only the original's own components are copied, member by member, and its children are
        // not. Unity clones the whole hierarchy and repoints references inside it.
        foreach (var c in original.components.Where(c => c is not Transform)) go.Attach(c.Copy());
        return go;
    }

    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent = null)
    {
        var go = Instantiate(original, parent);
        go.transform.position = position;
        return go;
    }
}

public class GameObject : Object
{
    public string tag = "Untagged";
    public readonly Transform transform;
    internal readonly List<Component> components = new();

    // A prefab is made with inScene false: it is only copied.
    public GameObject(string name, bool inScene = true)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        if (inScene) Engine.objects.Add(this);
    }

    public T AddComponent<T>() where T : Component, new() => Attach(new T());

    internal T Attach<T>(T c) where T : Component
    {
        c.gameObject = this;
        components.Add(c);
        return c;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    // Calls the method, private too, on each script of this object.
    public void SendMessage(string methodName, object value)
    {
        foreach (var s in components.OfType<MonoBehaviour>().ToList()) s.Call(methodName, value);
    }

    public static GameObject Find(string name) => Engine.objects.Find(o => o.name == name);

    /// <summary>
    /// A tag that is not defined gives null here, unlike Unity, which throws.
    /// </summary>
    public static GameObject FindWithTag(string tag) => Engine.objects.Find(o => o.tag == tag);
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public string tag => gameObject.tag;

    public T GetComponent<T>() => gameObject.GetComponent<T>();

    internal Component Copy() => (Component)MemberwiseClone();
}

public class Transform : Component, IEnumerable
{
    public Vector3 localPosition;
    public Vector3 localScale = new Vector3(1, 1, 1);
    internal Transform parent;
    internal readonly List<Transform> children = new();

    public Vector3 position
    {
        get => parent == null ? localPosition : parent.position + localPosition;
        set => localPosition = parent == null ? value : value - parent.position;
    }

    public IEnumerator GetEnumerator() => children.GetEnumerator();
}

public class MonoBehaviour : Component
{
    internal bool started;

    public void Invoke(string methodName, float time) => Engine.After(time, this, () => Call(methodName));

    internal void Call(string method, params object[] args)
    {
        var m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        if (m != null && m.GetParameters().Length == args.Length) m.Invoke(this, args);
    }
}
