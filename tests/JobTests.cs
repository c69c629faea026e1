/*
 * Drives the game through Program's commands, checking both the printed output and component
 * state. Each test's constructor sends the console to a buffer and opens the start scene again.
 * Level clicks LoadGame2 and runs two frames: the first ends by opening "main", and the second
 * starts the level's scripts before the given commands run. The engine's state is static and
 * shared across tests, so they must run one at a time, which keeping them in one class ensures.
 */
using UnityEngine;
using Xunit;

// The jobs, through the host's scenes and commands. The stand-in's state is shared: one class, so
// the tests run in turn.
public class JobTests
{
    readonly StringWriter output = new();

    public JobTests()
    {
        Console.SetOut(output);
        Program.Start();
    }

    // Runs the host's commands and gives all that they printed.
    string Run(params string[] lines)
    {
        // Clearing first makes the result only this call's output; Run() with no lines just
        // empties the buffer.
        output.GetStringBuilder().Clear();
        foreach (var line in lines) output.WriteLine(Program.Do(line));
        return output.ToString();
    }

    string Level(params string[] lines) => Run(new[] { "click LoadGame2", "frames 2" }.Concat(lines).ToArray());

    /// <summary>
    /// Takes the first in scene order and throws if there is none.
    /// </summary>
    static T Get<T>() => GameObject.FindObjectsOfType<T>().First();

    [Fact]
    public void MenuButtonsLoadTheirScenes()
    {
        foreach (var (button, scene) in new[] { ("LoadGame", "main_2"), ("LoadGame2", "main"), ("LoadGame3", "main_3"), ("LoadGame0", "start") })
        {
            // Each button is pressed from a fresh menu scene.
            Program.Start();
            Run("click " + button, "frames 1");
            Assert.Equal(scene, Engine.Scene);
        }
    }

    [Fact]
    public void GroundAndBackgroundScrollAndWrapWithAFreshPiece()
    {
        Level();
        var ground = Get<GroundControl>().transform;
        var background = Get<BgControl>().transform;
        Run("frames 39");
        Assert.Equal(6.4, ground.localPosition.x, 3);
        Assert.Equal(-0.8, background.localPosition.x, 3);
        // Cast lists the tile's child transforms, so exactly one piece hangs under it. After 72
        // more frames it is a different one.
        var piece = Assert.Single(ground.Cast<Transform>());
        Run("frames 72");
        Assert.NotSame(piece, Assert.Single(ground.Cast<Transform>()));
    }

    [Fact]
    public void GroundSpeedsUpAt200And300AndStopsOnDeath()
    {
        Level();
        var ground = Get<GroundControl>();
        var gc = Get<GameControl>();
        // At 190 points the speed is still 2. At 200 it is 2 × 1.2 = 2.4, and at 300 it is 2.4 ×
        // 1.2 = 2.88. The speed still rises after Hp reaches 0, but the tile no longer moves.
        gc.AddScore(190);
        Run("frames 1");
        Assert.Equal(2f, ground.Speed);
        gc.AddScore(10);
        Run("frames 1");
        Assert.Equal(2.4, ground.Speed, 3);
        gc.AddScore(100);
        Get<PlayerControl>().Hp = 0;
        var x = ground.transform.localPosition.x;
        Run("frames 1");
        Assert.Equal(2.88, ground.Speed, 3);
        Assert.Equal(x, ground.transform.localPosition.x);
    }

    [Fact]
    public void JumpsOnceFromTheGroundAndOnceInTheAirWithSlowFall()
    {
        Level("land");
        var body = Get<Rigidbody2D>();
        // The sequence is a jump on the ground, leaving it, a jump in the air, and a third jump
        // that is ignored. That gives two jump sounds, and AddForce sums the forces into 800.
        var jumps = Run("click Jump", "leave", "click Jump", "click Jump");
        Assert.Equal(2, jumps.Split("sound: 跳").Length - 1);
        Assert.Equal(800f, body.force.y);
        Assert.Equal(0.5f, body.gravityScale);
        Assert.True(Get<Animator>().flags["jump"]);
        // Slow fall holds through 29 more frames and ends on the 30th, which is 3 seconds at 0.1
        // per frame.
        Run("frames 29");
        Assert.Equal(0.5f, body.gravityScale);
        Run("frames 1");
        Assert.Equal(2f, body.gravityScale);
        Run("land");
        Assert.False(Get<Animator>().flags["jump"]);
        Assert.Contains("sound: 跳", Run("click Jump"));
    }

