// Stand-in for the Unity engine's player loop, which no package serves: the host (the example or
// a test) builds a scene, marks prefabs as assets, calls Play, then runs frames. It sends the
// scripts' messages by name, copies prefabs, runs coroutines on scaled time, sends trigger
// messages between box colliders and destroys objects at the end of the frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Runs the scene as Unity's player loop would, keeping it in static lists that Reset empties.
    /// Play awakens and starts the scripts. Each Frame then starts new scripts, sends trigger
    /// messages, sends Update, steps coroutines and kills the objects queued for destruction.
    /// Unlike Unity, it never sends OnEnable, OnDisable, FixedUpdate or LateUpdate.
    /// </summary>
    public static class Engine
    {
        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float wait;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        internal static readonly List<GameObject> doomed = new List<GameObject>();
        internal static readonly List<Routine> routines = new List<Routine>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>
        /// Empties the scene and the engine's static state, for a new scene.
        /// </summary>
        public static void Reset()
        {
            foreach (var component in components)
                component.destroyed = true;
            foreach (var obj in objects)
                obj.destroyed = true;
            objects.Clear();
            components.Clear();
            doomed.Clear();
            routines.Clear();
            touching.Clear();
            Gizmos.drawn.Clear();
            AndroidJavaObject.calls.Clear();
            Application.isPlaying = false;
            Time.timeScale = 1;
            Time.deltaTime = 0;
            Input.buttonDown = Input.buttonUp = false;
        }

        /// <summary>
        /// Makes obj and its children a prefab: an asset outside the scene, never found, updated or
        /// touched by physics. Its copies are ordinary scene objects.
        /// </summary>
        public static void MakeAsset(GameObject obj)
        {
            foreach (var item in obj.Hierarchy())
                item.asset = true;
        }

        /// <summary>
        /// Enters play: Awake for every active object in the order the components were created,
        /// then Start.
        /// </summary>
        public static void Play()
        {
            Application.isPlaying = true;
            foreach (var component in components.ToList())
                Awaken(component);
            StartAll();
        }

        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            var pending = routines.ToList();
            StartAll();
            Triggers();
            foreach (var behaviour in Scene<MonoBehaviour>().Where(b => b.started).ToList())
            {
                if (!behaviour.destroyed && behaviour.isActiveAndEnabled)
                    Send(behaviour, "Update");
            }
            foreach (var routine in pending)
            {
                if (!routines.Contains(routine))
                    continue;
                if (routine.owner == null || !routine.owner.gameObject.activeInHierarchy)
                    routines.Remove(routine);
                else if ((routine.wait -= Time.deltaTime) <= 0)
                    Step(routine);
            }
            Input.buttonDown = Input.buttonUp = false;
            while (doomed.Count > 0)
            {
                var obj = doomed[0];
                doomed.RemoveAt(0);
                Kill(obj);
            }
        }

        /// <summary>
        /// What the editor does to draw the scene view: every script's OnDrawGizmos.
        /// </summary>
        public static void DrawGizmos()
        {
            Gizmos.drawn.Clear();
            foreach (var behaviour in Scene<MonoBehaviour>().ToList())
                Send(behaviour, "OnDrawGizmos");
        }

        internal static IEnumerable<T> Scene<T>() => components.Where(c => !c.destroyed && !c.gameObject.asset && c.gameObject.activeInHierarchy).OfType<T>();

        internal static void Wake(GameObject obj)
        {
            if (!Application.isPlaying || obj.asset || !obj.activeInHierarchy)
                return;
            foreach (var component in obj.Hierarchy(true).SelectMany(o => o.components).ToList())
                Awaken(component);
        }

        static void Awaken(Component component)
        {
            if (component.awoken || component.gameObject.asset || !component.gameObject.activeInHierarchy)
                return;
            component.awoken = true;
            Send(component, "Awake");
        }

        static void StartAll()
        {
            MonoBehaviour next;
            while ((next = Scene<MonoBehaviour>().FirstOrDefault(b => b.awoken && !b.started && b.enabled)) != null)
            {
                next.started = true;
                Send(next, "Start");
            }
        }

        internal static void Step(Routine routine)
        {
            routines.Remove(routine);
            if (!routine.body.MoveNext())
                return;
            // Only WaitForSeconds delays a routine. Any other yielded value, a nested IEnumerator
            // included, resumes the routine on the next frame, whereas Unity waits for a nested
            // coroutine to finish.
            routine.wait = routine.body.Current is WaitForSeconds delay ? delay.seconds : 0;
            routines.Add(routine);
        }

        /// <summary>
        /// Calls the message on a script, found by name even when private; as in Unity, an
        /// exception is logged and play goes on.
        /// </summary>
        internal static void Send(Component target, string message, params object[] args)
        {
            if (!(target is MonoBehaviour))
                return;
            var type = target.GetType();
            if (!methods.TryGetValue((type, message), out var method))
            {
                for (var t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(m => m.Name == message && m.GetParameters().Length == args.Length);
                methods[(type, message)] = method;
            }
            try
            {
                method?.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
            }
        }

        static void Triggers()
        {
            var colliders = Scene<Collider>().ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                    if ((colliders[i].isTrigger || colliders[j].isTrigger) && colliders[i].Overlaps(colliders[j]))
                        now.Add((colliders[i], colliders[j]));
            foreach (var pair in now)
                Touch(pair, touching.Contains(pair) ? "OnTriggerStay" : "OnTriggerEnter");
            foreach (var pair in touching.Where(p => !now.Contains(p)))
                Touch(pair, "OnTriggerExit");
            touching = now;
        }

        // Each side's message goes to the scripts on the collider's object and on its parent.
        static void Touch((Collider a, Collider b) pair, string message)
        {
            foreach (var (self, other) in new[] { pair, (pair.b, pair.a) })
            {
                if (self.destroyed || other.destroyed || !self.gameObject.activeInHierarchy || !other.gameObject.activeInHierarchy)
                    continue;
                var parent = self.transform.parent;
                foreach (var target in parent == null ? self.gameObject.components.ToList() : self.gameObject.components.Concat(parent.gameObject.components).ToList())
                    Send(target, message, other);
            }
        }

        static void Kill(GameObject obj)
        {
            if (obj.destroyed)
                return;
            foreach (var child in obj.transform.children.ToList())
                Kill(child.gameObject);
            foreach (var component in obj.components.ToList())
            {
                if (component.awoken)
                    Send(component, "OnDestroy");
                component.destroyed = true;
                components.Remove(component);
            }
            obj.destroyed = true;
            obj.transform._parent?.children.Remove(obj.transform);
            objects.Remove(obj);
        }

        /// <summary>
        /// Copies the original's whole hierarchy with its components' field values; a reference
        /// into the copied hierarchy points at the copy, any other keeps its target. Fields that
        /// Unity would not serialize (dictionaries, delegates and other classes) keep the copy's
        /// own initial values.
        /// </summary>
        internal static T Copy<T>(T original, Transform parent, Vector3? position) where T : Object
        {
            var root = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            Clone(root, map);
            foreach (var pair in map.Where(p => p.Key is Component).ToList())
            {
                for (var t = pair.Key.GetType(); t != typeof(Component); t = t.BaseType)
                {
                    // Private fields are copied too, even without SerializeField, where Unity
                    // would leave them at the copy's initial values.
                    foreach (var field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        var type = field.FieldType;
                        if (type.IsValueType || type == typeof(string) || typeof(Object).IsAssignableFrom(type) || typeof(IList).IsAssignableFrom(type))
                            field.SetValue(pair.Value, CopyValue(field.GetValue(pair.Key), map));
                    }
                }
            }
            var copy = (GameObject)map[root];
            copy.name = root.name + "(Clone)";
            copy.transform._parent = null;
            copy.transform.parent = parent;
            copy.transform.local = root.transform.local;
            if (position != null)
                copy.transform.position = position.Value;
            foreach (var item in copy.Hierarchy())
                item.asset = false;
            Wake(copy);
            return (T)map[original];
        }

        static void Clone(GameObject original, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(original.name, original.transform.GetType()) { tag = original.tag, layer = original.layer, asset = true, activeSelf = original.activeSelf };
            map[original] = copy;
            map[original.transform] = copy.transform;
            foreach (var component in original.components.Skip(1))
                map[component] = copy.AddComponent(component.GetType());
            foreach (var child in original.transform.children)
                Clone(child.gameObject, map);
        }

        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case Object obj:
                    return map.TryGetValue(obj, out var copy) ? copy : obj;
                case Array array:
                    var newArray = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                    for (int i = 0; i < array.Length; i++)
                        newArray.SetValue(CopyValue(array.GetValue(i), map), i);
                    return newArray;
                case IList list:
                    var newList = (IList)Activator.CreateInstance(list.GetType());
                    foreach (var item in list)
                        newList.Add(CopyValue(item, map));
                    return newList;
                default:
                    return value;
            }
        }
    }
}
