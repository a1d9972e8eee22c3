// The stand-in engine's host side: the part the Unity player does (scene loads, the frame loop, input, messages).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>Builds scene NAME's objects; returns false for an unknown scene.</summary>
        public static Func<string, bool> SceneBuilder;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<MonoBehaviour> unawoken = new List<MonoBehaviour>();
        internal static readonly List<MonoBehaviour> unstarted = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<(Type, string, Type), MethodInfo> methods = new Dictionary<(Type, string, Type), MethodInfo>();
        internal static string activeScene = "";
        internal static bool building;
        internal static int frameCount, tapFrame = -1;
        internal static double time;
        internal static Vector3 mousePosition;
        static string pendingScene;
        static bool tapPending;
        static Vector3 tapPoint;

        /// <summary>Every live object.</summary>
        public static IEnumerable<GameObject> Objects { get { return Live(); } }

        /// <summary>Immediate load, as at player start: the old scene's objects not kept go, the builder makes the new one, Awake runs.</summary>
        public static void LoadScene(string name)
        {
            var before = new HashSet<GameObject>(objects);
            foreach (GameObject g in before) if (!g.transform.root.gameObject.keep) g.hidden = true;
            string previous = activeScene;
            activeScene = name;
            building = true;
            bool ok = false;
            try { ok = SceneBuilder != null && SceneBuilder(name); }
            finally
            {
                building = false;
                if (!ok)
                {
                    foreach (GameObject g in objects.ToArray()) if (!before.Contains(g) && g.transform.parent == null) DestroyNow(g);
                    foreach (GameObject g in before) g.hidden = false;
                    activeScene = previous;
                }
            }
            if (!ok)
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings or the AssetBundle has not been loaded.");
                return;
            }
            foreach (GameObject g in before) if (g.hidden && !g.destroyed && g.transform.parent == null) DestroyNow(g);
            RunAwakes(null);
        }

        /// <summary>Runs one frame: scene load, Awake/Start, input, FixedUpdate, Update, coroutines, LateUpdate.</summary>
        public static void Frame()
        {
            LoadPending();
            frameCount++;
            // Time moves a fixed 1/60 second per frame, so frame 90 reads as 1.5 seconds, whereas
            // Unity's Time.time follows the real length of each frame.
            time = frameCount / 60.0;
            RunAwakes(null);
            RunStarts();
            if (tapPending)
            {
                tapPending = false;
                tapFrame = frameCount;
                mousePosition = tapPoint;
                MouseMessages(tapPoint);
            }
            // FixedUpdate runs exactly once per frame here, whereas Unity runs it zero or more
            // times a frame to keep its own fixed timestep.
            Broadcast("FixedUpdate");
            Broadcast("Update");
            foreach (Coroutine c in coroutines.ToArray())
                if (!c.done && c.waitingOn == null && c.yieldFrame < frameCount && time + 1e-6 >= c.resumeTime) Step(c);
            Broadcast("LateUpdate");
            LoadPending();
        }

        /// <summary>Runs frames for that much game time.</summary>
        public static void Run(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds * 60.0 - 1e-6);
            for (int i = 0; i < frames; i++) Frame();
        }

        /// <summary>The next Frame has mouse button 0 down at that point, with OnMouseDown/OnMouseUp to the topmost object under it.</summary>
        public static void Tap(Vector3 screenPoint) { tapPending = true; tapPoint = screenPoint; }

        /// <summary>a and b meet: OnTriggerEnter(other collider) when either collider isTrigger, else OnCollisionEnter(Collision).</summary>
        public static void Touch(GameObject a, GameObject b)
        {
            Collider ca = a.GetComponent<Collider>(), cb = b.GetComponent<Collider>();
            // Unlike Unity, neither object needs a Rigidbody for these messages to be sent.
            if ((ca != null && ca.isTrigger) || (cb != null && cb.isTrigger))
            {
                SendTo(a, "OnTriggerEnter", cb, typeof(Collider));
                SendTo(b, "OnTriggerEnter", ca, typeof(Collider));
            }
            else
            {
                SendTo(a, "OnCollisionEnter", new Collision(b, cb), typeof(Collision));
                SendTo(b, "OnCollisionEnter", new Collision(a, ca), typeof(Collision));
            }
        }

        /// <summary>OnApplicationPause(pause) to every active behaviour.</summary>
        public static void Pause(bool pause)
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (!b.destroyed && b.isActiveAndEnabled) Send(b, "OnApplicationPause", pause, typeof(bool));
        }

        /// <summary>Destroys everything (kept ones too), time to 0, no scene: for tests.</summary>
        public static void Reset()
        {
            foreach (GameObject g in objects.ToArray()) if (!g.destroyed) DestroyNow(g);
            objects.Clear(); behaviours.Clear(); unawoken.Clear(); unstarted.Clear(); coroutines.Clear();
            activeScene = "";
            pendingScene = null;
            building = tapPending = false;
            frameCount = 0;
            tapFrame = -1;
            time = 0;
            mousePosition = Vector3.zero;
        }

        // ---- inside the engine ----

        internal static List<GameObject> Live()
        {
            var list = new List<GameObject>();
            foreach (GameObject g in objects) if (!g.hidden) list.Add(g);
            return list;
        }

        internal static void RequestLoad(string name) { pendingScene = name; }

        static void LoadPending()
        {
            if (pendingScene == null) return;
            string name = pendingScene;
            pendingScene = null;
            LoadScene(name);
        }

        internal static void Added(MonoBehaviour b) { behaviours.Add(b); unawoken.Add(b); }

        // Awake for new behaviours whose object is active (under one transform, or anywhere).
        internal static void RunAwakes(Transform under)
        {
            foreach (MonoBehaviour b in unawoken.ToArray())
            {
                if (b.destroyed) { unawoken.Remove(b); continue; }
                if (b.awoken || !b.gameObject.activeInHierarchy || (under != null && !b.transform.IsChildOf(under))) continue;
                unawoken.Remove(b);
                b.awoken = true;
                unstarted.Add(b);
                Send(b, "Awake");
            }
        }

        static void RunStarts()
        {
            foreach (MonoBehaviour b in unstarted.ToArray())
            {
                if (b.destroyed) { unstarted.Remove(b); continue; }
                if (b.started || !b.isActiveAndEnabled) continue;
                unstarted.Remove(b);
                b.started = true;
                if (Send(b, "Start") is IEnumerator routine) b.StartCoroutine(routine);
            }
        }

        static void Broadcast(string message)
        {
            foreach (MonoBehaviour b in behaviours.ToArray())
                if (b.started && !b.destroyed && b.isActiveAndEnabled) Send(b, message);
        }

        /// <summary>What a tap at the screen point reaches: the topmost 2D collider, else the nearest 3D one.</summary>
        public static GameObject Hit(Vector3 point)
        {
            Collider2D hit2d = Physics2D.OverlapPoint(point);
            if (hit2d != null) return hit2d.gameObject;
            Camera cam = Camera.main;
            Ray ray = cam != null ? cam.ScreenPointToRay(point) : new Ray(point, new Vector3(0, 0, 1));
            return Physics.Raycast(ray, out RaycastHit hit, Mathf.Infinity) ? hit.collider.gameObject : null;
        }

        static void MouseMessages(Vector3 point)
        {
            GameObject target = Hit(point);
            if (target == null) return;
            // Down and up go out in the same frame as one tap, whereas Unity sends OnMouseUp on
            // the frame the button is released and also sends OnMouseUpAsButton.
            SendTo(target, "OnMouseDown");
            SendTo(target, "OnMouseUp");
        }

        internal static void SendTo(GameObject g, string message, object arg = null, Type argType = null)
        {
            foreach (Component c in g.components.ToArray())
                if (c is MonoBehaviour b && !b.destroyed && b.isActiveAndEnabled) Send(b, message, arg, argType);
        }

        // Calls the message on the runtime type or a base type, private ones included; logs what it throws.
        internal static object Send(MonoBehaviour b, string message, object arg = null, Type argType = null)
        {
            var key = (b.GetType(), message, argType);
            if (!methods.TryGetValue(key, out MethodInfo m))
            {
                Type[] args = argType == null ? Type.EmptyTypes : new[] { argType };
                for (Type t = b.GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, args, null);
                methods[key] = m;
            }
            if (m == null) return null;
            try { return m.Invoke(b, argType == null ? null : new[] { arg }); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
        }

        // Runs a coroutine to its next yield and notes what it waits for.
        internal static void Step(Coroutine c)
        {
            object y;
            try
            {
                bool more = c.routine.MoveNext();
                if (c.done) return;
                if (!more) { Finish(c); return; }
                y = c.routine.Current;
            }
            catch (Exception e) { Debug.LogException(e); Stop(c); return; }
            c.yieldFrame = frameCount;
            c.resumeTime = y is WaitForSeconds w ? time + w.seconds : 0;
            c.waitingOn = null;
            if (y is IEnumerator nested) y = c.owner.StartCoroutine(nested);
            if (y is Coroutine inner && !inner.done) { c.waitingOn = inner; inner.waiters.Add(c); }
        }

        // A finished coroutine resumes at once those that waited on it.
        static void Finish(Coroutine c)
        {
            Stop(c);
            foreach (Coroutine w in c.waiters.ToArray())
                if (!w.done && w.waitingOn == c) { w.waitingOn = null; Step(w); }
        }

        internal static void Stop(Coroutine c)
        {
            c.done = true;
            c.owner.coroutines.Remove(c);
            coroutines.Remove(c);
        }

        internal static void StopCoroutinesUnder(Transform t)
        {
            foreach (Component c in t.gameObject.components) if (c is MonoBehaviour b) b.StopAllCoroutines();
            foreach (Transform child in t.Children) StopCoroutinesUnder(child);
        }

        static void DestroyNow(GameObject g)
        {
            foreach (Transform child in g.transform.Children.ToArray()) DestroyNow(child.gameObject);
            foreach (Component c in g.components) Gone(c);
            g.transform.Detach();
            objects.Remove(g);
            g.destroyed = true;
        }

        static void Gone(Component c)
        {
            if (c is MonoBehaviour b)
            {
                if (b.awoken) Send(b, "OnDestroy");
                b.StopAllCoroutines();
                behaviours.Remove(b);
                unawoken.Remove(b);
                unstarted.Remove(b);
            }
            c.destroyed = true;
        }
    }
}
