// A plain stand-in for the Unity engine, not Unity itself: the objects, components and coroutines that
// the game's scripts use, with only the members that they, the start and the tests call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        internal Object Clone()
        {
            return (Object)MemberwiseClone();
        }

        public static Object Instantiate(Object original)
        {
            GameObject copy = ((GameObject)original).Copy(null);
            copy.name = original.name + "(Clone)";
            return copy;
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = (GameObject)Instantiate(original);
            copy.transform.position = position;
            copy.transform.localRotation = rotation;
            return copy;
        }

        /// <summary>
        /// Removes at once, unlike Unity, which destroys at the end of the frame: an object leaves
        /// Engine.objects, and a component leaves its GameObject's list, immediately.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj == null || obj.destroyed)
                return;
            obj.destroyed = true;
            if (obj is Component component)
            {
                component.gameObject.components.Remove(component);
                return;
            }
            GameObject go = (GameObject)obj;
            foreach (Transform child in go.transform.children.ToArray())
                Destroy(child.gameObject);
            go.transform.parent = null;
            foreach (Component c in go.components)
                c.destroyed = true;
            Engine.objects.Remove(go);
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            return Engine.objects.SelectMany(o => o.components).Where(type.IsInstanceOfType).ToArray();
        }
    }

    public class GameObject : Object
    {
        public int layer;
        public Transform transform;
        internal List<Component> components = new List<Component>();

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            Add(transform = new Transform());
            foreach (Type type in components)
                Add((Component)Activator.CreateInstance(type));
            Engine.objects.Add(this);
        }

        void Add(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }

        public Renderer renderer
        {
            get { return GetComponent<Renderer>(); }
        }

        public T GetComponent<T>() where T : Component
        {
            return (T)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            return components.Find(type.IsInstanceOfType);
        }

        /// <summary>
        /// Only an exact name match on the first object in Engine.objects; unlike Unity, a path
        /// with '/' is not searched.
        /// </summary>
        public static GameObject Find(string name)
        {
            return Engine.objects.Find(o => o.name == name);
        }

        public void SendMessage(string methodName, object value = null)
        {
            foreach (Component c in components.ToArray())
                Engine.Send(c, methodName, value);
        }

        // Copies this object with its components, field values included, and its children into the scene.
        internal GameObject Copy(Transform parent)
        {
            GameObject go = (GameObject)Clone();
            go.components = new List<Component>();
            foreach (Component c in components)
            {
                Component copy = (Component)c.Clone();
                go.Add(copy);
                if (copy is Renderer renderer)
                    renderer.material = renderer.material.Copy();
            }
            go.transform = go.GetComponent<Transform>();
            go.transform.children = new List<Transform>();
            go.transform.parentTransform = null;
            go.transform.parent = parent;
            Engine.objects.Add(go);
            go.SendMessage("Awake");
            foreach (Transform child in transform.children)
                child.gameObject.Copy(go.transform);
            return go;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        public Component GetComponent(Type type)
        {
            return gameObject.GetComponent(type);
        }
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Vector3 localEulerAngles;
        public Vector3 localScale = new Vector3(1f, 1f, 1f);
        internal Transform parentTransform;
        internal List<Transform> children = new List<Transform>();

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        /// <summary>
        /// Adds the parent's position only; unlike in Unity, the parent's rotation and scale do not
        /// act on children.
        /// </summary>
        public Vector3 position
        {
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }

        public Quaternion localRotation
        {
            get { return new Quaternion { eulerAngles = localEulerAngles }; }
            set { localEulerAngles = value.eulerAngles; }
        }

        public Transform Find(string name)
        {
            return children.Find(c => c.gameObject.name == name);
        }

        public void Rotate(float x, float y, float z)
        {
            Vector3 e = localEulerAngles;
            // C#'s % keeps the sign, so angles can be negative, as -15, where Unity reports them
            // within 0 to 360.
            localEulerAngles = new Vector3((e.x + x) % 360f, (e.y + y) % 360f, (e.z + z) % 360f);
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Coroutine c = new Coroutine { routine = routine, owner = this };
            Engine.coroutines.Add(c);
            Engine.Resume(c);
            return c;
        }
    }

    public class Coroutine
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal bool done;
        internal object wait;
        internal int frame;
        internal double until;
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }
}
