// Stand-in for the Unity player loop: the host's side (the example or a test) calls RunFrame once
// a frame. It also carries out the lifecycle rules the scripts rely on (Awake, Update, OnDisable,
// OnDestroy), Instantiate's copy of an object tree, and the loader's setting of serialized fields.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Object> pendingDestroys = new List<Object>();
        static readonly List<(int frame, Action resume)> frameWaits = new List<(int, Action)>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>
        /// Plays one frame: advances Time, runs Update on every enabled behaviour of every object
        /// active in the hierarchy, resumes the frame waits that are due, then carries out the
        /// pending destroys.
        /// </summary>
        public static void RunFrame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.frameCount++;
            foreach (var g in objects.ToArray())
            {
                foreach (var b in g.components.OfType<MonoBehaviour>().ToArray())
                {
                    // Only Update is sent each frame. Unity's player loop also has FixedUpdate and
                    // LateUpdate passes, and there are none here.
                    if (b && b.enabled && g.activeInHierarchy) send(b, "Update");
                }
            }
            var due = frameWaits.Where(w => w.frame <= Time.frameCount).ToArray();
            frameWaits.RemoveAll(w => w.frame <= Time.frameCount);
            foreach (var w in due) w.resume();
            var destroys = pendingDestroys.ToArray();
            pendingDestroys.Clear();
            foreach (var o in destroys) destroyNow(o);
        }

        /// <summary>Sets a public or [SerializeField] field, as Unity's loader does from an asset.</summary>
        public static void SetSerializedField(Object target, string field, object value)
        {
            var f = target.GetType().GetField(field, Members);
            if (f == null || !isSerialized(f)) throw new ArgumentException(field + " is not a serialized field");
            f.SetValue(target, value);
        }

        internal static void afterFrames(int frames, Action resume) => frameWaits.Add((Time.frameCount + frames, resume));

        static bool isSerialized(FieldInfo f) => !f.IsInitOnly
            && (f.IsPublic || f.IsDefined(typeof(SerializeField)));

        static void send(MonoBehaviour b, string message)
        {
            var key = (b.GetType(), message);
            if (!messages.TryGetValue(key, out var method))
            {
                for (var t = key.Item1; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    method = t.GetMethod(message, Members | BindingFlags.DeclaredOnly, Type.EmptyTypes);
                }
                messages[key] = method;
            }
            if (method != null) ((Action)method.CreateDelegate(typeof(Action), b))();
        }

        /// <summary>The object and its descendants that are active in the hierarchy below it.</summary>
        static IEnumerable<GameObject> activeTree(GameObject g) => new[] { g }.Concat(
            g.transform.children.Where(c => c.gameObject.activeSelf).SelectMany(c => activeTree(c.gameObject)));

        static IEnumerable<GameObject> tree(GameObject g) => new[] { g }.Concat(
            g.transform.children.SelectMany(c => tree(c.gameObject)));

        internal static void awaken(GameObject g)
        {
            foreach (var o in activeTree(g).ToArray())
            {
                foreach (var b in o.components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToArray())
                {
                    b.awoken = true;
                    send(b, "Awake");
                }
            }
        }

        internal static void disable(GameObject g)
        {
            foreach (var o in activeTree(g).ToArray())
            {
                foreach (var b in o.components.OfType<MonoBehaviour>().Where(b => b.awoken && b.enabled).ToArray()) send(b, "OnDisable");
            }
        }

        internal static void destroyLater(Object o)
        {
            if (o && !pendingDestroys.Contains(o)) pendingDestroys.Add(o);
        }

        static void destroyNow(Object o)
        {
            if (!o) return;
            if (o is GameObject g)
            {
                if (g.activeInHierarchy) disable(g);
                var all = tree(g).ToArray();
                foreach (var b in all.SelectMany(x => x.components.OfType<MonoBehaviour>()).Where(b => b.awoken)) send(b, "OnDestroy");
                foreach (var x in all)
                {
                    x.destroyed = true;
                    x.components.ForEach(c => c.destroyed = true);
                    objects.Remove(x);
                }
                g.transform.SetParent(null);
            }
            else if (o is Component c && !(c is Transform))
            {
                if (c is MonoBehaviour b && b.awoken)
                {
                    if (b.enabled && b.gameObject.activeInHierarchy) send(b, "OnDisable");
                    send(b, "OnDestroy");
                }
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
        }

        internal static T instantiate<T>(T original) where T : Object
        {
            var source = original is Component oc ? oc.gameObject : (GameObject)(Object)original;
            var copies = new Dictionary<Object, Object>();
            var root = copyTree(source, null, copies);
            foreach (var pair in copies.Where(p => p.Key is Component))
            {
                for (var t = pair.Key.GetType(); t != typeof(Object); t = t.BaseType)
                {
                    foreach (var f in t.GetFields(Members | BindingFlags.DeclaredOnly).Where(isSerialized))
                    {
                        f.SetValue(pair.Value, copyValue(f.GetValue(pair.Key), copies));
                    }
                }
            }
            root.name = source.name + "(Clone)";
            root.transform.position = source.transform.position;
            if (root.activeInHierarchy) awaken(root);
            return (T)copies[original];
        }

        static GameObject copyTree(GameObject source, Transform parent, Dictionary<Object, Object> copies)
        {
            var copy = new GameObject(source.name);
            copy.transform.SetParent(parent);
            copies[source] = copy;
            copies[source.transform] = copy.transform;
            foreach (var c in source.components.Where(c => !(c is Transform)))
            {
                var cc = (Component)Activator.CreateInstance(c.GetType(), true);
                cc.gameObject = copy;
                copy.components.Add(cc);
                copies[c] = cc;
            }
            foreach (var child in source.transform.children) copyTree(child.gameObject, copy.transform, copies);
            if (!source.activeSelf) copy.SetActive(false);
            return copy;
        }

        /// <summary>References into the copied tree point at the copy; other values are kept.</summary>
        static object copyValue(object value, Dictionary<Object, Object> copies)
        {
            if (value is Object o) return copies.TryGetValue(o, out var copy) ? copy : o;
            // A List<T> or an object of a plain serializable class is returned as it is, so the
            // original and the copy share it. Unity's Instantiate gives the copy its own.
            if (!(value is Array a)) return value;
            var array = (Array)a.Clone();
            for (int i = 0; i < array.Length; i++) array.SetValue(copyValue(array.GetValue(i), copies), i);
            return array;
        }
    }
}
