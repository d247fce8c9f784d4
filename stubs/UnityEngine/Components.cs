// A plain stand-in for the Unity engine, not Unity itself: the components and assets that the game's
// scripts use. Its speaker and animator print one line for each sound or animation played.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Texture : Object
    {
        public int width;
        public int height;
    }

    public class Material : Object
    {
        Dictionary<string, float> floats = new Dictionary<string, float>();
        public Texture mainTexture;
        public Vector2 mainTextureScale = new Vector2(1f, 1f);
        public Vector2 mainTextureOffset;

        public void SetFloat(string propertyName, float value)
        {
            floats[propertyName] = value;
        }

        public float GetFloat(string propertyName)
        {
            return floats[propertyName];
        }

        public bool HasProperty(string propertyName)
        {
            return floats.ContainsKey(propertyName);
        }

        internal Material Copy()
        {
            Material m = (Material)Clone();
            m.floats = new Dictionary<string, float>(floats);
            return m;
        }
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class Collider : Component
    {
        // The stand-in's own: the collider is a sphere of this radius, set by the scene.
        public float radius = 0.4f;
    }

    public class Camera : Component
    {
        public static Camera main
        {
            get { return Engine.objects.Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null); }
        }
    }

    public class GUITexture : Component
    {
        public Texture texture;
        public Rect pixelInset;
        public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
    }

    public class AnimationClip : Object
    {
        public float length;
    }

    public class Animation : Component
    {
        public AnimationClip clip;

        public void Play()
        {
            Console.WriteLine("[animation] " + gameObject.name + " plays " + clip?.name);
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Component
    {
        public float volume = 1f;

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            Console.WriteLine("[sound] " + clip.name);
        }
    }
}
