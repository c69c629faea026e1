// The host: plays the engine's and the scenes' part. It builds the scenes in code, runs frames and
// takes the player's buttons and contacts from standard input, one command a line.
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        Start();
        Console.WriteLine(Screen());
        // Reads until input ends. A script's exception reaches here wrapped in
        // TargetInvocationException because scripts are called by reflection, and only its inner
        // message is printed before the loop goes on. Any other exception ends the run.
        for (string line; (line = Console.ReadLine()) != null;)
        {
            try { Console.WriteLine(Do(line)); }
            catch (TargetInvocationException e) { Console.WriteLine("error: " + e.InnerException.Message); }
        }
    }

    public static void Start()
    {
        Engine.Scenes["start"] = () => new GameObject("Menu").AddComponent<LoadingGame>();
        // All three level scenes build the same objects.
        Engine.Scenes["main"] = Engine.Scenes["main_2"] = Engine.Scenes["main_3"] = Level;
        Engine.Scenes["end"] = () =>
        {
            var end = new GameObject("End");
            // The Text sits on the same object as EndText. LoadingGame is added too, so its public
            // methods can be clicked from the end screen.
            end.AddComponent<EndText>().endText = end.AddComponent<Text>();
            end.AddComponent<LoadingGame>();
        };
        Engine.Open("start");
    }

    /// <summary>
    /// Builds the player with its helper and shield prefabs, then two ground tiles 7.2 apart, each
    /// with a background behind it at z 1. Both tiles share one piece prefab.
    /// </summary>
    static void Level()
    {
        var audio = new GameObject("AudioManager").AddComponent<AudioManager>();
        audio.MusicPlayer = audio.gameObject.AddComponent<AudioSource>();
        audio.SoundPlayer = audio.gameObject.AddComponent<AudioSource>();
        var gc = new GameObject("GameControl").AddComponent<GameControl>();
        gc.scoreText = gc.gameObject.AddComponent<Text>();
        var player = new GameObject("Player") { tag = "Player" };
        player.AddComponent<Rigidbody2D>().gravityScale = 2;
        player.AddComponent<Animator>();
        player.AddComponent<Collider2D>();
        var pc = player.AddComponent<PlayerControl>();
        // Prefabs stay out of the scene until a script copies them, so Find<HelpControl> and
        // Find<ProControl> give null until then.
        pc.gm = Prefab<HelpControl>();
        pc.pro = Prefab<ProControl>();
        var piece = new GameObject("Piece", false);
        for (int i = 0; i < 2; i++)
        {
            var ground = new GameObject("Ground") { tag = "Ground" };
            ground.transform.localPosition = new Vector3(7.2f * i, -1, 0);
            ground.AddComponent<Collider2D>();
            ground.AddComponent<GroundControl>().Grounds = new[] { piece };
            new GameObject("Background").AddComponent<BgControl>().transform.localPosition = new Vector3(7.2f * i, 0, 1);
        }
    }

    static GameObject Prefab<T>() where T : Component, new()
    {
        // Passing false keeps the prefab out of Engine.objects, so its scripts get no Start or
        // Update and FindObjectsOfType never sees them.
        var prefab = new GameObject(typeof(T).Name, false);
        prefab.AddComponent<T>();
        prefab.AddComponent<Collider2D>();
        return prefab;
    }

    static GameObject Player => GameObject.FindWithTag("Player");

    static GameObject Find<T>() where T : Component => GameObject.FindObjectsOfType<T>().FirstOrDefault()?.gameObject;

    // Runs one command and gives what the screen shows, or the usage.
    public static string Do(string line)
    {
        // The line is split into at most three words and an empty one is appended, so words[1]
        // always exists. For example, "click PlayerMusic a" gives click, PlayerMusic, a, "", and
        // Click gets the one argument "a". A bare "frames" leaves "" in words[1], which fails
        // TryParse and falls to usage.
        var words = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries).Append("").ToArray();
        // A command whose check fails falls through to the usage text. Examples are a click that
        // no script's method takes, or land when there is no player.
        if (words[0] == "frames" && int.TryParse(words[1], out var n))
        {
            for (int i = 0; i < n; i++) Engine.Frame();
        }
        else if (words[0] == "click" && Click(words[1], words.Skip(2).SkipLast(1).ToArray())) { }
        else if (words[0] is "land" or "leave" && Player != null)
        {
            // The first Ground-tagged object stands for whatever ground is touched.
            var ground = new Collision2D { collider = GameObject.FindWithTag("Ground").GetComponent<Collider2D>() };
            Player.SendMessage(words[0] == "land" ? "OnCollisionEnter2D" : "OnCollisionExit2D", ground);
        }
        else if (words[0] == "meet" && words[1] != "" && Player != null) Meet(words[1]);
        else return "usage: frames N | click NAME [TEXT] | land | leave | meet TAG";
        return Screen();
    }

    // A button: the scene's script that has the public method NAME.
    static bool Click(string name, object[] args)
    {
        foreach (var script in GameObject.FindObjectsOfType<MonoBehaviour>())
        {
            var method = script.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly);
            // A method with a different parameter count is skipped like a missing one. The first
            // matching script in scene order is the one called.
            if (method?.GetParameters().Length != args.Length) continue;
            method.Invoke(script, args);
            return true;
        }
        return false;
    }

    // A thing comes along the ground and meets the helper, the shield and the player in turn.
    static void Meet(string tag)
    {
        var thing = new GameObject(tag) { tag = tag };
        var collider = thing.AddComponent<Collider2D>();
        if (tag == "Star") thing.AddComponent<StarControl>();
        // One frame lets the new thing's scripts, such as StarControl, run Start before any
        // contact.
        Engine.Frame();
        // These tags arrive as triggers and are given the bare collider. Other tags arrive as
        // collisions that wrap it.
        var trigger = tag is "Star" or "Enemy" or "Ball" or "Protect";
        var message = trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D";
        object Contact(Collider2D c) => trigger ? c : new Collision2D { collider = c };
        foreach (var other in new[] { Find<HelpControl>(), Find<ProControl>(), Player })
        {
            // Once an earlier contact has destroyed the thing or its collider, later contacts are
            // skipped. So a helper that destroys a block keeps it from reaching the player.
            if (other == null || !GameObject.FindObjectsOfType<Collider2D>().Contains(collider)) continue;
            other.SendMessage(message, Contact(collider));
            // Each side gets the message with the other's collider. The frame that follows runs
            // the pending Destroy calls before the next contact.
            thing.SendMessage(message, Contact(other.GetComponent<Collider2D>()));
            Engine.Frame();
        }
    }

    public static string Screen()
    {
        // The screen shows the scene name, then each Text in the scene. Player details are
        // appended only while a PlayerControl exists.
        var screen = Engine.Scene + string.Concat(GameObject.FindObjectsOfType<Text>().Select(t => " | " + t.text));
        var pc = Player?.GetComponent<PlayerControl>();
        if (pc == null) return screen;
        return screen + $" | hp {pc.Hp} scale {pc.transform.localScale.x} gravity {pc.GetComponent<Rigidbody2D>()?.gravityScale}"
            + $" speed {GameObject.FindObjectsOfType<GroundControl>()[0].Speed}"
            + $" helper {Find<HelpControl>() != null} shield {Find<ProControl>() != null}";
    }
}
