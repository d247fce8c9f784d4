/*
 * Run controller, reached by other scripts through the static instance set in Awake, which Unity
 * calls before any Start or Update. Progress is the time since the level loaded divided by length,
 * and each frame it drives the progress bar and the music volume. Die, started either by Player
 * losing a life or by progress passing 0.99, fades the music, shows a sequence of centred GUI
 * textures, clears enemies and waits for a key before loading Intro.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable()]
public class Game : MonoBehaviour
{
    public float length;
    public Texture texOneLife;
    public Texture texWasClose;
    public Texture texDidSomeone;
    public Texture texPressKey;
    public GameObject guiPrefab;

    public Game()
    {
        length = 180f;
        isDead = false;
    }

    public void Awake()
    {
        instance = this;
    }

    public float GetProgress()
    {
        // Zero at level load and 1 after length seconds (180 by default); it is not clamped and
        // keeps rising past 1.
        return Time.timeSinceLevelLoad / length;
    }

    public void Start()
    {
        indicatorT = transform.Find("Indicator");
        indicatorChildR = indicatorT.Find("Plane").GetComponent<Renderer>();
    }

    public void Update()
    {
        float progress = GetProgress();
        Vector3 scale = indicatorT.localScale;
        // The bar reaches 8.8 units wide at full progress, and the texture scale matches it so the
        // texture is cropped, not stretched: at 90 s it is 4.4 wide showing half the texture.
        scale.x = progress * 8.8f;
        indicatorT.localScale = scale;
        Vector2 textureScale = indicatorChildR.material.mainTextureScale;
        textureScale.x = progress;
        indicatorChildR.material.mainTextureScale = textureScale;
        if (!isDead)
        {
            // Music swells with progress until death, after which FadeAwaySound owns the volume.
            GetComponent<AudioSource>().volume = progress;
        }
        // This starts Die on every later frame too; the isDead guard makes the repeats end at
        // once.
        if (progress > 0.99f)
        {
            StartCoroutine(Die());
        }
    }

    public GameObject ShowGUITexture(Texture tex)
    {
        GameObject go = (GameObject)UnityEngine.Object.Instantiate(guiPrefab);
        go.GetComponent<GUITexture>().texture = tex;
        int width = tex.width;
        int height = tex.height;
        // Centres the texture on the object's screen position: a 256×128 texture gets an inset of
        // (-128, -64, 256, 128).
        go.GetComponent<GUITexture>().pixelInset = new Rect(-width / 2, -height / 2, width, height);
        return go;
    }

    public IEnumerator ShowGUITextureWait(Texture tex)
    {
        GameObject go = ShowGUITexture(tex);
        // Removes the GUI object at 90% of the prefab animation's clip length.
        yield return new WaitForSeconds(go.GetComponent<Animation>().clip.length * 0.9f);
        UnityEngine.Object.Destroy(go);
    }

    public IEnumerator FadeAwaySound()
    {
        while (GetComponent<AudioSource>().volume > 0f)
        {
            // Volume drops by one per second, so full volume is silent in about a second.
            GetComponent<AudioSource>().volume = Mathf.Clamp01(GetComponent<AudioSource>().volume - Time.deltaTime);
            yield return null;
        }
    }

    public IEnumerator Die()
    {
        // Guards against replaying the sequence, since both Update and Player can start Die.
        if (isDead)
        {
            yield break;
        }
        isDead = true;
        StartCoroutine(FadeAwaySound());
        Camera.main.GetComponent<Animation>().Play();
        // Reaching the 0.99 progress mark selects texWasClose; a death before that selects
        // texOneLife.
        yield return StartCoroutine(ShowGUITextureWait(GetProgress() > 0.99f ? texWasClose : texOneLife));
        yield return StartCoroutine(ShowGUITextureWait(texDidSomeone));
        // Clears remaining enemies before the key prompt appears.
        foreach (Enemy enemy in UnityEngine.Object.FindObjectsOfType(typeof(Enemy)))
        {
            UnityEngine.Object.Destroy(enemy.gameObject);
        }
        GameObject pressKeyInstance = ShowGUITexture(texPressKey);
        while (!Input.anyKeyDown)
        {
            yield return null;
        }
        UnityEngine.Object.Destroy(pressKeyInstance);
        Application.LoadLevel("Intro");
    }

    public void Main()
    {
    }

    /// <summary>
    /// Depth lane range shared by Player and Enemy clamps.
    /// </summary>
    public static Vector2 zBounds = new Vector2(0f, 3f);

    /// <summary>
    /// Texture units per second in ScrollWires; the moving objects multiply it by 16 for world
    /// units.
    /// </summary>
    public static float scrollSpeed = 0.1f;
    public static Game instance;
    private Transform indicatorT;
    private Renderer indicatorChildR;
    private bool isDead;
}
