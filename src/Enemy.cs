/*
 * An obstacle that scrolls left with the world, hops randomly between depth lanes, can roll while
 * moving, and falls away once Player calls Die on a hit. The lane walk runs as a coroutine from
 * Start, while Update handles scrolling, rolling and removal past x = -10.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable()]
public class Enemy : MonoBehaviour
{
    public Enemy()
    {
        stepDuration = 0.2f;
        stepChance = 0.7f;
        rollVel = 0f;
        fallVel = 0f;
    }

    public void Start()
    {
        StartCoroutine(DoZSteps());
    }

    public void Update()
    {
        float deltaTime = Time.deltaTime;
        // Base scroll, the same formula Pickup uses.
        float dx = deltaTime * (Game.scrollSpeed * 6.4f * 2.5f);
        if (rollVel != 0f)
        {
            transform.Rotate(0, 0, rollVel * deltaTime);
            // Rolling adds the distance a wheel of radius 0.66 would cover: at rollVel 360 degrees
            // per second that is 2π * 0.66 ≈ 4.15 extra units per second.
            dx += 2 * Mathf.PI * 0.66f * rollVel / 360 * deltaTime;
        }
        Vector3 localPosition = transform.localPosition;
        localPosition.x -= dx;
        transform.localPosition = localPosition;
        if (transform.localPosition.x < -10)
        {
            UnityEngine.Object.Destroy(gameObject);
        }
    }

    /// <summary>
    /// Random walk across the depth lanes, started in Start.
    /// </summary>
    private IEnumerator DoZSteps()
    {
        while (true)
        {
            float step = UnityEngine.Random.Range(-1f, 1f);
            float tz = transform.localPosition.z;
            // step is uniform in [-1, 1], so with stepChance 0.7 there is a 15% chance to move up
            // a lane, 15% to move down, and 70% to stay.
            if (step > stepChance)
            {
                tz++;
            }
            else if (step < -stepChance)
            {
                tz--;
            }
            // Keeps the lane inside Game.zBounds, 0 to 3 by default.
            tz = Mathf.Clamp(tz, Game.zBounds.x, Game.zBounds.y);
            Vector3 localPosition = transform.localPosition;
            localPosition.z = tz;
            transform.localPosition = localPosition;
            // With stepDuration 0.2 each wait lasts between 0.16 and 0.24 s.
            yield return new WaitForSeconds(stepDuration * UnityEngine.Random.Range(0.8f, 1.2f));
        }
    }

    public IEnumerator Die()
    {
        // Removing the collider first stops a falling enemy from triggering Player again.
        UnityEngine.Object.Destroy(GetComponent<Collider>());
        while (transform.position.y > -5)
        {
            // Gravity of 9.8 units/s² accumulates in fallVel until the enemy drops below y = -5.
            fallVel = fallVel + (Time.deltaTime * 9.8f);
            Vector3 position = transform.position;
            position.y -= fallVel * Time.deltaTime;
            transform.position = position;
            yield return null;
        }
        UnityEngine.Object.Destroy(gameObject);
    }

    public void Main()
    {
    }

    public float stepDuration;
    private float stepChance;
    public float rollVel;
    private float fallVel;
}
