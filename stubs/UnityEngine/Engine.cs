// Stand-in for the Unity engine's player loop (Unity is not available here; this is the host's
// surface): Load sends Awake and Start, Frame runs one 0.02 s frame, Reset empties the scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 0.02f;

        private static readonly List<GameObject> Objects = new List<GameObject>();
        private static readonly List<MonoBehaviour> Behaviours = new List<MonoBehaviour>();
        private static readonly List<Routine> Routines = new List<Routine>();
        private static readonly Dictionary<(Type, string), MethodInfo> Messages = new Dictionary<(Type, string), MethodInfo>();
        private static bool _loaded;
        private static bool _sorted;
        private static int _created;
        private static int _frame;
        private static double _time;

        public static event Action Resetting;

        public static void Load()
        {
            _loaded = true;
            foreach (var behaviour in Sorted())
                if (!behaviour._awoken && !behaviour._destroyed && behaviour.gameObject.activeInHierarchy)
                    Awake(behaviour);
            RunStarts();
        }

        public static void Frame()
        {
            _frame++;
            // Each frame here lasts exactly 0.02 s before scaling. fixedDeltaTime is reset to that
            // every frame, so any value a script sets is lost. In Unity, frame length varies and
            // fixedDeltaTime keeps what scripts set.
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.fixedDeltaTime = FrameTime;
            _time += Time.deltaTime;
            Time.time = (float)_time;
            RunStarts();
            // Whenever timeScale is above zero, exactly one FixedUpdate and one 0.02 s physics
            // step run per frame, so a timeScale of 0.5 does not slow physics. Unity runs as many
            // fixed steps as scaled time has built up, which can be none or several per frame.
            if (Time.timeScale > 0)
            {
                Broadcast("FixedUpdate");
                Physics.Step(FrameTime);
            }
            Broadcast("Update");
            RunRoutines();
            Broadcast("LateUpdate");
        }

        public static void Run(float seconds)
        {
            var frames = Mathf.RoundToInt(seconds / FrameTime);
            for (var i = 0; i < frames; i++)
                Frame();
        }

        public static void Reset()
        {
            foreach (var gameObject in Objects)
            {
                gameObject._destroyed = true;
                foreach (var component in gameObject.Components)
                    component._destroyed = true;
            }
            Objects.Clear();
            Behaviours.Clear();
            Routines.Clear();
            Physics.Contacts.Clear();
            _loaded = false;
            _frame = 0;
            _time = 0;
            Time.time = 0;
            Time.deltaTime = 0;
            Time.timeScale = 1;
            Input.Axes.Clear();
            Cursor.lockState = CursorLockMode.None;
            Cursor.visible = true;
            SceneManagement.SceneManager.ActiveScene = new SceneManagement.Scene("Main");
            Resetting?.Invoke();
        }

        internal static IEnumerable<T> Active<T>()
        {
            return Objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<T>()).ToList();
        }

        internal static IEnumerable<GameObject> SceneObjects()
        {
            return Objects.ToList();
        }

        internal static void Register(GameObject gameObject)
        {
            Objects.Add(gameObject);
        }

        internal static void Register(MonoBehaviour behaviour)
        {
            var order = behaviour.GetType().GetCustomAttribute<DefaultExecutionOrder>(true);
            behaviour._order = order?.order ?? 0;
            behaviour._index = _created++;
            Behaviours.Add(behaviour);
            _sorted = false;
        }

        internal static void AwakeIfLoaded(MonoBehaviour behaviour)
        {
            if (_loaded && !behaviour._awoken)
                Awake(behaviour);
        }

        internal static void AwakeHierarchy(GameObject gameObject)
        {
            if (!_loaded || !gameObject.activeInHierarchy)
                return;
            foreach (var behaviour in gameObject.GetComponentsInChildren<MonoBehaviour>().OrderBy(b => b._order).ThenBy(b => b._index))
                AwakeIfLoaded(behaviour);
        }

        internal static void DestroyGameObject(GameObject gameObject, bool sendMessages)
        {
            foreach (var child in gameObject.transform.Children.ToList())
                DestroyGameObject(child.gameObject, sendMessages);
            foreach (var component in gameObject.Components.ToList())
                DestroyComponent(component, sendMessages);
            gameObject._destroyed = true;
            gameObject.transform._destroyed = true;
            gameObject.transform.parent?.Children.Remove(gameObject.transform);
            Objects.Remove(gameObject);
        }

        internal static void DestroyComponent(Component component, bool sendMessages)
        {
            if (component is MonoBehaviour behaviour)
            {
                if (sendMessages && behaviour._awoken)
                    Send(behaviour, "OnDestroy");
                Behaviours.Remove(behaviour);
                StopCoroutines(behaviour);
            }
            if (component is Transform)
                return;
            component._destroyed = true;
            component.gameObject.Components.Remove(component);
        }

        internal static void SendToObject(GameObject gameObject, string message, object argument)
        {
            foreach (var behaviour in gameObject.GetComponents<MonoBehaviour>())
                if (!behaviour._destroyed)
                    Send(behaviour, message, argument);
        }

        /// <summary>
        /// Only Awake is sent here. Unity follows Awake with OnEnable on an enabled behaviour.
        /// </summary>
        private static void Awake(MonoBehaviour behaviour)
        {
            behaviour._awoken = true;
            Send(behaviour, "Awake");
        }

        private static void RunStarts()
        {
            foreach (var behaviour in Sorted())
            {
                if (!behaviour._awoken || behaviour._started || behaviour._destroyed || !behaviour.isActiveAndEnabled)
                    continue;
                behaviour._started = true;
                Send(behaviour, "Start");
            }
        }

        private static void Broadcast(string message)
        {
            foreach (var behaviour in Sorted())
                if (behaviour._started && !behaviour._destroyed && behaviour.isActiveAndEnabled)
                    Send(behaviour, message);
        }

        private static List<MonoBehaviour> Sorted()
        {
            if (!_sorted)
            {
                // Ties in execution order run in creation order here; Unity sets no order among
                // them.
                var ordered = Behaviours.OrderBy(b => b._order).ThenBy(b => b._index).ToList();
                Behaviours.Clear();
                Behaviours.AddRange(ordered);
                _sorted = true;
            }
            return Behaviours.ToList();
        }

        private static void Send(MonoBehaviour behaviour, string message, params object[] arguments)
        {
            var type = behaviour.GetType();
            if (!Messages.TryGetValue((type, message), out var method))
            {
                for (var t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == message && m.GetParameters().Length == arguments.Length);
                Messages[(type, message)] = method;
            }
            // An exception from a message is rethrown with its own stack and ends the rest of the
            // frame, whereas Unity logs it and goes on to the next behaviour.
            try
            {
                method?.Invoke(behaviour, arguments);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var state = new Routine { Owner = owner, Handle = new Coroutine() };
            state.Stack.Push(routine);
            Routines.Add(state);
            Step(state);
            return state.Handle;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (var state in Routines.Where(r => r.Owner == (object)owner).ToList())
            {
                state.Handle.done = true;
                Routines.Remove(state);
            }
        }

        private static void RunRoutines()
        {
            foreach (var state in Routines.ToList())
            {
                if (state.Handle.done)
                    continue;
                if (state.Owner._destroyed || !state.Owner.gameObject.activeInHierarchy)
                {
                    state.Handle.done = true;
                    Routines.Remove(state);
                    continue;
                }
                if (_frame < state.WakeFrame || _time + 1e-5 < state.WakeTime || state.WaitingFor is { done: false })
                    continue;
                Step(state);
            }
        }

        private static void Step(Routine state)
        {
            state.WaitingFor = null;
            state.WakeTime = 0;
            state.WakeFrame = _frame + 1;
            while (state.Stack.Count > 0)
            {
                var top = state.Stack.Peek();
                if (!top.MoveNext())
                {
                    state.Stack.Pop();
                    continue;
                }
                switch (top.Current)
                {
                    case IEnumerator nested:
                        state.Stack.Push(nested);
                        continue;
                    case WaitForSeconds wait:
                        state.WakeTime = _time + wait.Seconds;
                        return;
                    case Coroutine other:
                        state.WaitingFor = other;
                        return;
                    // Any other yielded value, null and AsyncOperation included, resumes after the
                    // next frame's Update. Unity would hold a routine on an unfinished
                    // AsyncOperation, but this stub's AsyncOperation always reports done.
                    default:
                        return;
                }
            }
            state.Handle.done = true;
            Routines.Remove(state);
        }

        private sealed class Routine
        {
            public MonoBehaviour Owner;
            public Coroutine Handle;
            public Coroutine WaitingFor;
            public readonly Stack<IEnumerator> Stack = new Stack<IEnumerator>();
            public int WakeFrame;
            public double WakeTime;
        }
    }
}
