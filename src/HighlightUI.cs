/*
 * Tints the GUITexture opaque dark blue while the mouse is over it and translucent black once the
 * mouse leaves.
 */
using System;
using UnityEngine;

[Serializable()]
public class HighlightUI : MonoBehaviour
{
    public HighlightUI()
    {
    }

    public void OnMouseEnter()
    {
        GetComponent<GUITexture>().color = new Color(0f, 0f, 0.2f, 1f);
    }

    public void OnMouseExit()
    {
        GetComponent<GUITexture>().color = new Color(0f, 0f, 0f, 0.5f);
    }

    public void Main()
    {
    }
}
