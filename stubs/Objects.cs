// A stand-in for the Unity engine, which no registry serves: objects, components and coroutines,
// with only the members that the game's scripts and the host call.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Copies a template with its components and their field values; the copy comes into play at
        /// once, with Awake and OnEnable.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (Component component in original.components)
            {
                var clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            Engine.Wake(new[] { copy });
            return copy;
        }

        /// <summary>
        /// Takes the object out of play at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            Engine.doomed.Add((GameObject)obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).kept = true;
        }

        /// <summary>
        /// The components of type T on active objects, in the order the objects came into play.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Component
        {
            return Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        public bool activeSelf { get; private set; } = true;
        internal List<Component> components = new List<Component>();
        internal bool kept;

        /// <summary>
        /// Comes into play in the scene being built, or, as a template, stays out of play like a
        /// prefab asset until Instantiate copies it.
        /// </summary>
        public GameObject(string name, bool template = false)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            if (!template)
            {
                Engine.objects.Add(this);
            }
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        /// <summary>
        /// What turning this on brings into play gets Awake, the first time, and OnEnable.
        /// </summary>
        public void SetActive(bool value)
        {
            List<GameObject> before = Engine.objects.Where(o => o.activeInHierarchy).ToList();
            activeSelf = value;
            Engine.Wake(Engine.objects.Where(o => o.activeInHierarchy && !before.Contains(o)).ToList());
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        public bool CompareTag(string tag)
        {
            return this.tag == tag;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Engine.objects.Where(o => o.activeInHierarchy && o.CompareTag(tag)).ToArray();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation;
        /// <summary>
        /// Only turns children off with their parent: positions here are all in world space.
        /// </summary>
        public Transform parent;

        /// <summary>
        /// Rotations are never turned here, so moving in self space is moving in world space.
        /// </summary>
        public void Translate(Vector3 translation)
        {
            position = position + translation;
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken;
        internal bool started;

        /// <summary>
        /// Runs the routine to its first yield at once; the frame loop resumes it.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Run(this, routine);
        }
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
