// Stand-in for Unity's player loop: the host's and the tests' entry for running frames, pausing and resetting.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity's loop, only Start, Update, LateUpdate and OnApplicationPause are sent to
    /// scripts, with no FixedUpdate, physics step, OnEnable or OnDisable.
    /// </summary>
    public static class Player
    {
        internal sealed class Pending
        {
            public MonoBehaviour owner;
            public MethodInfo method;
            public Object target;
            public double due;
        }

        static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Pending> invokes = new List<Pending>();
        static readonly List<Pending> destroys = new List<Pending>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

        // Raised once a frame after Update, the due Invokes and coroutines, before LateUpdate.
        public static event Action onUpdate;

        // One frame: time, Start, Update, Invokes, coroutines, onUpdate, LateUpdate, end-of-frame coroutines, Destroys.
        public static void Frame()
        {
            Time.Advance();
            MonoBehaviour[] all = behaviours.ToArray();
            foreach (MonoBehaviour b in all)
            {
                if (b.destroyed || b.started || !b.awoken || !b.enabled || !b.gameObject.activeInHierarchy) continue;
                b.started = true;
                MethodInfo start = FindMethod(b.GetType(), "Start", 0);
                IEnumerator routine = start == null ? null : Call(b, start, null) as IEnumerator;
                if (routine != null) b.StartCoroutine(routine);
            }
            Send(all, "Update");
            RunInvokes();
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.owner.destroyed) co.done = true;
                if (!co.done && co.Ready) co.Step();
            }
            RaiseOnUpdate();
            Send(all, "LateUpdate");
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.owner.destroyed) co.done = true;
                if (co.done || !co.endOfFrame) continue;
                co.endOfFrame = false;
                co.Step();
            }
            foreach (Pending p in destroys.ToArray())
            {
                if (p.due > Time.timeExact + 1e-6) continue;
                destroys.Remove(p);
                Object.DestroyImmediate(p.target);
            }
            Compact();
        }

        // Runs frames until that much game time has passed; a frame at time scale 0 counts as 1/60 s.
        public static void Run(float seconds)
        {
            double elapsed = 0;
            while (elapsed < seconds - 1e-6)
            {
                Frame();
                elapsed += Time.deltaTime > 0f ? Time.deltaTime : Time.FrameSeconds;
            }
        }

        // The app goes to the background (true) or comes back (false).
        public static void Pause(bool paused)
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
            {
                if (b.destroyed) continue;
                MethodInfo m = FindMethod(b.GetType(), "OnApplicationPause", 1);
                if (m != null) Call(b, m, new object[] { paused });
            }
        }

        // Destroys every object and starts time again from zero.
        public static void Reset()
        {
            DestroyAll();
            Time.Reset();
        }

        internal static void DestroyAll()
        {
            foreach (GameObject root in Roots()) Object.DestroyImmediate(root);
            objects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            invokes.Clear();
            destroys.Clear();
        }

        internal static void Register(GameObject go) { objects.Add(go); }

        // Live root objects in creation order.
        internal static List<GameObject> Roots()
        {
            List<GameObject> roots = new List<GameObject>();
            foreach (GameObject go in objects)
            {
                if (!go.destroyed && (object)go.transform.parent == null) roots.Add(go);
            }
            return roots;
        }

        internal static void ScheduleDestroy(Object obj, float t)
        {
            destroys.Add(new Pending { target = obj, due = Time.timeExact + t });
        }

        // After an object's own flag or its parent changed: wake what became active, stop what went inactive.
        internal static void ActiveChanged(GameObject go, bool was)
        {
            bool now = go.activeInHierarchy;
            if (!was && now)
            {
                AwakeTree(go);
            }
            else if (was && !now)
            {
                HashSet<GameObject> tree = new HashSet<GameObject>();
                foreach (Transform t in go.GetComponentsInChildren<Transform>(true)) tree.Add(t.gameObject);
                foreach (Coroutine co in coroutines)
                {
                    if (tree.Contains(co.owner.gameObject)) co.done = true;
                }
                invokes.RemoveAll(p => tree.Contains(p.owner.gameObject));
            }
        }

        // Parent before children, each object's components in the order they were added.
        static void AwakeTree(GameObject go)
        {
            if (go.destroyed || !go.activeInHierarchy) return;
            foreach (Component c in go.components.ToArray())
            {
                if (!c.destroyed && go.activeInHierarchy) Awaken(c);
            }
            foreach (Transform child in go.transform.children.ToArray()) AwakeTree(child.gameObject);
        }

        internal static void Awaken(Component c)
        {
            if (c.awoken) return;
            c.awoken = true;
            SceneData.Fill(c);
            MethodInfo awake = c is MonoBehaviour ? FindMethod(c.GetType(), "Awake", 0) : null;
            if (awake != null) Call(c, awake, null);
        }

        // A Unity message or an Invoke target: private or public, on the script's class or its bases below MonoBehaviour.
        internal static MethodInfo FindMethod(Type type, string name, int parameters)
        {
            (Type, string, int) key = (type, name, parameters);
            MethodInfo found;
            if (methods.TryGetValue(key, out found)) return found;
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(flags))
                {
                    ParameterInfo[] ps = m.GetParameters();
                    if (m.Name != name || ps.Length != parameters) continue;
                    if (parameters == 1 && ps[0].ParameterType != typeof(bool)) continue;
                    found = m;
                    break;
                }
            }
            methods[key] = found;
            return found;
        }

        // Like Unity, an exception in one script is printed and the loop goes on.
        internal static object Call(Component target, MethodInfo m, object[] args)
        {
            try
            {
                return m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                return null;
            }
        }

        static void Send(MonoBehaviour[] all, string message)
        {
            foreach (MonoBehaviour b in all)
            {
                MethodInfo m = FindMethod(b.GetType(), message, 0);
                if (m == null || b.destroyed || !b.started || !b.enabled || !b.gameObject.activeInHierarchy) continue;
                Call(b, m, null);
            }
        }

        static void RunInvokes()
        {
            List<Pending> due = invokes.FindAll(p => p.due <= Time.timeExact + 1e-6);
            due.Sort((a, b) => a.due.CompareTo(b.due));
            foreach (Pending p in due)
            {
                int index = invokes.IndexOf(p);
                if (index < 0) continue; // cancelled by an earlier call
                invokes.RemoveAt(index);
                if (!p.owner.destroyed) Call(p.owner, p.method, null);
            }
        }

        static void RaiseOnUpdate()
        {
            if (onUpdate == null) return;
            foreach (Action handler in onUpdate.GetInvocationList())
            {
                try
                {
                    handler();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }

        static void Compact()
        {
            objects.RemoveAll(go => go.destroyed);
            behaviours.RemoveAll(b => b.destroyed);
            coroutines.RemoveAll(co => co.done);
            invokes.RemoveAll(p => p.owner.destroyed);
        }
    }
}
