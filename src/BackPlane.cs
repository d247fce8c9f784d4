/*
 * A background plane that drifts left at its own random speed and flickers more as the run
 * advances, reading progress from Game.instance each frame. Its alpha eases toward a target chosen
 * per frame and is pushed to the material's _Alpha property, and the plane destroys itself once
 * past x = -20.
 */
using System;
using UnityEngine;

[Serializable()]
public class BackPlane : MonoBehaviour
{
    public BackPlane()
    {
        targetAlpha = 0.05f;
        alphaVel = 0f;
        alpha = 0.05f;
        speed = 1f;
    }

    public void Start()
    {
        // Per-plane speed multiplier in 0.5–1.8, so planes drift at different rates.
        speed = UnityEngine.Random.Range(0.5f, 1.8f);
    }

    public void Update()
    {
        float progress = Game.instance.GetProgress();
        targetAlpha = 0.02f;
        // The chance of a flicker frame is progress squared: at progress 0.5, a quarter of frames
        // pick a target in [0, 0.5], the rest rest at 0.02.
        if (UnityEngine.Random.value < progress * progress)
        {
            targetAlpha = UnityEngine.Random.Range(0f, progress);
        }
        // alphaVel keeps SmoothDamp's velocity between frames, so alpha eases toward each new
        // target over about 0.05 s.
        alpha = Mathf.SmoothDamp(alpha, targetAlpha, ref alphaVel, 0.05f);
        GetComponent<Renderer>().material.SetFloat("_Alpha", alpha);
        Vector3 localPosition = transform.localPosition;
        // Same 6.4 * 2.5 world factor as Enemy and Pickup, so speed 1 matches their scroll.
        localPosition.x -= Time.deltaTime * (Game.scrollSpeed * 6.4f * 2.5f * speed);
        transform.localPosition = localPosition;
        if (transform.localPosition.x < -20)
        {
            UnityEngine.Object.Destroy(gameObject);
        }
    }

    public void Main()
    {
    }

    private float targetAlpha;
    private float alphaVel;
    private float alpha;
    private float speed;
}
