/*
 * A collectible that scrolls left at the shared world speed and is destroyed past x = -10 if
 * nobody takes it. When Player collects it, the Die coroutine makes it rise and fade out before
 * removing it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable()]
public class Pickup : MonoBehaviour
{
    public Pickup()
    {
    }

    public void Update()
    {
        Vector3 localPosition = transform.localPosition;
        localPosition.x -= Time.deltaTime * (Game.scrollSpeed * 6.4f * 2.5f);
        transform.localPosition = localPosition;
        if (transform.localPosition.x < -10)
        {
            UnityEngine.Object.Destroy(gameObject);
        }
    }

    public IEnumerator Die()
    {
        // Dropping the collider first prevents a second collection during the fade.
        UnityEngine.Object.Destroy(GetComponent<Collider>());
        float alpha = 1f;
        // Alpha falls by one per second, so the fade lasts about a second while the pickup rises
        // roughly 2 units.
        while (alpha > 0f)
        {
            alpha -= Time.deltaTime;
            Vector3 position = transform.position;
            position.y += 2f * Time.deltaTime;
            transform.position = position;
            GetComponent<Renderer>().material.SetFloat("_Alpha", alpha);
            yield return null;
        }
        UnityEngine.Object.Destroy(gameObject);
    }

    public void Main()
    {
    }
}
