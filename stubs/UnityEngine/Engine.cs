// A plain stand-in for the Unity engine, not Unity itself: the frame, input, scene loading and trigger
// physics that the game's scripts rest on. Engine is the stand-in's own: the start registers the scene
// builders, loads a scene and steps the frames through it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Runs a scene frame by frame: Load clears the scene, calls the level's registered builder and
    /// sends Awake, and each Step then fires trigger contacts, sends Start to behaviours not yet
    /// started and Update to each behaviour, resumes due coroutines, and finally loads any level
    /// requested during the frame.
    /// </summary>
    public static class Engine
    {
        public static Dictionary<string, Action> levels = new Dictionary<string, Action>();
        public static List<GameObject> objects = new List<GameObject>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static string key;
        internal static bool keyDown;
        internal static string pendingLevel;
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static int frame;
        static double time;

        // An object that the scene's scripts use as a prefab: it is not part of the scene.
        public static GameObject Asset(string name, params Type[] components)
        {
            GameObject go = new GameObject(name, components);
            objects.Remove(go);
            return go;
        }

        public static void Load(string level)
        {
            pendingLevel = null;
            foreach (GameObject go in objects.ToArray())
                Object.Destroy(go);
            coroutines.Clear();
            touching.Clear();
            Time.timeSinceLevelLoad = 0f;
            Application.loadedLevelName = level;
            levels[level]();
            foreach (GameObject go in objects.ToArray())
                go.SendMessage("Awake");
        }

        // One frame of deltaTime seconds, with the key held (if any) and whether it went down this frame.
        public static void Step(float deltaTime, string heldKey = null, bool down = false)
        {
            frame++;
            time += deltaTime;
            Time.deltaTime = deltaTime;
            Time.timeSinceLevelLoad += deltaTime;
            key = heldKey;
            keyDown = down && heldKey != null;
            Triggers();
            MonoBehaviour[] behaviours = objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToArray();
            foreach (MonoBehaviour b in behaviours.Where(b => !b.started))
            {
                b.started = true;
                Send(b, "Start");
            }
            foreach (MonoBehaviour b in behaviours)
                Send(b, "Update");
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (!c.done && !c.owner.destroyed && Ready(c))
                    Resume(c);
            }
            coroutines.RemoveAll(c => c.done || c.owner.destroyed);
            if (pendingLevel != null)
                Load(pendingLevel);
        }

        // Messages go by method name, public or private, as the engine sends them.
        internal static void Send(Component c, string method, object value = null)
        {
            MethodInfo m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m != null && !c.destroyed)
                m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, value == null ? null : new[] { value }, null);
        }

        internal static void Resume(Coroutine c)
        {
            if (!c.routine.MoveNext())
            {
                c.done = true;
                return;
            }
            c.wait = c.routine.Current;
            c.frame = frame;
            if (c.wait is WaitForSeconds w)
                c.until = time + w.seconds;
        }

        static bool Ready(Coroutine c)
        {
            if (c.wait is WaitForSeconds)
                return time >= c.until - 1e-4;
            if (c.wait is Coroutine inner)
                return inner.done;
            return frame > c.frame;
        }

        internal static Collider[] Colliders()
        {
            return objects.SelectMany(o => o.components).OfType<Collider>().ToArray();
        }

        internal static bool Overlap(Vector3 a, Vector3 b, float distance)
        {
            Vector3 d = a - b;
            return d.x * d.x + d.y * d.y + d.z * d.z < distance * distance;
        }

        // Both objects get OnTriggerEnter when two colliders begin to overlap.
        static void Triggers()
        {
            // Any two overlapping colliders fire here, with none of Unity's need for a trigger
            // flag or a rigidbody, and this stub sends only OnTriggerEnter, never OnTriggerStay or
            // OnTriggerExit.
            Collider[] colliders = Colliders();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Length; i++)
            {
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    Collider a = colliders[i];
                    Collider b = colliders[j];
                    if (a.destroyed || b.destroyed || !Overlap(a.transform.position, b.transform.position, a.radius + b.radius))
                        continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b)))
                        continue;
                    a.gameObject.SendMessage("OnTriggerEnter", b);
                    b.gameObject.SendMessage("OnTriggerEnter", a);
                }
            }
            touching = now;
        }
    }

    public static class Time
    {
        public static float deltaTime;
        public static float timeSinceLevelLoad;
    }

    public static class Input
    {
        public static bool anyKeyDown
        {
            get { return Engine.keyDown; }
        }

        public static bool GetKeyDown(string name)
        {
            return Engine.keyDown && Engine.key == name;
        }

        public static bool GetKey(string name)
        {
            return Engine.key == name;
        }
    }

    public static class Application
    {
        public static string loadedLevelName;

        // The scene changes at the end of the frame.
        public static void LoadLevel(string name)
        {
            Engine.pendingLevel = name;
        }
    }

    public static class Physics
    {
        public static bool CheckSphere(Vector3 position, float radius)
        {
            // Every collider is tested as a sphere of its radius, whatever its shape would be in
            // Unity.
            return Engine.Colliders().Any(c => Engine.Overlap(c.transform.position, position, c.radius + radius));
        }
    }
}
