// Stand-in of the Unity engine (the engine cannot run here): the frame loop, the lifecycle calls,
// coroutines in game time, and the host-side members that the example and the tests use to run
// frames, register scenes, tap objects, press keys and deliver the phone app's messages.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>Game time that one frame advances, so runs do not depend on the machine's speed.</summary>
        public const float FrameTime = 0.02f;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> destroyQueue = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        static readonly List<Action> messages = new List<Action>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static bool loading;
        internal static int? sceneToLoad;
        static int frameCount;

        internal static IEnumerable<GameObject> Live() => objects.Where(o => !o.destroyed).ToList();

        /// <summary>All scene objects, in the order they were made.</summary>
        public static IReadOnlyList<GameObject> SceneObjects => Live().ToList();

        public static void RegisterScene(int index, Action build) => scenes[index] = build;

        /// <summary>Takes the object and its children out of the scene, as a prefab to instantiate.</summary>
        public static void MakePrefab(GameObject go)
        {
            go.prefab = true;
            objects.Remove(go);
            foreach (Transform child in go.transform.children) MakePrefab(child.gameObject);
        }

        /// <summary>What the phone app's UnitySendMessage does: delivered on the next frame.</summary>
        public static void UnitySendMessage(string objectName, string methodName, string message)
        {
            messages.Add(() =>
            {
                GameObject target = GameObject.Find(objectName);
                if (target == null) Debug.LogError("UnitySendMessage: no object " + objectName);
                else target.SendMessage(methodName, message);
            });
        }

        /// <summary>A tap on the object: its scripts' OnMouseDown.</summary>
        public static void Tap(GameObject go)
        {
            foreach (var c in go.components.OfType<MonoBehaviour>().ToList()) Call(c, "OnMouseDown");
        }

        /// <summary>The key counts as pressed down during the next frame.</summary>
        public static void PressKey(KeyCode key) => Input.pressed.Add(key);

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / FrameTime); i++) Frame();
        }

        public static void Frame()
        {
            frameCount++;
            Time.deltaTime = FrameTime;
            Time.time = frameCount * FrameTime;
            var delivered = messages.ToList();
            messages.Clear();
            delivered.ForEach(m => m());
            foreach (MonoBehaviour b in Active<MonoBehaviour>().Where(b => b.awoken && !b.started))
            {
                b.started = true;
                Call(b, "Start");
            }
            foreach (MonoBehaviour b in Active<MonoBehaviour>().Where(b => b.started)) Call(b, "Update");
            foreach (Rigidbody2D body in Active<Rigidbody2D>()) body.Move();
            foreach (Coroutine c in coroutines.ToList())
            {
                if (c.done || c.owner.gameObject.destroyed) c.done = true;
                else if (Time.time >= c.waitUntil - 1e-4f && (c.waitFor == null || c.waitFor.done)) c.Step();
            }
            coroutines.RemoveAll(c => c.done);
            Input.pressed.Clear();
            EndOfFrame();
        }

        static void EndOfFrame()
        {
            DestroyQueued();
            if (sceneToLoad is int index)
            {
                sceneToLoad = null;
                destroyQueue.AddRange(Live().Where(o => o.transform.parent == null && !o.persistent));
                DestroyQueued();
                loading = true;
                try { scenes[index](); }
                finally { loading = false; }
                foreach (GameObject go in Live().Where(o => o.transform.parent == null)) Awaken(go);
            }
        }

        static void DestroyQueued()
        {
            while (destroyQueue.Count > 0)
            {
                var all = destroyQueue.SelectMany(Tree).Where(o => !o.destroyed).Distinct().ToList();
                destroyQueue.Clear();
                foreach (GameObject go in all)
                {
                    foreach (var b in go.components.OfType<MonoBehaviour>().Where(b => b.awoken)) Call(b, "OnDestroy");
                }
                foreach (GameObject go in all)
                {
                    go.destroyed = true;
                    go.components.ForEach(c => c.destroyed = true);
                    go.transform.parentTransform?.children.Remove(go.transform);
                    objects.Remove(go);
                }
            }
            coroutines.RemoveAll(c => c.owner.gameObject.destroyed);
        }

        /// <summary>Quits as the engine does: every object is destroyed, so OnDestroy runs.</summary>
        public static void Quit()
        {
            destroyQueue.AddRange(Live());
            DestroyQueued();
        }

        /// <summary>Back to an empty engine, for the next test.</summary>
        public static void Reset()
        {
            Quit();
            objects.Clear();
            coroutines.Clear();
            messages.Clear();
            sceneToLoad = null;
            frameCount = 0;
            Time.time = 0;
            Input.pressed.Clear();
        }

        static IEnumerable<GameObject> Tree(GameObject go) =>
            new[] { go }.Concat(go.transform.children.ToList().SelectMany(c => Tree(c.gameObject)));

        static IEnumerable<T> Active<T>() =>
            Live().Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToList();

        /// <summary>Awake and OnEnable of the scripts that have not had them, once the object is active.</summary>
        internal static void Awaken(GameObject go)
        {
            if (loading || go.prefab || go.destroyed || !go.activeInHierarchy) return;
            foreach (GameObject o in Tree(go).Where(o => o.activeInHierarchy).ToList())
            {
                foreach (var b in o.components.OfType<MonoBehaviour>().Where(b => !b.awoken).ToList())
                {
                    b.awoken = true;
                    Call(b, "Awake");
                    Call(b, "OnEnable");
                }
            }
        }

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name);
            }
            return methods[(type, name)] = found;
        }

        static void Call(Component c, string name)
        {
            MethodInfo m = FindMethod(c.GetType(), name);
            if (m != null) Invoke(c, m, null);
        }

        /// <summary>As in the engine, an exception in a script is logged and the frame goes on.</summary>
        internal static void Invoke(object target, MethodInfo m, object[] args)
        {
            try { m.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        }
    }

    public class Coroutine
    {
        internal readonly MonoBehaviour owner;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        internal float waitUntil;
        internal Coroutine waitFor;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }

        /// <summary>Runs to the next yield: null waits a frame, WaitForSeconds game time, a
        /// Coroutine or an IEnumerator until it ends.</summary>
        internal void Step()
        {
            waitFor = null;
            try
            {
                while (!done)
                {
                    if (!stack.Peek().MoveNext())
                    {
                        stack.Pop();
                        done = stack.Count == 0;
                        continue;
                    }
                    switch (stack.Peek().Current)
                    {
                        case WaitForSeconds w:
                            waitUntil = Time.time + w.seconds;
                            return;
                        case Coroutine c:
                            waitFor = c;
                            return;
                        case IEnumerator nested:
                            stack.Push(nested);
                            continue;
                        default:
                            return;
                    }
                }
            }
            catch (Exception e)
            {
                done = true;
                Debug.LogException(e);
            }
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
