// Stand-in for the Unity engine, which is not rebuilt here: the player loop, copies of objects,
// coroutines and scene loads, driven by a host program (or a test) through Host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>
        /// Every step is this long and Time.deltaTime always returns it. In Unity, deltaTime is the
        /// real length of each frame and varies from frame to frame.
        /// </summary>
        public const float stepLength = 0.02f;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<string, AsyncOperation>> loads = new List<KeyValuePair<string, AsyncOperation>>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
        static long steps;

        // An object outside the scene, for Instantiate to copy: no messages, not found by Find.
        public static GameObject Prefab(string name) { return new GameObject(name, true); }

        // A scene is a method that builds its objects.
        public static void AddScene(string name, Action build) { scenes[name] = build; }

        // Advances time by one fixed step: pending Start, FixedUpdate, Update, coroutines, Destroy, scene loads.
        public static void Step()
        {
            DestroyQueued();
            steps++;
            Time.time = (float)(steps * (double)stepLength);
            foreach (MonoBehaviour b in Behaviours().Where(b => !b.started))
                if (b.isActiveAndEnabled)
                {
                    b.started = true;
                    Call(b, "Start");
                }
            // FixedUpdate runs exactly once before each Update here. Unity runs FixedUpdate zero,
            // one or several times per frame, depending on how much time has passed.
            foreach (string message in new[] { "FixedUpdate", "Update" })
                foreach (MonoBehaviour b in Behaviours().Where(b => b.started))
                    if (b.isActiveAndEnabled) Call(b, message);
            foreach (Coroutine c in coroutines.ToList())
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) coroutines.Remove(c);
                else if (c.ready()) Advance(c);
            DestroyQueued();
            foreach (KeyValuePair<string, AsyncOperation> load in loads.ToList())
            {
                loads.Remove(load);
                foreach (GameObject g in objects.Where(g => g.inScene && g.transform.parent == null && !g.keep).ToList()) Remove(g);
                scenes[load.Key]();
                load.Value.isDone = true;
            }
        }

        public static void Play(float seconds)
        {
            for (int i = (int)Math.Round(seconds / stepLength); i > 0; i--) Step();
        }

        // Plays until done() holds, for at most maxSeconds; tells whether it came.
        public static bool PlayUntil(Func<bool> done, float maxSeconds)
        {
            for (int i = (int)Math.Round(maxSeconds / stepLength); !done(); i--)
            {
                if (i == 0) return false;
                Step();
            }
            return true;
        }

        // Quits the application: every object in the scene hears OnApplicationQuit.
        public static void Quit()
        {
            foreach (Component c in objects.Where(g => g.inScene).SelectMany(g => g.components).ToList()) Call(c, "OnApplicationQuit");
        }

        // Drops every object, prefabs too, the scenes and the clock: a fresh start.
        public static void Reset()
        {
            foreach (GameObject g in objects.ToList()) Remove(g);
            destroyQueue.Clear();
            coroutines.Clear();
            loads.Clear();
            scenes.Clear();
            steps = 0;
            Time.time = 0;
        }

        static List<MonoBehaviour> Behaviours()
        {
            return objects.Where(g => g.inScene).SelectMany(g => g.components).OfType<MonoBehaviour>().Where(b => b.awoken).ToList();
        }

        // Carries out Destroy at the end of a step; what was asked between steps, or while a scene was
        // built, goes at the start of the next, before any Start.
        static void DestroyQueued()
        {
            foreach (Object o in destroyQueue.ToList())
            {
                ((GameObject)o).transform.SetParent(null);
                Remove((GameObject)o);
            }
            destroyQueue.Clear();
        }

        static void Remove(GameObject g)
        {
            g.destroyed = true;
            objects.Remove(g);
            foreach (Component c in g.components) c.destroyed = true;
            foreach (Transform child in g.transform.children) Remove(child.gameObject);
        }

        static void Call(Component c, string message)
        {
            string key = c.GetType().FullName + "." + message;
            if (!methods.TryGetValue(key, out MethodInfo m))
                methods[key] = m = c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (m != null) m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, null, null);
        }

        // Awake, once, for each component that has come to be active in the scene.
        internal static void Wake(GameObject g)
        {
            if (!g.inScene || !g.activeInHierarchy) return;
            foreach (Component c in g.components.ToList())
                if (!c.awoken)
                {
                    c.awoken = true;
                    Call(c, "Awake");
                }
            foreach (Transform child in g.transform.children.ToList()) Wake(child.gameObject);
        }

        internal static AsyncOperation QueueLoad(string sceneName)
        {
            // An unknown scene name throws here. Unity's LoadSceneAsync instead logs an error and
            // returns null.
            if (!scenes.ContainsKey(sceneName)) throw new ArgumentException("No scene named " + sceneName);
            AsyncOperation op = new AsyncOperation();
            loads.Add(new KeyValuePair<string, AsyncOperation>(sceneName, op));
            return op;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = owner };
            c.stack.Push(routine);
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        // Runs the coroutine to its next wait; a yielded IEnumerator runs to its end first.
        static void Advance(Coroutine c)
        {
            while (c.stack.Count > 0)
            {
                IEnumerator top = c.stack.Peek();
                if (!top.MoveNext())
                {
                    c.stack.Pop();
                    continue;
                }
                if (top.Current is IEnumerator nested)
                {
                    c.stack.Push(nested);
                    continue;
                }
                long from = steps;
                WaitForSeconds wait = top.Current as WaitForSeconds;
                AsyncOperation op = top.Current as AsyncOperation;
                long until = wait == null ? from + 1 : from + (long)Math.Round(wait.seconds / stepLength);
                // A WaitForSeconds is rounded to whole steps from the step it was yielded in. For
                // example, 0.05 seconds becomes Math.Round(2.5) = 2 steps, so it can end earlier
                // than the time asked for.
                c.ready = () => op != null ? op.isDone : steps >= until;
                return;
            }
            coroutines.Remove(c);
        }

        // Copies a GameObject with its children; references inside the copy point into the copy.
        internal static GameObject Clone(GameObject original)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(original, null, map);
            copy.name = original.name + "(Clone)";
            copy.transform.localPosition = original.transform.position;
            copy.transform.localRotation = original.transform.rotation;
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
            Wake(copy);
            return copy;
        }

        static GameObject CopyTree(GameObject g, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(g.name) { tag = g.tag, layer = g.layer, active = g.active };
            map[g] = copy;
            map[g.transform] = copy.transform;
            copy.transform.SetParent(parent);
            copy.transform.localPosition = g.transform.localPosition;
            copy.transform.localRotation = g.transform.localRotation;
            copy.transform.localScale = g.transform.localScale;
            foreach (Component c in g.components.Where(c => !(c is Transform)))
            {
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                if (c is Behaviour b) ((Behaviour)n).enabled = b.enabled;
                copy.Attach(n);
                map[c] = n;
            }
            foreach (Transform child in g.transform.children) CopyTree(child.gameObject, copy.transform, map);
            return copy;
        }

        // Public and [SerializeField] fields, as Unity serializes them; [NonSerialized] ones keep their defaults.
        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!f.IsNotSerialized && !f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)))
                        f.SetValue(to, CopyValue(f.GetValue(from), map));
        }

        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            if (value == null || value is string || value.GetType().IsValueType) return value;
            if (value is Object o) return map.TryGetValue(o, out Object copy) ? copy : o;
            if (value is Array a)
            {
                Array array = (Array)a.Clone();
                for (int i = 0; i < array.Length; i++) array.SetValue(CopyValue(a.GetValue(i), map), i);
                return array;
            }
            if (value is IList list)
            {
                IList l = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) l.Add(CopyValue(item, map));
                return l;
            }
            // An instance of a class without [Serializable] is shared between the original and the
            // copy. Unity's Instantiate does not copy such a field at all, so the copy keeps
            // whatever its own constructor gave it.
            if (!value.GetType().IsDefined(typeof(SerializableAttribute), false)) return value;
            object plain = Activator.CreateInstance(value.GetType(), true);
            CopyFields(value, plain, map);
            return plain;
        }
    }

    public sealed class Coroutine
    {
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal MonoBehaviour owner;
        internal Func<bool> ready;
    }

    public class AsyncOperation
    {
        public bool isDone { get; internal set; }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        /// <summary>
        /// This is fixed at stepLength, unlike Unity, where deltaTime is measured per frame.
        /// </summary>
        public static float deltaTime { get { return Host.stepLength; } }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The load is done at the end of the step: every object not kept by DontDestroyOnLoad goes, then the scene is built.
        public static AsyncOperation LoadSceneAsync(string sceneName) { return Host.QueueLoad(sceneName); }
    }
}
