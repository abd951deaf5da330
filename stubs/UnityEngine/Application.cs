// Stand-in for Unity, written for this project: the player loop, the list of levels, time and the pad.
// The host (example/) gives the levels and the pad's state and steps the frames.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1f;
    }

    public enum KeyCode { Space, Escape }

    public static class Input
    {
        static Dictionary<string, float> axes = new Dictionary<string, float>();
        static HashSet<string> held = new HashSet<string>(), down = new HashSet<string>();

        // Host: the pad's axes and the buttons or keys held; each is down on the next frame only.
        public static void SetPad(Dictionary<string, float> padAxes, IEnumerable<string> names)
        {
            axes = padAxes;
            held = new HashSet<string>(names);
            down = new HashSet<string>(held);
        }

        internal static void EndFrame() => down.Clear();

        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0f;
        public static bool GetButtonDown(string buttonName) => down.Contains(buttonName);
        public static bool GetKey(KeyCode key) => held.Contains(key.ToString());
        public static bool anyKey => held.Count > 0;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Gizmos
    {
        public static Color color;
        /// <summary>
        /// Draws nothing in this stub; Unity draws a wireframe sphere in the Scene view.
        /// </summary>
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }

    public static class Application
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<Object> toDestroy = new List<Object>();
        internal static List<(MonoBehaviour target, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
        static int levelToLoad = -1;

        // Host: the list of levels; each builds its scene.
        public static List<Action> levels = new List<Action>();
        public static int loadedLevel { get; private set; }
        /// <summary>
        /// A settable field here, true unless set; in Unity it is a read-only property.
        /// </summary>
        public static bool isPlaying = true;

        public static void LoadLevel(int index) => levelToLoad = index;

        // Host: an empty world, time at 0, then level index.
        public static void Run(int index)
        {
            Clear();
            Time.time = 0f;
            Time.timeScale = 1f;
            Input.SetPad(new Dictionary<string, float>(), new string[0]);
            Build(index);
        }

        static void Clear()
        {
            scene.ToArray().ToList().ForEach(go => go.MarkDestroyed());
            toDestroy.Clear();
            invokes.Clear();
            Physics.Reset();
            levelToLoad = -1;
        }

        static void Build(int index)
        {
            loadedLevel = index;
            levels[index]();
        }

        static void Each(string message)
        {
            foreach (MonoBehaviour m in Object.FindObjectsOfType<MonoBehaviour>())
                if (m.started && m.gameObject.activeInHierarchy && !m.destroyed)
                    m.Call(message);
        }

        // Host: one frame of the given length.
        public static void Frame(float length = 0.02f)
        {
            Time.deltaTime = length * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (MonoBehaviour m in Object.FindObjectsOfType<MonoBehaviour>())
            {
                if (m.awoken && !m.started && m.gameObject.activeInHierarchy)
                {
                    m.started = true;
                    m.Call("Start");
                }
            }
            if (Time.timeScale > 0f)
            {
                // One FixedUpdate pass and one physics step per frame, using the frame's own
                // deltaTime; Unity runs as many fixed steps of Time.fixedDeltaTime as the elapsed
                // time calls for, possibly none.
                Each("FixedUpdate");
                Physics.Step(Time.deltaTime);
            }
            Each("Update");
            foreach (var due in invokes.Where(i => i.time <= Time.time).ToList())
            {
                invokes.Remove(due);
                if (due.target != null)
                    due.target.Call(due.method);
            }
            Each("LateUpdate");
            foreach (GameObject go in toDestroy.OfType<GameObject>().ToList())
            {
                go.transform.parent?.children.Remove(go.transform);
                go.MarkDestroyed();
            }
            toDestroy.Clear();
            Input.EndFrame();
            if (levelToLoad >= 0)
            {
                int index = levelToLoad;
                Clear();
                Build(index);
            }
        }
    }
}
