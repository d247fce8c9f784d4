/*
 * Polls input every frame and loads the Intro scene as soon as any key is pressed.
 */
using System;
using UnityEngine;

[Serializable()]
public class CreditsScreen : MonoBehaviour
{
    public CreditsScreen()
    {
    }

    public void Update()
    {
        if (Input.anyKeyDown)
        {
            Application.LoadLevel("Intro");
        }
    }

    public void Main()
    {
    }
}
