// Stand-in for the Unity engine: the frame loop, scenes, keyboard, time, sound and the rest that the
// game's scripts call. Engine holds the few members that the start and the tests use to drive it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public static List<GameObject> objects = new List<GameObject>();
        static int frame;
        public static bool quit;
        public static float time => frame * Time.deltaTime;
        internal static int scene;
        internal static int nextScene = -1;
        internal static HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
        internal static List<GameObject> doomed = new List<GameObject>();
        static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        static Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        static List<(MonoBehaviour owner, IEnumerator routine, float at)> routines = new List<(MonoBehaviour, IEnumerator, float)>();

        public static void RegisterScene(int buildIndex, Action build) => scenes[buildIndex] = build;

        /// <summary>Replaces the scene's objects with the scene registered under buildIndex.</summary>
        public static void LoadScene(int buildIndex)
        {
            foreach (GameObject o in objects) o.destroyed = true;
            objects.Clear();
            routines.Clear();
            Physics.Reset();
            scene = buildIndex;
            scenes[buildIndex]();
        }

        public static void Press(KeyCode key)
        {
            if (held.Add(key)) down.Add(key);
        }

        public static void Release(KeyCode key) => held.Remove(key);

        /// <summary>One frame: Start, one physics step, Update, coroutines, then what was destroyed or loaded.</summary>
        public static void Frame()
        {
            frame++;
            // Awake, OnEnable and LateUpdate are never called in this stub, and FixedUpdate runs
            // exactly once per frame. Unity calls Awake before Start and runs FixedUpdate zero or
            // more times a frame.
            foreach (MonoBehaviour b in Behaviours().Where(b => !b.started && b.gameObject.activeInHierarchy))
            {
                b.started = true;
                Call(b, "Start");
            }
            foreach (MonoBehaviour b in Behaviours()) Call(b, "FixedUpdate");
            Physics.Step();
            foreach (MonoBehaviour b in Behaviours()) Call(b, "Update");
            foreach (var r in routines.ToList().Where(r => time >= r.at - 0.0001f))
            {
                routines.Remove(r);
                if (!r.owner.Dead) StartCoroutine(r.owner, r.routine);
            }
            foreach (GameObject o in doomed)
            {
                o.MarkDestroyed();
                o.transform.parent = null;
            }
            objects.RemoveAll(o => o.destroyed);
            doomed.Clear();
            down.Clear();
            if (nextScene >= 0) LoadScene(nextScene);
            nextScene = -1;
        }

        static List<MonoBehaviour> Behaviours() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<MonoBehaviour>()).ToList();

        // Runs the routine to its next yield; it resumes once the seconds it waits for have passed.
        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext()) routines.Add((owner, routine, time + ((WaitForSeconds)routine.Current).seconds));
        }

        internal static void Send(GameObject target, string message, object argument)
        {
            foreach (MonoBehaviour b in target.GetComponents<MonoBehaviour>()) Call(b, message, argument);
        }

        static void Call(MonoBehaviour b, string message, params object[] arguments)
        {
            if (!methods.TryGetValue((b.GetType(), message), out MethodInfo method))
                methods[(b.GetType(), message)] = method = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null || !b.started || b.Dead || !b.gameObject.activeInHierarchy) return;
            try
            {
                method.Invoke(b, method.GetParameters().Length == 0 ? null : arguments);
            }
            catch (TargetInvocationException e)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }
    }

    public enum KeyCode { Return, E, S, W, D, A, DownArrow, UpArrow, RightArrow, LeftArrow, Escape, P, F, Space }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Engine.down.Contains(key);
        public static bool GetKey(KeyCode key) => Engine.held.Contains(key);

        static float Axis(KeyCode plus, KeyCode plusArrow, KeyCode minus, KeyCode minusArrow) =>
            (GetKey(plus) || GetKey(plusArrow) ? 1 : 0) - (GetKey(minus) || GetKey(minusArrow) ? 1 : 0);

        /// <summary>
        /// In this stub the value jumps straight to -1, 0 or 1. Unity's default axes ease toward it
        /// over several frames.
        /// </summary>
        public static float GetAxis(string axisName) => axisName == "Vertical"
            ? Axis(KeyCode.W, KeyCode.UpArrow, KeyCode.S, KeyCode.DownArrow)
            : Axis(KeyCode.D, KeyCode.RightArrow, KeyCode.A, KeyCode.LeftArrow);
    }

    public static class Time
    {
        /// <summary>
        /// In this stub every frame lasts exactly 0.02 s. In Unity, deltaTime outside FixedUpdate
        /// is the measured length of the last frame.
        /// </summary>
        public static float deltaTime => 0.02f;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        public static void Quit() => Engine.quit = true;
    }

    public class AudioSource : Component
    {
        public void Play() => Console.WriteLine("sound: " + gameObject.name);
    }

    public class Animator : Component
    {
        Dictionary<string, bool> parameters = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) => parameters[name] = value;
        /// <summary>
        /// A trigger stays true here until ResetTrigger is called. Unity clears a trigger once a
        /// transition consumes it.
        /// </summary>
        public void SetTrigger(string name) => parameters[name] = true;
        public void ResetTrigger(string name) => parameters[name] = false;
        public bool GetBool(string name) => parameters.TryGetValue(name, out bool value) && value;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { buildIndex = Engine.scene };
        public static void LoadScene(int sceneBuildIndex) => Engine.nextScene = sceneBuildIndex;
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }
}
