// Stand-in for the Unity engine's player loop: scenes built by registered builders, the object
// lifecycle, frames on game time, coroutines and deferred destruction. The host program (the
// Player) registers the scenes and calls Frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>Scene builders by name, registered by the host.</summary>
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();

        /// <summary>
        /// Each Frame advances time by this fixed step, unlike Unity, where frame time varies; a
        /// WaitForSeconds(0.25f) therefore resumes on the third Frame after it is yielded.
        /// </summary>
        public const float deltaTime = 0.1f;
        internal static float time { get; private set; }
        static int frameCount;
        public static string activeScene { get; private set; } = "";

        internal static readonly List<GameObject> roots = new List<GameObject>();
        static readonly List<MonoBehaviour> toWake = new List<MonoBehaviour>();
        static readonly List<MonoBehaviour> toStart = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Object> toDestroy = new List<Object>();
        static bool building;
        internal static string nextScene;

        public static IReadOnlyList<GameObject> Roots => roots;

        public static void Frame()
        {
            frameCount++;
            time += deltaTime;
            if (nextScene != null) LoadNow();
            RunStarts();
            // Only Update is called each frame; Unity would also call FixedUpdate and LateUpdate.
            foreach (MonoBehaviour b in Behaviours().Where(b => b.started && b.isActiveAndEnabled).ToList())
                Call(b, "Update");
            foreach (Coroutine c in coroutines.ToList())
                if (!c.done && !c.endOfFrame && c.frame < frameCount && time >= c.resumeAt && (c.until == null || c.until())) Step(c);
            foreach (Coroutine c in coroutines.ToList())
                if (!c.done && c.endOfFrame) Step(c);
            coroutines.RemoveAll(c => c.done);
            foreach (Object o in toDestroy.ToList()) DestroyNow(o);
            toDestroy.Clear();
        }

        /// <summary>Destroys the active scene, as quitting does.</summary>
        public static void Quit()
        {
            // Scripts get OnDisable and OnDestroy but never OnApplicationQuit, which Unity sends
            // before the application quits.
            foreach (GameObject root in roots.ToList()) DestroyNow(root);
            roots.Clear();
            coroutines.Clear();
            toStart.Clear();
            toDestroy.Clear();
            nextScene = null;
        }

        static void LoadNow()
        {
            string scene = nextScene;
            Quit();
            activeScene = scene;
            building = true;
            try
            {
                // A name with no registered builder leaves an empty scene, because the old one is
                // already destroyed; Unity instead logs an error and keeps the current scene.
                if (Scenes.TryGetValue(scene, out Action build)) build();
            }
            finally
            {
                building = false;
            }
            List<MonoBehaviour> created = toWake.ToList();
            toWake.Clear();
            foreach (MonoBehaviour b in created) Wake(b);
        }

        /// <summary>Also starts what the Start calls create, before any Update.</summary>
        static void RunStarts()
        {
            toStart.RemoveAll(b => b.destroyed);
            MonoBehaviour next;
            while ((next = toStart.Find(b => b.isActiveAndEnabled)) != null)
            {
                toStart.Remove(next);
                next.started = true;
                Call(next, "Start");
            }
        }

        static IEnumerable<MonoBehaviour> Behaviours() => Scripts(roots.ToList().SelectMany(Tree));

        static List<MonoBehaviour> Scripts(IEnumerable<GameObject> objects) => objects.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

        internal static IEnumerable<GameObject> Ancestors(GameObject go) => go.transform.parent == null ? new[] { go } : new[] { go }.Concat(Ancestors(go.transform.parent.gameObject));

        /// <summary>The object and all below it, depth first.</summary>
        public static IEnumerable<GameObject> Tree(GameObject go) => new[] { go }.Concat(go.transform.children.ToList().SelectMany(c => Tree(c.gameObject)));

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        static void Call(MonoBehaviour b, string name)
        {
            Type type = b.GetType();
            if (!methods.TryGetValue((type, name), out MethodInfo m))
            {
                for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                methods[(type, name)] = m;
            }
            if (m == null) return;
            try
            {
                // A Start written as an IEnumerator only has its enumerator created and dropped
                // here, so its body never runs; Unity runs such a Start as a coroutine.
                m.Invoke(b, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        internal static void Added(Component c)
        {
            if (c is MonoBehaviour b)
            {
                if (building) toWake.Add(b);
                else if (c.gameObject.activeInHierarchy) Wake(b);
            }
        }

        static void Wake(MonoBehaviour b)
        {
            if (b.destroyed || !b.gameObject.activeInHierarchy) return;
            if (!b.awoken)
            {
                b.awoken = true;
                toStart.Add(b);
                Call(b, "Awake");
            }
            if (b.enabled && !b.enabledCalled && b.gameObject.activeInHierarchy)
            {
                b.enabledCalled = true;
                Call(b, "OnEnable");
            }
        }

        static void Disable(MonoBehaviour b)
        {
            StopCoroutines(b);
            if (!b.enabledCalled) return;
            b.enabledCalled = false;
            Call(b, "OnDisable");
        }

        internal static void ActivationChanged(GameObject go, bool wasActive)
        {
            bool now = go.activeInHierarchy;
            if (building || now == wasActive) return;
            foreach (MonoBehaviour b in Scripts(Tree(go).Where(g => g.activeInHierarchy == now)))
                if (now) Wake(b); else Disable(b);
        }

        internal static void Attach(GameObject go, Transform parent)
        {
            go.transform.parentTransform?.children.Remove(go.transform);
            roots.Remove(go);
            go.transform.parentTransform = parent;
            if (parent == null) roots.Add(go);
            else parent.children.Add(go.transform);
        }

        internal static Object FindObjectOfType(Type type) =>
            roots.ToList().SelectMany(Tree).Where(g => g.activeInHierarchy).SelectMany(g => g.components).FirstOrDefault(c => !c.destroyed && type.IsInstanceOfType(c));

        internal static void Destroy(Object obj)
        {
            if (obj) toDestroy.Add(obj);
        }

        static void DestroyNow(Object obj)
        {
            if (!obj) return;
            if (obj is Component c)
            {
                if (c is MonoBehaviour b)
                {
                    Disable(b);
                    if (b.awoken) Call(b, "OnDestroy");
                }
                c.destroyed = true;
                c.gameObject.components.Remove(c);
                return;
            }
            GameObject go = (GameObject)obj;
            List<GameObject> tree = Tree(go).ToList();
            List<MonoBehaviour> scripts = Scripts(tree);
            scripts.ForEach(Disable);
            foreach (MonoBehaviour b in scripts.Where(b => b.awoken)) Call(b, "OnDestroy");
            go.transform.parentTransform?.children.Remove(go.transform);
            roots.Remove(go);
            foreach (GameObject g in tree)
            {
                g.destroyed = true;
                g.components.ForEach(x => x.destroyed = true);
            }
        }

        // Coroutines

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = owner };
            c.stack.Push(routine);
            coroutines.Add(c);
            Step(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine c in coroutines.Where(c => c.owner == owner)) c.done = true;
        }

        static void Step(Coroutine c)
        {
            c.endOfFrame = false;
            c.until = null;
            c.resumeAt = 0;
            c.frame = frameCount;
            while (!c.done)
            {
                IEnumerator top = c.stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    c.done = true;
                    return;
                }
                if (!more)
                {
                    c.stack.Pop();
                    c.done = c.stack.Count == 0;
                    continue;
                }
                switch (top.Current)
                {
                    case IEnumerator nested:
                        c.stack.Push(nested);
                        continue;
                    case WaitForSeconds wait:
                        c.resumeAt = time + wait.seconds;
                        return;
                    case WaitForEndOfFrame _:
                        c.endOfFrame = true;
                        return;
                    case Coroutine other when !other.done:
                        c.until = () => other.done;
                        return;
                    case AsyncOperation op when !op.isDone:
                        c.until = () => op.isDone;
                        return;
                    case Coroutine _:
                    case AsyncOperation _:
                        continue;
                    default:
                        return;
                }
            }
        }

        // Instantiate: clones the hierarchy, mapping references inside it to their clones.

        internal static Dictionary<Object, Object> Clone(GameObject source, Transform parent)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject clone = CloneTree(source, map);
            clone.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map.Where(p => p.Key is Component).ToList())
                CopyFields(pair.Key, pair.Value, pair.Key.GetType(), map);
            Attach(clone, parent);
            foreach (MonoBehaviour b in Scripts(Tree(clone)))
            {
                if (building) toWake.Add(b); else Wake(b);
            }
            return map;
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name, false) { active = source.active };
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components.Skip(1))
            {
                Component n = (Component)Activator.CreateInstance(c.GetType());
                n.go = copy;
                copy.components.Add(n);
                map[c] = n;
            }
            foreach (Transform child in source.transform.children)
            {
                GameObject childCopy = CloneTree(child.gameObject, map);
                childCopy.transform.parentTransform = copy.transform;
                copy.transform.children.Add(childCopy.transform);
            }
            return copy;
        }

        // As Unity serializes them: an engine object's own state, a script's public and
        // [SerializeField] fields; runtime-only fields keep their initial values.
        static void CopyFields(object from, object to, Type type, Dictionary<Object, Object> map)
        {
            for (Type t = type; t != typeof(Component) && t != typeof(object); t = t.BaseType)
            {
                bool engineType = t.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsNotSerialized || !(engineType || f.IsPublic || f.IsDefined(typeof(SerializeField)))) continue;
                    f.SetValue(to, Map(f.GetValue(from), map));
                }
            }
        }

        static object Map(object value, Dictionary<Object, Object> map)
        {
            switch (value)
            {
                case null:
                    return null;
                case Object o:
                    return map.TryGetValue(o, out Object mapped) ? mapped : o;
                // UnityEvent fields come out as new, empty events, so listeners set in the
                // inspector are missing on the clone; Unity's Instantiate copies them.
                case Events.UnityEventBase _:
                    return Activator.CreateInstance(value.GetType());
                case Array array:
                    Array newArray = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
                    for (int i = 0; i < array.Length; i++) newArray.SetValue(Map(array.GetValue(i), map), i);
                    return newArray;
                case IList list when value.GetType().IsGenericType:
                    IList newList = (IList)Activator.CreateInstance(value.GetType());
                    foreach (object item in list) newList.Add(Map(item, map));
                    return newList;
            }
            Type type = value.GetType();
            // A field whose class lacks [Serializable] keeps the very same object in source and
            // clone here; Unity leaves such a field unserialized, so the clone has its initial
            // value.
            if (type.IsValueType || type == typeof(string) || !type.IsSerializable) return value;
            object copy = Activator.CreateInstance(type);
            CopyFields(value, copy, type, map);
            return copy;
        }
    }
}
