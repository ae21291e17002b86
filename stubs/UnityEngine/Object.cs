// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform, RectTransform): plain classes that keep the scene that Engine runs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        public static T Instantiate<T>(T original, Transform parent) where T : Object => Engine.Copy(original, parent, null);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object => Engine.Copy(original, parent, position);

        /// <summary>
        /// Only a GameObject can be destroyed here, since a Component fails the cast and throws.
        /// Unity's Destroy also removes a single component.
        /// </summary>
        public static void Destroy(Object obj) => Engine.doomed.Add((GameObject)obj);

        public static T FindObjectOfType<T>() where T : Object => Engine.Scene<T>().FirstOrDefault();

        public static T[] FindObjectsOfType<T>() where T : Object => Engine.Scene<T>().ToArray();
    }

    public class GameObject : Object
    {
        /// <summary>
        /// Any string is taken as a tag here, whereas Unity throws when a tag not defined in the
        /// project is set.
        /// </summary>
        public string tag = "Untagged";
        public int layer;
        internal bool asset;
        internal readonly List<Component> components = new List<Component>();

        public bool activeSelf { get; internal set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public Transform transform { get; }

        public GameObject() : this("New Game Object") { }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            Engine.objects.Add(this);
            transform = (Transform)AddComponent(components.Contains(typeof(RectTransform)) ? typeof(RectTransform) : typeof(Transform));
            foreach (var type in components.Where(t => !typeof(Transform).IsAssignableFrom(t)))
            {
                AddComponent(type);
            }
        }

        public void SetActive(bool value)
        {
            // Deactivating only clears the flag in this stub, whereas Unity also calls OnDisable
            // on the object's enabled scripts.
            activeSelf = value;
            if (value)
            {
                Engine.Wake(this);
            }
        }

        public bool CompareTag(string tag) => this.tag == tag;

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = this;
            components.Add(component);
            Engine.components.Add(component);
            if (transform != null)
            {
                Engine.Wake(this);
            }
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();

        // Inactive objects are left out, as in Unity.
        public T[] GetComponentsInChildren<T>() => activeInHierarchy ? Hierarchy(true).SelectMany(o => o.components.OfType<T>()).ToArray() : new T[0];

        internal IEnumerable<GameObject> Hierarchy(bool activeOnly = false)
        {
            return activeOnly && !activeSelf ? new GameObject[0] : new[] { this }.Concat(transform.children.SelectMany(c => c.gameObject.Hierarchy(activeOnly)));
        }
    }

    public class Component : Object
    {
        internal bool awoken, started;

        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();

        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();

        public bool CompareTag(string tag) => gameObject.CompareTag(tag);
    }

    public class Behaviour : Component
    {
        public bool enabled = true;

        public bool isActiveAndEnabled => enabled && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        // Runs the routine to its first yield at once; Engine runs the rest frame by frame.
        public void StartCoroutine(IEnumerator routine) => Engine.Step(new Engine.Routine { owner = this, body = routine });

        public void StopAllCoroutines() => Engine.routines.RemoveAll(r => r.owner == this);

        public static void print(object message) => Debug.Log(message);
    }

    /// <summary>
    /// Positions are kept relative to the parent, without rotation or scale.
    /// </summary>
    public class Transform : Component
    {
        internal List<Transform> children = new List<Transform>();
        internal Transform _parent;
        internal Vector3 local;

        public Vector3 eulerAngles;

        public Vector3 position
        {
            get => _parent == null ? local : _parent.position + local;
            set => local = _parent == null ? value : value - _parent.position;
        }

        public Transform parent
        {
            get => _parent;
            set
            {
                var world = position;
                _parent?.children.Remove(this);
                _parent = value;
                value?.children.Add(this);
                position = world;
            }
        }

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        /// <summary>
        /// Matches only a direct child's exact name; Unity's Find also follows paths such as "a/b".
        /// </summary>
        public Transform Find(string name) => children.FirstOrDefault(c => c.name == name);

        // Turns the position about the axis through point (Rodrigues' rotation).
        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            var k = axis.normalized;
            var v = position - point;
            double a = angle * Math.PI / 180, cos = Math.Cos(a), sin = Math.Sin(a);
            var dot = k.x * v.x + k.y * v.y + k.z * v.z;
            var cross = new Vector3(k.y * v.z - k.z * v.y, k.z * v.x - k.x * v.z, k.x * v.y - k.y * v.x);
            position = point + v * (float)cos + cross * (float)sin + k * (float)(dot * (1 - cos));
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        /// <summary>
        /// A plain field here that leaves position unchanged, whereas in Unity setting it moves the
        /// transform.
        /// </summary>
        public Vector2 anchoredPosition;

        // Centred on the pivot.
        public Rect rect => new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y);
    }
}
