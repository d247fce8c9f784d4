// The start's scenes: Intro, Credits and Game built in code as the scene files would hold them, with
// blank placeholder art (named textures, materials and clips).
using System;
using UnityEngine;

public static class Scenes
{
    public static void Register()
    {
        // The keys are the level names that Engine.Load is given, as Begin does with "Intro" once
        // this has run.
        Engine.levels["Intro"] = Intro;
        Engine.levels["Credits"] = Credits;
        Engine.levels["Game"] = GameScene;
    }

    static void Intro()
    {
        new GameObject("Main Camera", typeof(Camera));
        Button("Play", typeof(StartPlay), 0.6f);
        Button("Credits", typeof(StartCredits), 0.4f);
    }

    static void Button(string name, Type script, float y)
    {
        // The button's name is also its texture's name, and "click Play" and "hover Credits" look
        // the button up by it.
        GameObject button = new GameObject(name, typeof(GUITexture), script, typeof(HighlightUI));
        button.transform.position = new Vector3(0.5f, y, 0f);
        button.GetComponent<GUITexture>().texture = Art(name, 256, 64);
        // (0, 0, 0, 0.5) is the unlit look, which the tests expect back on a button the mouse has
        // left.
        button.GetComponent<GUITexture>().color = new Color(0f, 0f, 0f, 0.5f);
    }

    static void Credits()
    {
        new GameObject("Main Camera", typeof(Camera));
        new GameObject("Credits", typeof(CreditsScreen));
    }

    static void GameScene()
    {
        GameObject camera = new GameObject("Main Camera", typeof(Camera), typeof(CameraShake), typeof(Animation));
        camera.transform.position = new Vector3(0f, 3f, -10f);
        camera.GetComponent<Animation>().clip = new AnimationClip { name = "ending", length = 3f };

        Game game = new GameObject("Game", typeof(Game), typeof(AudioSource)).GetComponent<Game>();
        // Prefabs come from Engine.Asset; Instantiate adds "(Clone)" to the names of their copies,
        // which is how the tests find "Message(Clone)" and "Life(Clone)".
        game.guiPrefab = Engine.Asset("Message", typeof(GUITexture), typeof(Animation));
        game.guiPrefab.GetComponent<Animation>().clip = new AnimationClip { name = "message", length = 2f };
        game.texOneLife = Art("one life", 512, 64);
        game.texWasClose = Art("was close", 512, 64);
        game.texDidSomeone = Art("did someone", 512, 64);
        game.texPressKey = Art("press key", 256, 32);
        // The indicator hangs under Game at local (-4.4, 7, 0) and carries the Plane; the Plane's
        // texture scale and the indicator's x scale show progress.
        GameObject indicator = new GameObject("Indicator");
        indicator.transform.parent = game.transform;
        indicator.transform.localPosition = new Vector3(-4.4f, 7f, 0f);
        new GameObject("Plane", typeof(Renderer)).transform.parent = indicator.transform;

        Player player = new GameObject("Player", typeof(Player), typeof(Collider)).GetComponent<Player>();
        player.livesPrefab = Engine.Asset("Life", typeof(Renderer), typeof(Animation));
        // Setting _Alpha makes HasProperty true, so Print shows the alpha; Instantiate copies the
        // material's floats, so fading a copy leaves the prefab at 1.
        player.livesPrefab.renderer.material.SetFloat("_Alpha", 1f);
        player.livesPrefab.GetComponent<Animation>().clip = new AnimationClip { name = "life hit", length = 0.5f };
        player.pickupPrefab = Engine.Asset("Collected", typeof(Renderer));
        // The collected icons are laid out in rows from this x of -4.5.
        player.pickupPrefab.transform.position = new Vector3(-4.5f, 5f, 0f);
        player.hitSound = new AudioClip { name = "hit" };
        player.pickupSound = new AudioClip { name = "pickup" };

        Spawner spawner = new GameObject("Spawner", typeof(Spawner)).GetComponent<Spawner>();
        spawner.enemy = Engine.Asset("Enemy", typeof(Enemy), typeof(Collider), typeof(Renderer));
        spawner.enemy.layer = 8;
        // Enemies and pickups wait at x 10, the spot where a test places pickups to block
        // spawning.
        spawner.enemy.transform.position = new Vector3(10f, 0f, 0f);
        spawner.pickup = Engine.Asset("Pickup", typeof(Pickup), typeof(Collider), typeof(Renderer));
        spawner.pickup.renderer.material.SetFloat("_Alpha", 1f);
        spawner.pickup.transform.position = new Vector3(10f, 0f, 0f);
        spawner.plane = Engine.Asset("BackPlane", typeof(BackPlane), typeof(Renderer));
        spawner.plane.renderer.material.SetFloat("_Alpha", 0.05f);
        spawner.planeTex = new[] { Art("city", 512, 512), Art("towers", 512, 512) };

        // Wires has no Renderer, so its material is the one ScrollWires holds, and Print reads it
        // from there.
        new GameObject("Wires", typeof(ScrollWires)).GetComponent<ScrollWires>().material = new Material { name = "wires" };
        new GameObject("Backgrounds", typeof(Backgrounds));
    }

    /// <summary>
    /// Placeholder textures carry only a name and a size, and Print shows the name.
    /// </summary>
    static Texture Art(string name, int width, int height)
    {
        return new Texture { name = name, width = width, height = height };
    }
}
