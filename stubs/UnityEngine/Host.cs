// Plain stand-in for the Unity engine, written for this project's callers:
// the host side of the engine (scene, frame loop, coroutines, destroys, input and application
// events), which the example and the tests drive in place of the engine's player loop.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    /// <summary>Runs the engine's frames and sends it input and application events.</summary>
    public static class Host
    {
        #region State

        internal static readonly List<GameObject> Objects = new List<GameObject>();
        private static readonly List<MonoBehaviour> _pendingStart = new List<MonoBehaviour>();
        private static readonly List<Object> _pendingDestroy = new List<Object>();
        private static readonly List<Coroutine> _waiting = new List<Coroutine>();
        private static readonly List<Coroutine> _endOfFrame = new List<Coroutine>();
        private static readonly List<string> _output = new List<string>();
        private static readonly Dictionary<string, MethodInfo> _methods = new Dictionary<string, MethodInfo>();
        private static FrameContext _context = new FrameContext();

        /// <summary>Lines the engine printed (Debug, Application.Quit, Handheld) since the last Reset.</summary>
        public static IList<string> Output { get { return _output.AsReadOnly(); } }

        internal static void Print(string line, bool error = false)
        {
            lock (_output)
            {
                _output.Add(line);
            }
            (error ? Console.Error : Console.Out).WriteLine(line);
        }

        #endregion

        #region Frames

        /// <summary>
        /// One frame: posted callbacks, pending Start calls, Update, coroutines, OnGUI,
        /// WaitForEndOfFrame continuations, then the deferred destroys.
        /// </summary>
        public static void RunFrame()
        {
            InContext(() =>
            {
                // Time advances by a fixed deltaTime per frame whatever wall-clock time passes,
                // unlike Unity, where Time.time follows real time; after Reset the first frame
                // sees 0 and the second sees deltaTime.
                Time.time = Time.frameCount * Time.deltaTime;
                Time.frameCount++;
                _context.Pump();
                RunStarts();
                // Only Update and OnGUI are sent each frame; Unity's FixedUpdate and LateUpdate
                // never run in this stub.
                SendToStarted("Update");
                Resume(_waiting);
                SendToStarted("OnGUI");
                Resume(_endOfFrame);
                foreach (Object o in _pendingDestroy.ToArray())
                {
                    DestroyNow(o);
                }
                _pendingDestroy.Clear();
                Input.EndFrame();
            });
        }

        public static void RunFrames(int count)
        {
            for (int i = 0; i < count; i++)
            {
                RunFrame();
            }
        }

        /// <summary>Runs frames, paced at 30 per second of wall-clock time, until done or maxFrames have run.</summary>
        public static bool RunUntil(Func<bool> done, int maxFrames)
        {
            for (int i = 0; i < maxFrames && !done(); i++)
            {
                var watch = Stopwatch.StartNew();
                RunFrame();
                int rest = (int)(Time.deltaTime * 1000) - (int)watch.ElapsedMilliseconds;
                if (rest > 0)
                {
                    Thread.Sleep(rest);
                }
            }
            return done();
        }

        /// <summary>Empties the scene at once and clears assets, input, queues, Time and output.</summary>
        public static void Reset()
        {
            foreach (GameObject go in Objects.ToArray())
            {
                DestroyNow(go);
            }
            Objects.Clear();
            Resources.Clear();
            Input.Clear();
            _pendingStart.Clear();
            _pendingDestroy.Clear();
            _waiting.Clear();
            _endOfFrame.Clear();
            _output.Clear();
            _context = new FrameContext();
            Time.time = 0;
            Time.frameCount = 0;
            Application.HasQuit = false;
        }

        private static void InContext(Action action)
        {
            SynchronizationContext previous = SynchronizationContext.Current;
            SynchronizationContext.SetSynchronizationContext(_context);
            try
            {
                action();
            }
            finally
            {
                SynchronizationContext.SetSynchronizationContext(previous);
            }
        }

        /// <summary>Behaviours of active scene objects, in creation order (a snapshot).</summary>
        private static List<MonoBehaviour> Running()
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject go in Objects.ToArray())
            {
                if (go.activeInHierarchy)
                {
                    foreach (Component c in go.components)
                    {
                        if (c is MonoBehaviour)
                        {
                            list.Add((MonoBehaviour)c);
                        }
                    }
                }
            }
            return list;
        }

        /// <summary>Calls the message on the started, enabled behaviours of active objects.</summary>
        private static void SendToStarted(string message)
        {
            foreach (MonoBehaviour mb in Running())
            {
                if (mb.started && mb.isActiveAndEnabled)
                {
                    Send(mb, message);
                }
            }
        }

        private static void RunStarts()
        {
            bool progress = true;
            while (progress)
            {
                progress = false;
                foreach (MonoBehaviour mb in _pendingStart.ToArray())
                {
                    if (!Object.Alive(mb) || mb.gameObject.prefab)
                    {
                        _pendingStart.Remove(mb);
                    }
                    else if (mb.isActiveAndEnabled)
                    {
                        _pendingStart.Remove(mb);
                        Awake(mb);
                        mb.started = true;
                        Send(mb, "Start");
                        progress = true;
                    }
                }
            }
        }

        #endregion

        #region Lifecycle

        internal static void ComponentAdded(Component c)
        {
            var mb = c as MonoBehaviour;
            if (mb != null)
            {
                _pendingStart.Add(mb);
                if (c.gameObject.activeInHierarchy && !c.gameObject.prefab)
                {
                    Awake(mb);
                }
            }
        }

        /// <summary>Runs the pending Awake calls of an object (and its children) that is now active.</summary>
        internal static void Activated(GameObject go)
        {
            if (!go.activeInHierarchy || go.prefab)
            {
                return;
            }
            foreach (MonoBehaviour mb in go.GetComponentsInChildren<MonoBehaviour>())
            {
                Awake(mb);
            }
        }

        private static void Awake(MonoBehaviour mb)
        {
            if (!mb.awoken)
            {
                mb.awoken = true;
                Send(mb, "Awake");
            }
        }

        internal static void QueueDestroy(Object obj)
        {
            if (Object.Alive(obj) && !_pendingDestroy.Contains(obj))
            {
                _pendingDestroy.Add(obj);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (!Object.Alive(obj))
            {
                return;
            }
            // No OnDisable or OnDestroy message reaches the destroyed behaviours here, unlike
            // Unity, which calls OnDestroy on behaviours that had awoken.
            var go = obj as GameObject;
            var c = obj as Component;
            if (go != null)
            {
                foreach (Transform child in go.transform.children.ToArray())
                {
                    DestroyNow(child.gameObject);
                }
                go.transform.Attach(null);
                foreach (Component part in go.components)
                {
                    part.destroyed = true;
                }
                Objects.Remove(go);
            }
            else if (c is Transform)
            {
                Debug.LogError("Destroying the transform component is not allowed.");
                return;
            }
            else if (c != null)
            {
                c.gameObject.components.Remove(c);
            }
            obj.destroyed = true;
        }

        /// <summary>Most derived method of that name and signature, any visibility.</summary>
        internal static MethodInfo FindMethod(Type type, string name, Type[] args)
        {
            string key = type.AssemblyQualifiedName + ":" + name + "/" + args.Length;
            MethodInfo m;
            if (!_methods.TryGetValue(key, out m))
            {
                for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, args, null);
                }
                _methods[key] = m;
            }
            return m;
        }

        /// <summary>Calls the message on the behaviour if it declares it; exceptions are logged, as the engine does.</summary>
        private static void Send(MonoBehaviour mb, string message, params object[] args)
        {
            Type[] types = args.Length == 0 ? Type.EmptyTypes : new[] { typeof(bool) };
            MethodInfo m = FindMethod(mb.GetType(), message, types);
            if (m == null)
            {
                return;
            }
            try
            {
                // A Start or other message declared as IEnumerator only returns an iterator here,
                // and that iterator is dropped, so its body never runs; Unity runs such a Start as
                // a coroutine.
                m.Invoke(mb, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        #endregion

        #region Coroutines

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner, routine = routine };
            Step(c);
            return c;
        }

        private static void Step(Coroutine c)
        {
            bool more = false;
            if (Object.Alive(c.owner) && c.owner.gameObject.activeInHierarchy)
            {
                try
                {
                    more = c.routine.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
            if (!more)
            {
                c.done = true;
                return;
            }
            c.wait = c.routine.Current;
            c.frame = Time.frameCount;
            (c.wait is WaitForEndOfFrame ? _endOfFrame : _waiting).Add(c);
        }

        private static void Resume(List<Coroutine> list)
        {
            foreach (Coroutine c in list.ToArray())
            {
                if (!Ready(c, list == _endOfFrame))
                {
                    continue;
                }
                list.Remove(c);
                Step(c);
            }
        }

        private static bool Ready(Coroutine c, bool endOfFrame)
        {
            var www = c.wait as WWW;
            var other = c.wait as Coroutine;
            // Only WWW and Coroutine waits are checked, so any other yielded value, a
            // WaitForSeconds included, resumes on the next frame here, where Unity would wait the
            // given time.
            return (endOfFrame || c.frame < Time.frameCount)
                && (www == null || www.isDone)
                && (other == null || other.done);
        }

        #endregion

        #region Input and application events

        /// <summary>Pointer pressed at a screen position (pixels, origin bottom-left).</summary>
        public static void PointerDown(Vector2 screenPos)
        {
            Input.Press(screenPos);
        }

        public static void PointerMove(Vector2 screenPos)
        {
            Input.Move(screenPos);
        }

        public static void PointerUp(Vector2 screenPos)
        {
            Input.Release(screenPos);
        }

        /// <summary>Sets the touches (two = pinch) until changed; none clears them.</summary>
        public static void SetTouches(params Touch[] touches)
        {
            Input.SetTouches(touches);
        }

        /// <summary>PointerDown, one frame, PointerUp, one frame.</summary>
        public static void Tap(Vector2 screenPos)
        {
            PointerDown(screenPos);
            RunFrame();
            PointerUp(screenPos);
            RunFrame();
        }

        /// <summary>A key pressed for one frame, then one more frame.</summary>
        public static void PressKey(KeyCode key)
        {
            Input.PressKey(key);
            RunFrame();
            RunFrame();
        }

        /// <summary>Calls OnApplicationPause(bool) on the behaviours of active objects that declare it.</summary>
        public static void Pause(bool paused)
        {
            Broadcast("OnApplicationPause", paused);
        }

        /// <summary>Calls OnApplicationFocus(bool) on the behaviours of active objects that declare it.</summary>
        public static void Focus(bool focused)
        {
            Broadcast("OnApplicationFocus", focused);
        }

        private static void Broadcast(string message, bool value)
        {
            InContext(() =>
            {
                foreach (MonoBehaviour mb in Running())
                {
                    Send(mb, message, value);
                }
            });
        }

        #endregion

        /// <summary>The frame thread's context: posted callbacks run in the next frame.</summary>
        private sealed class FrameContext : SynchronizationContext
        {
            private readonly ConcurrentQueue<KeyValuePair<SendOrPostCallback, object>> _queue = new ConcurrentQueue<KeyValuePair<SendOrPostCallback, object>>();

            public override void Post(SendOrPostCallback d, object state)
            {
                _queue.Enqueue(new KeyValuePair<SendOrPostCallback, object>(d, state));
            }

            public override SynchronizationContext CreateCopy()
            {
                // Returning this makes every copy post into the same frame queue; the base
                // SynchronizationContext.CreateCopy returns a new plain context, whose Post queues
                // work to the thread pool instead.
                return this;
            }

            internal void Pump()
            {
                KeyValuePair<SendOrPostCallback, object> item;
                for (int n = _queue.Count; n > 0 && _queue.TryDequeue(out item); n--)
                {
                    try
                    {
                        item.Key(item.Value);
                    }
                    catch (Exception e)
                    {
                        Debug.LogException(e);
                    }
                }
            }
        }
    }
}
