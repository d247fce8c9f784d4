/*
 * Scrolls the assigned material's texture sideways at Game.scrollSpeed texture units per second.
 */
using System;
using UnityEngine;

[Serializable()]
public class ScrollWires : MonoBehaviour
{
    public Material material;

    public ScrollWires()
    {
    }

    public void Update()
    {
        Vector2 textureOffset = material.mainTextureOffset;
        // The offset grows without bound; a repeating texture wraps it visually.
        textureOffset.x += Time.deltaTime * Game.scrollSpeed;
        material.mainTextureOffset = textureOffset;
    }

    public void Main()
    {
    }
}
