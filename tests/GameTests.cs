using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>
    /// One more 0.05 s step runs after the click's own frame before the Player is looked up by
    /// name.
    /// </summary>
    static GameObject Play()
    {
        Program.Begin();
        Program.Command("click Play");
        Program.Command("wait 0.05");
        return GameObject.Find("Player");
    }

    static void Run(params string[] commands)
    {
        foreach (string command in commands)
            Program.Command(command);
    }

    static string Output(Action action)
    {
        // The old writer is put back in finally, so a failing action does not leave the console
        // captured for the next test.
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return output.ToString();
    }

    static T[] All<T>()
    {
        return UnityEngine.Object.FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
    }

    static GameObject[] Named(string name)
    {
        return Engine.objects.Where(o => o.name == name).ToArray();
    }

    static string Message()
    {
        // Gives null when no Message(Clone) exists; otherwise it gives the name of the shown
        // texture, such as "one life" or "press key".
        return GameObject.Find("Message(Clone)")?.GetComponent<GUITexture>().texture.name;
    }

    static void Until(Func<bool> done, float seconds = 10f)
    {
        // Checks done before each step, for at most seconds / 0.05 steps (200 for the default 10
        // s), then asserts, so a timeout fails the test.
        for (float t = 0f; t < seconds && !done(); t += Program.FrameTime)
            Program.Command("wait 0.05");
        Assert.True(done());
    }

    // A copy of one of the spawner's prefabs, placed where the spawner or the player would meet it.
    static GameObject Place(Func<Spawner, GameObject> prefab, Vector3 position)
    {
        // Instantiate gives the copy a "(Clone)" name, its own material and an Awake message.
        GameObject go = (GameObject)UnityEngine.Object.Instantiate(prefab(GameObject.Find("Spawner").GetComponent<Spawner>()));
        go.transform.position = position;
        return go;
    }

    static GameObject Meet(Func<Spawner, GameObject> prefab)
    {
        return Place(prefab, GameObject.Find("Player").transform.position);
    }

    static void Untouchable(GameObject player)
    {
        UnityEngine.Object.Destroy(player.GetComponent<Collider>());
    }

    [Fact]
    public void PlayStartsARun()
    {
        Program.Begin();
        Run("click Play");
        Assert.Equal("Game", Application.loadedLevelName);
        Assert.NotNull(GameObject.Find("Player"));
    }

    [Fact]
    public void CreditsAndAnyKeyBack()
    {
        Program.Begin();
        Run("click Credits", "wait 1");
        Assert.Equal("Credits", Application.loadedLevelName);
        Run("press space");
        Assert.Equal("Intro", Application.loadedLevelName);
    }

    [Fact]
    public void ButtonsHighlightUnderTheMouse()
    {
        Program.Begin();
        Run("hover Play", "hover Credits");
        // Hovering Credits first sends OnMouseExit to Play, so Play is back at the unlit (0, 0, 0,
        // 0.5) while Credits is lit at (0, 0, 0.2, 1).
        Assert.Equal(new Color(0f, 0f, 0f, 0.5f), GameObject.Find("Play").GetComponent<GUITexture>().color);
        Assert.Equal(new Color(0f, 0f, 0.2f, 1f), GameObject.Find("Credits").GetComponent<GUITexture>().color);
    }

    [Fact]
    public void ProgressGrowsTheBarAndTheMusic()
    {
        Play();
        Run("wait 9");
        // Progress is level time over 180 s: about 9 s in gives 0.05, so the bar's x scale is near
        // 0.44, and the music volume and the plane's texture scale are near 0.05.
        float progress = Time.timeSinceLevelLoad / 180f;
        Transform indicator = GameObject.Find("Indicator").transform;
        Assert.Equal(progress * 8.8f, indicator.localScale.x, 3);
        Assert.Equal(progress, indicator.Find("Plane").gameObject.renderer.material.mainTextureScale.x, 3);
        Assert.Equal(progress, GameObject.Find("Game").GetComponent<AudioSource>().volume, 3);
    }

    [Fact]
    public void PlayerMovesALanePerPressAndSlidesWhileHeld()
    {
        Transform player = Play().transform;
        Run("press up", "press up", "press up", "press up");
        // Lanes are z 0 to 3: four presses up stop at 3, and three presses down from 2 stop at 0.
        Assert.Equal(3f, player.localPosition.z);
        Run("press down", "hold left 1");
        Assert.Equal(2f, player.localPosition.z);
        // Holding moves x by 4 a second, with a tilt of 15 while held that returns to 0 on the
        // first frame without the key. Left then right goes from -4 to -5 at the edge and back to
        // -1, and holding right for 9 s stops at 5.
        Assert.Equal(-4f, player.localPosition.x, 3);
        Assert.Equal(15f, player.localEulerAngles.z);
        Run("wait 0.05");
        Assert.Equal(0f, player.localEulerAngles.z);
        Run("hold left 1", "hold right 1");
        Assert.Equal(-1f, player.localPosition.x, 3);
        Assert.Equal(-15f, player.localEulerAngles.z);
        Run("hold right 9", "press down", "press down", "press down");
        Assert.Equal(5f, player.localPosition.x);
        Assert.Equal(0f, player.localPosition.z);
    }

    [Fact]
    public void SpawnerFillsFreeLanesAndRollsEnemiesLater()
    {
        Untouchable(Play());
        BackPlane plane = Assert.Single(All<BackPlane>());
        // The back plane starts at x 17 on one of z 4 to 6 with one of the spawner's two textures,
        // while enemies and pickups keep to lanes 0 to 3.
        Assert.Equal(17f, plane.transform.position.x);
        Assert.Contains(plane.transform.position.z, new[] { 4f, 5f, 6f });
        Assert.Contains(plane.gameObject.renderer.material.mainTexture, GameObject.Find("Spawner").GetComponent<Spawner>().planeTex);
        Run("wait 5");
        Assert.NotEmpty(All<Pickup>());
        Assert.All(All<Enemy>().Select(e => e.transform.position.z).Concat(All<Pickup>().Select(p => p.transform.position.z)),
            z => Assert.Contains(z, new[] { 0f, 1f, 2f, 3f }));
        Assert.All(All<Enemy>(), e => Assert.Equal(0f, e.rollVel));
        Run("wait 35");
        Assert.Contains(All<Enemy>(), e => e.rollVel > 0f);
    }

    [Fact]
    public void NoSpawnOnATakenSpot()
    {
        Program.Begin();
        Run("click Play");
        for (int lane = 0; lane < 4; lane++)
            Place(s => s.pickup, new Vector3(10f, 0f, lane));
        Run("wait 0.3");
        Assert.Empty(All<Enemy>());
        Assert.Equal(4, All<Pickup>().Length);
        Run("wait 1");
        Assert.Equal(5, All<Pickup>().Length);
    }

    [Fact]
    public void TheWorldScrollsLeftAndGoes()
    {
        Untouchable(Play());
        Run("wait 4");
        Enemy enemy = All<Enemy>()[0];
        Enemy rolling = All<Enemy>()[1];
        rolling.rollVel = 360f;
        Pickup pickup = All<Pickup>()[0];
        BackPlane plane = All<BackPlane>()[0];
        float[] before = { enemy.transform.position.x, rolling.transform.position.x, pickup.transform.position.x, plane.transform.position.x };
        Run("wait 1");
        // The world moves left 1.6 a second. An enemy rolling at 360 degrees a second goes a
        // further 2π·0.66, one turn along a radius of 0.66. The plane moves between 0.8 and 2.88,
        // and the Wires texture offset is 0.1 times the level time.
        Assert.Equal(1.6f, before[0] - enemy.transform.position.x, 2);
        Assert.Equal(1.6f + 2 * Mathf.PI * 0.66f, before[1] - rolling.transform.position.x, 2);
        Assert.Equal(1.6f, before[2] - pickup.transform.position.x, 2);
        Assert.InRange(before[3] - plane.transform.position.x, 0.8f, 2.88f);
        Assert.Equal(0.1f * Time.timeSinceLevelLoad, GameObject.Find("Wires").GetComponent<ScrollWires>().material.mainTextureOffset.x, 3);
        Run("wait 10");
        Assert.DoesNotContain(enemy.gameObject, Engine.objects);
        Assert.DoesNotContain(pickup.gameObject, Engine.objects);
    }

    [Fact]
    public void EnemiesStepBetweenWholeLanes()
    {
        Untouchable(Play());
        Dictionary<Enemy, float> spawned = new Dictionary<Enemy, float>();
        bool stepped = false;
        for (int i = 0; i < 50; i++)
        {
            Run("wait 0.2");
            foreach (Enemy enemy in All<Enemy>())
            {
                float z = enemy.transform.position.z;
                Assert.Contains(z, new[] { 0f, 1f, 2f, 3f });
                // TryAdd fails for an enemy seen before, and stepped is set when its z differs
                // from the first value seen; every sample must still be a whole lane.
                stepped |= !spawned.TryAdd(enemy, z) && spawned[enemy] != z;
            }
        }
        Assert.True(stepped);
    }

    [Fact]
    public void AHitShakesTheCameraDropsTheEnemyAndDimsTheTopLife()
    {
        Play();
        Transform camera = GameObject.Find("Main Camera").transform;
        // A hit moves the camera, which is back in place 0.5 s later; the enemy loses its
        // Collider, falls below y 0 and is gone within another second.
        Vector3 place = camera.position;
        GameObject enemy = Meet(s => s.enemy);
        Assert.Contains("[sound] hit", Output(() => Run("wait 0.05")));
        Assert.NotEqual(place, camera.position);
        Assert.Null(enemy.GetComponent<Collider>());
        Run("wait 0.5");
        Assert.Equal(place, camera.position);
        Assert.True(enemy.transform.position.y < 0f);
        Run("wait 1");
        Assert.DoesNotContain(enemy, Engine.objects);
        // Named keeps the order of Engine.objects, so [2] is the third Life copy made; after one
        // hit it is at alpha 0.8 and x scale 0.9.
        GameObject top = Named("Life(Clone)")[2];
        Assert.Equal(0.8f, top.renderer.material.GetFloat("_Alpha"), 3);
        Assert.Equal(0.9f, top.transform.localScale.x, 3);
    }

    [Fact]
    public void APickupRisesFadesAndStacksInRowsOfFive()
    {
        Play();
        GameObject pickup = Meet(s => s.pickup);
        Assert.Contains("[sound] pickup", Output(() => Run("wait 0.5")));
        Assert.Null(pickup.GetComponent<Collider>());
        Assert.True(pickup.transform.position.y > 0.5f);
        Assert.InRange(pickup.renderer.material.GetFloat("_Alpha"), 0.1f, 0.9f);
        // Seven pickups give seven icons laid five to a row: index 4 is column 4 at z 0.4, and
        // index 6 is column 1 of the second row, at z 0.1 and x -4.5 + 1.2.
        for (int i = 0; i < 6; i++)
        {
            Meet(s => s.pickup);
            Run("wait 0.05");
        }
        Run("wait 1");
        Assert.DoesNotContain(pickup, Engine.objects);
        GameObject[] icons = Named("Collected(Clone)");
        Assert.Equal(7, icons.Length);
        Assert.Equal(-4.5f + 1.2f, icons[6].transform.position.x, 3);
        Assert.Equal(0.1f, icons[6].transform.position.z, 3);
        Assert.Equal(0.4f, icons[4].transform.position.z, 3);
    }

    [Fact]
    public void TheFifthHitEmptiesALifeAndEndsTheRun()
    {
        Play();
        // Four hits remove no Life copy and show no message; the fifth removes one of the three,
        // plays the camera's ending and shows "one life".
        for (int i = 0; i < 4; i++)
        {
            Meet(s => s.enemy);
            Run("wait 0.05");
        }
        Assert.Null(Message());
        Assert.Equal(3, Named("Life(Clone)").Length);
        Meet(s => s.enemy);
        Assert.Contains("[animation] Main Camera plays ending", Output(() => Run("wait 0.05")));
        Assert.Equal(2, Named("Life(Clone)").Length);
        Assert.Equal("one life", Message());
        Until(() => Message() == "did someone");
        Assert.Equal(0f, GameObject.Find("Game").GetComponent<AudioSource>().volume);
        Until(() => Message() == "press key");
        Assert.Empty(All<Enemy>());
        Run("wait 2");
        Assert.Equal("press key", Message());
        Run("press space");
        Assert.Equal("Intro", Application.loadedLevelName);
    }

    [Fact]
    public void ReachingTheEndShowsTheEndingOnce()
    {
        Untouchable(Play());
        string output = Output(() =>
        {
            // Without a Collider the run lasts to its end, which takes up to 180 s or 3600 steps,
            // while the messages go "was close", "did someone" and "press key"; the ending
            // animation must print only once.
            Until(() => Message() == "was close", 180f);
            Until(() => Message() == "did someone");
            Until(() => Message() == "press key");
            Run("wait 2");
        });
        Assert.Single(output.Split('\n'), line => line.StartsWith("[animation] Main Camera"));
        Run("press space");
        Assert.Equal("Intro", Application.loadedLevelName);
    }
}
