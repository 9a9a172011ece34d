// A stand-in for the Unity engine, not Unity itself: the frame loop, time, input and the log. Engine,
// Input.SetAxis and Input.Press are the stand-in's own, for the host that does Unity's part.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        private static double fixedTime;

        /// <summary>
        /// One frame of 0.02 s: fixed steps, Update, coroutines, then destruction and scene loads.
        /// </summary>
        public static void Frame()
        {
            Time.frameCount++;
            Time.unscaledDeltaTime = 0.02f;
            Input.NextFrame();
            fixedTime += 0.02 * Time.timeScale;
            while (fixedTime >= Time.fixedDeltaTime - 1e-6)
            {
                fixedTime -= Time.fixedDeltaTime;
                Time.deltaTime = Time.fixedDeltaTime;
                Run("FixedUpdate");
                foreach (var body in Live().OfType<Rigidbody>())
                {
                    body.transform.position += body.linearVelocity * Time.fixedDeltaTime;
                }
            }
            Time.deltaTime = 0.02f * Time.timeScale;
            Run("Update");
            foreach (var coroutine in coroutines.ToArray())
            {
                if (!coroutine.done)
                {
                    coroutine.Step();
                }
            }
            coroutines.RemoveAll(c => c.done);
            foreach (var obj in destroyQueue.ToArray())
            {
                Remove(obj);
            }
            destroyQueue.Clear();
            SceneManager.LoadPending();
        }

        /// <summary>
        /// An empty scene, as at the start of the program.
        /// </summary>
        public static void Reset()
        {
            Clear();
            fixedTime = 0;
            Time.timeScale = 1f;
            Input.Reset();
            SceneManager.Reset();
        }

        // A scene load: every GameObject goes, time and input stay.
        internal static void Clear()
        {
            foreach (var obj in objects.ToArray())
            {
                Remove(obj);
            }
            coroutines.Clear();
            destroyQueue.Clear();
        }

        internal static void Remove(Object obj)
        {
            if (obj is GameObject gameObject)
            {
                gameObject.components.ForEach(c => c.destroyed = true);
                objects.Remove(gameObject);
                StopCoroutines(gameObject);
            }
            else if (obj is Component component && component)
            {
                component.gameObject.components.Remove(component);
            }
            obj.destroyed = true;
        }

        internal static void StopCoroutines(GameObject gameObject)
        {
            coroutines.ForEach(c => c.done |= c.owner.gameObject == gameObject);
        }

        // Start runs once, before a component's first FixedUpdate or Update.
        private static void Run(string message)
        {
            foreach (var component in Live())
            {
                if (!component.started && Runs(component))
                {
                    component.started = true;
                    component.Send("Start");
                }
            }
            foreach (var component in Live())
            {
                if (Runs(component))
                {
                    component.Send(message);
                }
            }
        }

        private static List<Component> Live() => objects.Where(g => g.activeSelf).SelectMany(g => g.components).ToList();

        private static bool Runs(Component component)
        {
            return component && component.gameObject.activeSelf && (!(component is Behaviour behaviour) || behaviour.enabled);
        }
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float fixedDeltaTime => 0.02f;
        public static int frameCount { get; internal set; }
    }

    public enum KeyCode
    {
        Space,
    }

    public static class Input
    {
        private static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        private static readonly HashSet<object> pressed = new HashSet<object>(), down = new HashSet<object>();

        public static float GetAxisRaw(string axisName) => axes.TryGetValue(axisName, out var value) ? value : 0f;
        public static bool GetButtonDown(string buttonName) => down.Contains(buttonName);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);

        /// <summary>
        /// Holds an axis at a value from -1 to 1 until it is set again.
        /// </summary>
        public static void SetAxis(string axisName, float value) => axes[axisName] = value;

        /// <summary>
        /// Presses a button (by name) or a KeyCode, down for the next frame.
        /// </summary>
        public static void Press(object buttonOrKey) => pressed.Add(buttonOrKey);

        internal static void NextFrame()
        {
            down.Clear();
            down.UnionWith(pressed);
            pressed.Clear();
        }

        internal static void Reset()
        {
            axes.Clear();
            pressed.Clear();
            down.Clear();
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        // The host listens here to end the program.
        public static event Action quitting;

        public static void Quit() => quitting?.Invoke();
    }
}
