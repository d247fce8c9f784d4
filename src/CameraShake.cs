/*
 * Jitters this object around the position captured in Start; Player runs ShakeCamera on the main
 * camera's CameraShake when hit.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable()]
public class CameraShake : MonoBehaviour
{
    public CameraShake()
    {
    }

    public void Start()
    {
        pos = transform.position;
    }

    public IEnumerator ShakeCamera()
    {
        float shakeDuration = 0.2f;
        while (shakeDuration > 0f)
        {
            // The shake radius shrinks with the remaining time, from 0.1 down to 0 over 0.2 s, and
            // the last line snaps back to pos.
            transform.position = pos + UnityEngine.Random.insideUnitSphere * shakeDuration * 0.5f;
            shakeDuration -= Time.deltaTime;
            yield return null;
        }
        transform.position = pos;
    }

    public void Main()
    {
    }

    private Vector3 pos;
}
