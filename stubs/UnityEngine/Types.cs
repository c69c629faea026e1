// The engine's stand-in: values, components and services that the game's scripts call. Nothing here
// moves, draws or sounds: the audio source prints what it plays.
namespace UnityEngine;

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);

    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
}

public struct Vector2
{
    public float x, y;

    public Vector2(float x, float y) => (this.x, this.y) = (x, y);

    public static Vector2 up => new Vector2(0, 1);
    public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
    public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
    public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
}

public struct Quaternion
{
    public static Quaternion identity => default;
}

public static class Time
{
    // A fixed step: every delay counts in frames of this length.
    public static float deltaTime => 0.1f;
}

public static class Random
{
    static readonly System.Random rng = new();

    public static int Range(int min, int max) => rng.Next(min, max);
}

public class Rigidbody2D : Component
{
    public float gravityScale = 1;
    public Vector2 force;

    public void AddForce(Vector2 f) => force += f;
}

public class Animator : Component
{
    public readonly Dictionary<string, bool> flags = new();

    public void SetBool(string name, bool value) => flags[name] = value;
}

public class Collider2D : Component
{
}

public class Collision2D
{
    public Collider2D collider;
    public GameObject gameObject => collider.gameObject;
}

public class AudioClip : Object
{
}

public class AudioSource : Component
{
    public AudioClip clip;
    public bool isPlaying { get; private set; }

    public void Play()
    {
        isPlaying = true;
        Console.WriteLine("music: " + clip.name);
    }

    public void Stop() => isPlaying = false;
    public void PlayOneShot(AudioClip c) => Console.WriteLine("sound: " + c.name);
}

// No art ships: a load gives a silent placeholder of the name asked for.
public static class Resources
{
    public static T Load<T>(string path) where T : Object, new() => new T { name = path };
}

// Kept for the run.
public static class PlayerPrefs
{
    static readonly Dictionary<string, int> ints = new();

    public static int GetInt(string key, int defaultValue) => ints.GetValueOrDefault(key, defaultValue);
    public static void SetInt(string key, int value) => ints[key] = value;
}

public static class Application
{
    public static void LoadLevel(string name) => Engine.Load(name);
}