    [Fact]
    public void CrouchesOnlyOnTheGroundForOneSecond()
    {
        Level();
        var player = Get<PlayerControl>().transform;
        // Crouching in the air makes no sound. Once landed it plays the jump sound, halves the
        // width, and recovers after 10 frames, or 1 second.
        Assert.DoesNotContain("sound", Run("click Down"));
        Assert.Contains("sound: 跳", Run("land", "click Down"));
        Assert.Equal(0.5f, player.localScale.x);
        Assert.True(Get<Animator>().flags["down"]);
        Run("frames 10");
        Assert.Equal(1f, player.localScale.x);
    }

    [Fact]
    public void StarScoresTenForThePlayerAlone()
    {
        Assert.Contains("得分：0", Level());
        var star = new GameObject("Star");
        star.AddComponent<StarControl>();
        Run("frames 1");
        // A star touched by something other than the player stays. The later meet plays the coin
        // sound, scores 10, and removes only the met star.
        star.SendMessage("OnTriggerEnter2D", GameObject.FindWithTag("Ground").GetComponent<Collider2D>());
        Run("frames 1");
        Assert.Same(star, GameObject.Find("Star"));
        Assert.Contains("sound: 金币\nmain | 得分：10", Run("meet Star"));
        Assert.Single(GameObject.FindObjectsOfType<StarControl>());
    }

    [Fact]
    public void HelperStripsEnemiesDestroysBlocksAndLastsFiveSeconds()
    {
        Assert.Contains("sound: 金币", Level("meet Ball"));
        Assert.Null(GameObject.FindWithTag("Ball"));
        // Meeting a ball gives the helper, placed at (3, 1).
        var helper = Get<HelpControl>().transform.position;
        Assert.Equal((3f, 1f), (helper.x, helper.y));
        Run("meet Enemy", "meet Block");
        // The helper takes the enemy first, so Hp stays 1 and the enemy loses its collider. The
        // block is destroyed outright.
        Assert.Equal(1, Get<PlayerControl>().Hp);
        Assert.Null(GameObject.FindWithTag("Enemy").GetComponent<Collider2D>());
        Assert.Null(GameObject.FindWithTag("Block"));
        // The helper is still there after 45 more frames and is gone after the 46th.
        Run("frames 45");
        Assert.NotEmpty(GameObject.FindObjectsOfType<HelpControl>());
        Run("frames 1");
        Assert.Empty(GameObject.FindObjectsOfType<HelpControl>());
    }

    [Fact]
    public void ShieldAddsHpAndAbsorbsOneEnemy()
    {
        Level("meet Protect");
        var player = Get<PlayerControl>();
        var shield = Get<ProControl>().transform;
        Assert.Null(GameObject.FindWithTag("Protect"));
        Assert.Equal(2, player.Hp);
        // The shield hangs under the player at x 2.
        Assert.Equal(2f, shield.position.x);
        Assert.Contains(shield, player.transform.Cast<Transform>());
        Run("meet Enemy");
        // The shield absorbs the enemy: Hp stays 2, and both the shield and the enemy are gone.
        Assert.Equal(2, player.Hp);
        Assert.Empty(GameObject.FindObjectsOfType<ProControl>());
        Assert.Null(GameObject.FindWithTag("Enemy"));
    }

    [Fact]
    public void EnemyKillsAndTheEndScreenShowsTheSavedScore()
    {
        Level("land", "meet Star");
        var player = Get<PlayerControl>();
        var animator = Get<Animator>();
        Assert.Contains("sound: Boss死了", Run("meet Enemy"));
        Assert.True(animator.flags["die"]);
        // Death removes the Rigidbody2D and saves the score under "coure". The next frame shows
        // the end scene.
        Assert.Null(player.GetComponent<Rigidbody2D>());
        Assert.Equal(10, PlayerPrefs.GetInt("coure", 0));
        Assert.Contains("end | 游戏结束！您的得分为：10", Run("frames 1"));
        // After death, Jump and Down print nothing.
        Run();
        player.Jump();
        player.Down();
        Assert.Empty(output.ToString());
    }

    [Fact]
    public void MusicStartsOnlyWhenNonePlays()
    {
        Level();
        Assert.Contains("music: a", Run("click PlayerMusic a"));
        // A second PlayerMusic call is ignored while music plays. After StopMusic it starts the
        // new clip.
        Assert.DoesNotContain("music", Run("click PlayerMusic b"));
        Assert.Contains("music: b", Run("click StopMusic", "click PlayerMusic b"));
    }
}
