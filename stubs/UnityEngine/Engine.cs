// A stand-in for the Unity engine, not Unity itself: the frame loop, time, input, the log and scene
// loading. Engine, Input.SetAxis, Input.Press, SceneManager.scenesInBuild and sceneLoaded are the
// stand-in's own, for the host that does Unity's part: it gives the build list and makes each
// scene's objects when it loads.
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
        internal static readonly List<GameObject> destroyQueue = new List<GameObject>();
        private static double fixedTime;

        // One frame: fixed steps, Update, coroutines, then destruction and scene loads.
        public static void Frame(float seconds = 0.02f)
        {
            Time.frameCount++;
            Time.unscaledDeltaTime = seconds;
            for (fixedTime += seconds * Time.timeScale; fixedTime >= Time.fixedDeltaTime - 1e-6; fixedTime -= Time.fixedDeltaTime)
            {
                Time.deltaTime = Time.fixedDeltaTime;
                Run("FixedUpdate");
                foreach (var body in Live().OfType<Rigidbody>())
                {
                    body.transform.position += body.linearVelocity * Time.fixedDeltaTime;
                }
            }
            Time.deltaTime = seconds * Time.timeScale;
            Run("Update");
            coroutines.ToList().ForEach(c => c.Step());
            coroutines.RemoveAll(c => c.done);
            destroyQueue.ForEach(Remove);
            destroyQueue.Clear();
            Input.EndFrame();
            SceneManager.LoadPending();
        }

        // An empty scene, as at the start of the program.
        public static void Reset()
        {
            Clear();
            fixedTime = 0;
            Time.timeScale = 1f;
            Input.Reset();
            SceneManager.Reset();
        }

        // A scene load: every GameObject goes, time and input stay.
        internal static void Clear() => objects.ToList().ForEach(Remove);

        internal static void StopCoroutines(GameObject gameObject)
        {
            coroutines.ForEach(c => c.done |= c.owner.gameObject == gameObject);
        }

        private static void Remove(GameObject gameObject)
        {
            gameObject.destroyed = true;
            gameObject.components.ForEach(c => c.destroyed = true);
            objects.Remove(gameObject);
            StopCoroutines(gameObject);
        }

        // Start runs once, before a component's first FixedUpdate or Update.
        private static void Run(string message)
        {
            // One snapshot: a component made during this pass waits for the next, Start first.
            var live = Live();
            foreach (var component in live.Where(c => !c.started && Runs(c)))
            {
                component.started = true;
                component.Send("Start");
            }
            foreach (var component in live.Where(Runs))
            {
                component.Send(message);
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
        private static readonly HashSet<object> down = new HashSet<object>();

        public static float GetAxisRaw(string axisName) => axes.TryGetValue(axisName, out var value) ? value : 0f;
        public static bool GetButtonDown(string buttonName) => down.Contains(buttonName);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);

        // An axis holds its value, from -1 to 1, until it is set again.
        public static void SetAxis(string axisName, float value) => axes[axisName] = value;

        // A button (by name) or a KeyCode, down until the end of the next frame.
        public static void Press(object buttonOrKey) => down.Add(buttonOrKey);

        internal static void EndFrame() => down.Clear();

        internal static void Reset()
        {
            axes.Clear();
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

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        public static string[] scenesInBuild = new string[0];
        public static event Action<Scene> sceneLoaded;

        private static Scene active;
        private static Scene? pending;

        public static Scene GetActiveScene() => active;

        public static void LoadScene(string sceneName) => LoadScene(Array.IndexOf(scenesInBuild, sceneName));

        // Takes effect at the end of the frame.
        public static void LoadScene(int sceneBuildIndex)
        {
            if (sceneBuildIndex < 0 || sceneBuildIndex >= scenesInBuild.Length)
            {
                Console.WriteLine($"Error: cannot load scene {sceneBuildIndex}: it is not in the build list");
                return;
            }
            pending = new Scene { name = scenesInBuild[sceneBuildIndex], buildIndex = sceneBuildIndex };
        }

        internal static void LoadPending()
        {
            if (pending == null)
            {
                return;
            }
            Engine.Clear();
            active = pending.Value;
            pending = null;
            sceneLoaded?.Invoke(active);
        }

        internal static void Reset()
        {
            scenesInBuild = new string[0];
            active = default;
            pending = null;
            sceneLoaded = null;
        }
    }
}
