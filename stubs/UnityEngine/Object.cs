// Stand-in for the Unity engine: scene objects, components and transforms, as far as src/ calls them.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// True for any non-null reference, whereas Unity's also gives false for a destroyed
        /// object.
        /// </summary>
        public static implicit operator bool(Object o) => !ReferenceEquals(o, null);

        // The stand-in loads no scenes, so there is nothing to survive.
        public static void DontDestroyOnLoad(Object target) { }

        public static T FindObjectOfType<T>() where T : Object =>
            GameObject.Active().SelectMany(g => g.components).OfType<T>().FirstOrDefault();
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        public string tag = "Untagged";
        public Transform transform { get; }
        public GameObject gameObject => this;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            all.Add(this);
        }

        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Only sets the flag, whereas Unity also calls OnEnable or OnDisable on the object's
        /// behaviours.
        /// </summary>
        public void SetActive(bool value) => active = value;

        public bool CompareTag(string value) => tag == value;

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public static GameObject Find(string name) => Active().FirstOrDefault(g => g.name == name);

        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();

        public static GameObject[] FindGameObjectsWithTag(string tag) => Active().Where(g => g.tag == tag).ToArray();

        internal static IEnumerable<GameObject> Active() => all.Where(g => g.activeInHierarchy).ToList();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public bool CompareTag(string value) => gameObject.CompareTag(value);

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
    }

    // A child keeps its offset from its parent; rotation and scale of the parent do not move it.
    public class Transform : Component
    {
        Vector3 local;
        Transform parentTransform;

        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion rotation = Quaternion.identity;

        public Vector3 position
        {
            get => parentTransform == null ? local : parentTransform.position + local;
            set => local = parentTransform == null ? value : value - parentTransform.position;
        }

        public Vector3 lossyScale => parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale);

        public Transform parent
        {
            get => parentTransform;
            set => SetParent(value);
        }

        public void SetParent(Transform value)
        {
            var world = position;
            parentTransform = value;
            position = world;
        }

        public void Rotate(float x, float y, float z) => rotation = rotation * Quaternion.Euler(x, y, z);

        public Vector3 forward => rotation * new Vector3(0, 0, 1);
        public Vector3 right => rotation * new Vector3(1, 0, 0);
        public Vector3 up => rotation * new Vector3(0, 1, 0);
    }
}
