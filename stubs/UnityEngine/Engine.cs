// A stand-in for the Unity engine: the player loop. The host calls Engine.Frame once per frame;
// messages (Awake, OnEnable, Start, FixedUpdate, Update, OnDisable, OnDestroy) are
// found by name, coroutines are stepped after Update, destruction and scene loads end the frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        private static readonly List<GameObject> roots = new List<GameObject>();
        private static readonly List<Behaviour> behaviours = new List<Behaviour>();
        private static readonly List<Object> destroyQueue = new List<Object>();
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        private static string pendingScene;
        private static AsyncOperation pendingOperation;
        private static float fixedAccumulator;

        /// <summary>Registers a scene under its name: build creates its root objects.</summary>
        public static void RegisterScene(string sceneName, Action build)
        {
            scenes[sceneName] = build;
        }

        /// <summary>Runs one frame of deltaTime seconds.</summary>
        public static void Frame(float deltaTime)
        {
            Time.frameCount++;
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            Input.BeginFrame();

            foreach (Behaviour b in Live())
            {
                if (!b.startCalled && b.awakeCalled && b.isActiveAndEnabled)
                {
                    b.startCalled = true;
                    Call(b, "Start");
                }
            }

            fixedAccumulator += deltaTime;
            // Catch-up has no cap in this stub: Unity clamps a frame's time to
            // Time.maximumDeltaTime before running fixed steps, while here a long deltaTime runs
            // every step it owes.
            while (fixedAccumulator >= Time.fixedDeltaTime)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                foreach (Behaviour b in Live())
                    if (b.startCalled && b.isActiveAndEnabled)
                        Call(b, "FixedUpdate");
                foreach (Behaviour b in Live())
                    if (b is Rigidbody2D rb && b.gameObject.activeInHierarchy)
                        rb.Simulate(Time.fixedDeltaTime);
            }

            foreach (Behaviour b in Live())
                if (b.startCalled && b.isActiveAndEnabled)
                    Call(b, "Update");

            foreach (Behaviour b in Live())
            {
                if (b is MonoBehaviour mb && mb.coroutines.Count > 0 && mb.gameObject.activeInHierarchy)
                    foreach (Coroutine c in mb.coroutines.ToArray())
                        if (c.startFrame < Time.frameCount)
                            Step(c);
            }

            FlushDestroyQueue();
            Input.EndFrame();

            if (pendingScene != null)
            {
                string sceneName = pendingScene;
                AsyncOperation op = pendingOperation;
                pendingScene = null;
                pendingOperation = null;
                LoadNow(sceneName);
                if (op != null)
                    op.isDone = true;
            }
        }

        /// <summary>Destroys every object, clears the asset cache and the clock: a fresh start.</summary>
        public static void Reset()
        {
            foreach (GameObject go in roots.ToArray())
                DestroyNow(go);
            roots.Clear();
            behaviours.Clear();
            destroyQueue.Clear();
            pendingScene = null;
            pendingOperation = null;
            fixedAccumulator = 0;
            Time.time = 0;
            Time.frameCount = 0;
            Input.Clear();
            Resources.ClearCache();
            EventSystems.EventSystem.current = null;
            Camera.main = null;
        }

        internal static void RequestScene(string sceneName, AsyncOperation op)
        {
            if (!scenes.ContainsKey(sceneName))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            pendingScene = sceneName;
            pendingOperation = op;
        }

        private static void LoadNow(string sceneName)
        {
            foreach (GameObject go in roots.ToArray())
                if (!go.keepOnLoad)
                    DestroyNow(go);
            scenes[sceneName]();
        }

        private static List<Behaviour> Live()
        {
            List<Behaviour> list = new List<Behaviour>(behaviours.Count);
            foreach (Behaviour b in behaviours)
                if (!b.destroyed && b.gameObject.inScene)
                    list.Add(b);
            return list;
        }

        internal static IEnumerable<GameObject> AllSceneObjects()
        {
            List<GameObject> all = new List<GameObject>();
            foreach (GameObject r in roots.ToArray())
                Collect(r, all);
            return all;
        }

        private static void Collect(GameObject go, List<GameObject> all)
        {
            all.Add(go);
            foreach (Transform t in go.transform.children.ToArray())
                Collect(t.gameObject, all);
        }

        internal static void AddRoot(GameObject go)
        {
            if (!roots.Contains(go))
                roots.Add(go);
        }

        internal static void RemoveRoot(GameObject go)
        {
            roots.Remove(go);
        }

        internal static void Register(Behaviour b)
        {
            behaviours.Add(b);
        }

        internal static void MarkInScene(GameObject go)
        {
            go.inScene = true;
            foreach (Transform t in go.transform.children)
                MarkInScene(t.gameObject);
        }

        /// <summary>Awake, then OnEnable when the component is enabled.</summary>
        internal static void Awaken(Component c)
        {
            if (!(c is Behaviour b) || b.awakeCalled || b.destroyed)
                return;
            b.awakeCalled = true;
            Call(b, "Awake");
            if (b.isEnabled && !b.destroyed && b.gameObject.activeInHierarchy)
                CallEnable(b);
        }

        internal static void CallEnable(Behaviour b)
        {
            b.enableCalled = true;
            Call(b, "OnEnable");
        }

        internal static void CallDisable(Behaviour b)
        {
            b.enableCalled = false;
            Call(b, "OnDisable");
        }

        /// <summary>The object became active in the hierarchy: wake or enable its tree.</summary>
        internal static void SendEnable(GameObject go)
        {
            if (!go.inScene || !go.activeInHierarchy)
                return;
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is Behaviour b) || b.destroyed)
                    continue;
                if (!b.awakeCalled)
                    Awaken(b);
                else if (b.isEnabled && !b.enableCalled)
                    CallEnable(b);
            }
            foreach (Transform t in go.transform.children.ToArray())
                if (t.gameObject.activeSelf)
                    SendEnable(t.gameObject);
        }

        /// <summary>The object is leaving the hierarchy's active part: disable its tree, stop coroutines.</summary>
        internal static void SendDisable(GameObject go)
        {
            if (!go.inScene)
                return;
            foreach (Component c in go.components.ToArray())
            {
                if (!(c is Behaviour b))
                    continue;
                if (b.enableCalled)
                    CallDisable(b);
                if (b is MonoBehaviour mb)
                    mb.StopAllCoroutines();
            }
            foreach (Transform t in go.transform.children.ToArray())
                if (t.gameObject.activeSelf)
                    SendDisable(t.gameObject);
        }

        internal static void QueueDestroy(Object obj)
        {
            if (!destroyQueue.Contains(obj))
                destroyQueue.Add(obj);
        }

        private static void FlushDestroyQueue()
        {
            while (destroyQueue.Count > 0)
            {
                Object[] batch = destroyQueue.ToArray();
                destroyQueue.Clear();
                foreach (Object o in batch)
                    if (!o.destroyed)
                        DestroyNow(o);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy)
                    SendDisable(go);
                DestroyTree(go);
                go.transform.DetachFromParent();
                roots.Remove(go);
            }
            else if (obj is Component c)
            {
                if (c is Behaviour b)
                {
                    if (b.enableCalled)
                        CallDisable(b);
                    if (b.awakeCalled)
                        Call(b, "OnDestroy");
                    if (b is MonoBehaviour mb)
                        mb.StopAllCoroutines();
                    behaviours.Remove(b);
                }
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else
                obj.destroyed = true;
        }

        private static void DestroyTree(GameObject go)
        {
            foreach (Transform t in go.transform.children.ToArray())
                DestroyTree(t.gameObject);
            foreach (Component c in go.components.ToArray())
            {
                if (c is Behaviour b)
                {
                    if (b.awakeCalled && go.inScene)
                        Call(b, "OnDestroy");
                    if (b is MonoBehaviour mb)
                        mb.StopAllCoroutines();
                    behaviours.Remove(b);
                }
                c.destroyed = true;
            }
            go.destroyed = true;
        }

        /// <summary>Calls a message method by name (private too); an exception is logged, as Unity does.</summary>
        internal static void Call(Behaviour b, string message)
        {
            MethodInfo m = FindMethod(b.GetType(), message);
            if (m == null)
                return;
            try
            {
                object result = m.Invoke(b, null);
                if (result is IEnumerator routine && b is MonoBehaviour mb)
                    mb.StartCoroutine(routine);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        private static MethodInfo FindMethod(Type type, string message)
        {
            if (methods.TryGetValue((type, message), out MethodInfo found))
                return found;
            MethodInfo m = null;
            for (Type t = type; t != null && t != typeof(Behaviour) && m == null; t = t.BaseType)
                m = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            methods[(type, message)] = m;
            return m;
        }

        /// <summary>Runs a coroutine until its next yield: null or a number waits a frame,
        /// WaitForSeconds waits game time, a nested IEnumerator runs inside, a Coroutine is awaited.</summary>
        internal static void Step(Coroutine c)
        {
            if (c.done)
                return;
            if (c.waitFor != null)
            {
                if (!c.waitFor.done)
                    return;
                c.waitFor = null;
            }
            if (c.waitUntil > Time.time)
                return;
            c.waitUntil = -1;
            while (!c.done)
            {
                IEnumerator top = c.stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Finish(c);
                    return;
                }
                if (c.done)
                    return;
                if (!moved)
                {
                    c.stack.Pop();
                    if (c.stack.Count == 0)
                        Finish(c);
                    continue;
                }
                object y = top.Current;
                if (y is WaitForSeconds w)
                {
                    c.waitUntil = Time.time + w.seconds;
                    return;
                }
                if (y is IEnumerator nested)
                {
                    c.stack.Push(nested);
                    continue;
                }
                if (y is Coroutine other)
                {
                    if (other.done)
                        continue;
                    c.waitFor = other;
                    return;
                }
                return;
            }
        }

        private static void Finish(Coroutine c)
        {
            c.done = true;
            c.owner.coroutines.Remove(c);
        }
    }
}
