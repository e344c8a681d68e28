// Stand-in for Unity's player loop and its static services: the frame loop (Engine.Frame, called by
// the host in real time and by tests without waiting), scene loading (SceneManager), Time, Input,
// Debug and coroutines. Nothing is drawn: Debug.Log writes to standard output.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using Cysharp.Threading.Tasks;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>Game time a frame takes, in seconds.</summary>
        public const float Step = 0.02f;

        internal static double now;
        internal static int frame;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<Exception> unobserved = new List<Exception>();
        internal static string sceneToLoad;
        internal static string lastLog;
        static readonly List<Component> behaviours = new List<Component>();
        static readonly Dictionary<string, System.Action> scenes = new Dictionary<string, System.Action>();
        static readonly Dictionary<PlayerLoopTiming, List<(Func<bool> ready, System.Action resume)>> waiters =
            new Dictionary<PlayerLoopTiming, List<(Func<bool>, System.Action)>>
            {
                [PlayerLoopTiming.FixedUpdate] = new List<(Func<bool>, System.Action)>(),
                [PlayerLoopTiming.Update] = new List<(Func<bool>, System.Action)>(),
            };
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly LoopContext context = new LoopContext();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Registers the builder of a scene, which SceneManager.LoadScene runs.</summary>
        public static void AddScene(string name, System.Action build) => scenes[name] = build;

        /// <summary>One frame: Start where due, FixedUpdate, Update, coroutines, then destroys and scene
        /// loads, and game time moves on one step.</summary>
        public static void Frame()
        {
            SynchronizationContext.SetSynchronizationContext(context);
            frame++;
            Input.NextFrame();
            foreach (var c in Live())
            {
                Started(c);
            }
            // FixedUpdate runs exactly once per frame here, one Step after the last. Unity runs it
            // zero or more times a frame, as many fixed steps as the elapsed real time holds.
            Pass(c => c.fixedUpdate);
            Resume(PlayerLoopTiming.FixedUpdate);
            Pass(c => c.update);
            Resume(PlayerLoopTiming.Update);
            foreach (var co in coroutines.ToArray())
            {
                co.Resume();
            }
            coroutines.RemoveAll(co => co.done);
            context.Run();
            Flush();
            foreach (var e in unobserved.ToArray())
            {
                Debug.LogException(e);
            }
            unobserved.Clear();
            if (sceneToLoad != null)
            {
                LoadScene();
            }
            now += Step;
        }

        static Component[] Live() => behaviours.Where(c => !c.destroyed && c.gameObject.activeInHierarchy && (!(c is Behaviour b) || b.enabled)).ToArray();

        static void Pass(Func<Component, System.Action> method)
        {
            foreach (var c in Live())
            {
                if (method(c) != null && !c.destroyed)
                {
                    Started(c);
                    Run(method(c));
                }
            }
        }

        static void Started(Component c)
        {
            if (!c.started)
            {
                c.started = true;
                Call(c, "Start");
            }
        }

        internal static void Wait(PlayerLoopTiming timing, Func<bool> ready, System.Action resume) =>
            waiters[timing].Add((ready, resume));

        static void Resume(PlayerLoopTiming timing)
        {
            var list = waiters[timing];
            var due = list.ToArray();
            list.Clear();
            foreach (var w in due)
            {
                bool ready;
                try
                {
                    ready = w.ready == null || w.ready();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    continue;
                }
                if (ready)
                {
                    Run(w.resume);
                }
                else
                {
                    list.Add(w);
                }
            }
        }

        internal static void Run(System.Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        internal static void Register(Component c)
        {
            if (c is Transform)
            {
                return;
            }
            c.update = Delegate(c, "Update");
            c.fixedUpdate = Delegate(c, "FixedUpdate");
            behaviours.Add(c);
        }

        static System.Action Delegate(Component c, string name)
        {
            var m = FindMethod(c.GetType(), name);
            return m == null ? null : (System.Action)System.Delegate.CreateDelegate(typeof(System.Action), c, m);
        }

        /// <summary>Awake once, then OnEnable, for each component of the active part of the tree.</summary>
        internal static void Activate(GameObject go)
        {
            foreach (var g in go.Tree().Where(g => g.activeInHierarchy).ToArray())
            {
                foreach (var c in g.components.ToArray())
                {
                    Awake(c);
                }
            }
        }

        internal static void Awake(Component c)
        {
            if (!c.awoken)
            {
                c.awoken = true;
                Call(c, "Awake");
            }
            if (!c.enabledCalled && !c.destroyed && c.gameObject.activeInHierarchy)
            {
                c.enabledCalled = true;
                Call(c, "OnEnable");
            }
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (var c in go.Tree().SelectMany(g => g.components))
            {
                // Only the flag is reset, so OnEnable runs again on reactivation. OnDisable is
                // never called here, whereas Unity calls it on each enabled component that the
                // deactivation turns off.
                c.enabledCalled = false;
            }
        }

        /// <summary>Finds a parameterless method by name, private ones and base classes' too.</summary>
        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out var m))
            {
                for (var t = type; t != null && m == null; t = t.BaseType)
                {
                    m = t.GetMethod(name, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                }
                methods[(type, name)] = m;
            }
            return m;
        }

        internal static void Call(object target, string name)
        {
            try
            {
                FindMethod(target.GetType(), name)?.Invoke(target, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine(owner, routine);
            co.Step();
            if (!co.done)
            {
                coroutines.Add(co);
            }
            return co;
        }

        static void Flush()
        {
            foreach (var o in destroyQueue.ToArray())
            {
                if (o is GameObject go)
                {
                    go.transform.SetParent(null);
                    foreach (var g in go.Tree())
                    {
                        // Destroyed objects only get the flag: neither OnDisable nor OnDestroy is
                        // called here, while Unity sends both to destroyed components that had
                        // been active.
                        g.destroyed = true;
                        g.components.ForEach(c => c.destroyed = true);
                    }
                }
                else if (o is Component c)
                {
                    c.destroyed = true;
                    c.gameObject.components.Remove(c);
                }
            }
            destroyQueue.Clear();
            objects.RemoveAll(g => g.destroyed);
            behaviours.RemoveAll(c => c.destroyed);
        }

        /// <summary>Destroys the current scene's objects and builds the scene registered under the name.</summary>
        static void LoadScene()
        {
            var name = sceneToLoad;
            sceneToLoad = null;
            destroyQueue.AddRange(objects.Where(g => g.transform.parent == null && !g.isPersistent));
            Flush();
            if (scenes.TryGetValue(name, out var build))
            {
                build();
            }
            else
            {
                Debug.LogException(new InvalidOperationException($"Scene '{name}' couldn't be loaded because it has not been added to the build settings"));
            }
        }

        /// <summary>Runs what async void methods post, such as their exceptions, on the loop.</summary>
        sealed class LoopContext : SynchronizationContext
        {
            readonly ConcurrentQueue<(SendOrPostCallback, object)> posted = new ConcurrentQueue<(SendOrPostCallback, object)>();

            public override void Post(SendOrPostCallback d, object state) => posted.Enqueue((d, state));

            public override void Send(SendOrPostCallback d, object state) => d(state);

            internal void Run()
            {
                while (posted.TryDequeue(out var p))
                {
                    Engine.Run(() => p.Item1(p.Item2));
                }
            }
        }
    }

    public sealed class Coroutine
    {
        readonly MonoBehaviour owner;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        Func<bool> ready;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }

        /// <summary>Stops when its object is destroyed or deactivated, as in Unity.</summary>
        internal void Resume()
        {
            if (owner.destroyed || !owner.gameObject.activeInHierarchy)
            {
                done = true;
            }
            else if (!done && ready())
            {
                Step();
            }
        }

        internal void Step()
        {
            while (stack.Count > 0)
            {
                var top = stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    break;
                }
                if (!moved)
                {
                    stack.Pop();
                    continue;
                }
                switch (top.Current)
                {
                    case IEnumerator inner when !ReferenceEquals(inner, top):
                        stack.Push(inner);
                        continue;
                    case WaitForSeconds wait:
                        var end = Engine.now + wait.seconds - 1e-6;
                        ready = () => Engine.now >= end;
                        return;
                    case Coroutine other:
                        ready = () => other.done;
                        return;
                    default:
                        var frame = Engine.frame;
                        ready = () => Engine.frame > frame;
                        return;
                }
            }
            done = true;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    /// <summary>Waits while keepWaiting is true; a coroutine or UniTask polls it each frame.</summary>
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current => null;

        public bool MoveNext() => keepWaiting;

        public void Reset()
        {
        }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        readonly Func<bool> predicate;

        public WaitUntil(Func<bool> predicate) => this.predicate = predicate;

        public override bool keepWaiting => !predicate();
    }

    public static class Time
    {
        public static float time => (float)Engine.now;

        /// <summary>
        /// This is always the fixed Step of 0.02 s, so game time does not depend on real time. In
        /// Unity, deltaTime is the measured length of the last frame, and the fixed timestep inside
        /// FixedUpdate.
        /// </summary>
        public static float deltaTime => Engine.Step;
    }

    /// <summary>Keys come from the host's console or a test's Press; each is held for one whole frame,
    /// then released for a frame.</summary>
    public static class Input
    {
        static readonly ConcurrentQueue<KeyCode> pressed = new ConcurrentQueue<KeyCode>();
        static KeyCode? held;

        public static void Press(KeyCode key) => pressed.Enqueue(key);

        internal static void NextFrame()
        {
            if (held != null)
            {
                held = null;
            }
            else if (pressed.TryDequeue(out var key))
            {
                held = key;
            }
        }

        public static bool GetKey(KeyCode key) => held == key;

        /// <summary>By Unity's key name, such as "escape".</summary>
        public static bool GetKey(string name) => held?.ToString().ToLowerInvariant() == name;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Engine.lastLog = message?.ToString() ?? "Null";
            Console.WriteLine(Engine.lastLog);
        }

        /// <summary>Printed as Unity prints it: type, message and stack, on standard error.</summary>
        public static void LogException(Exception exception) => Console.Error.WriteLine(exception);
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>The switch happens at the end of the frame, as in Unity.</summary>
        public static void LoadScene(string sceneName) => Engine.sceneToLoad = sceneName;
    }
}
