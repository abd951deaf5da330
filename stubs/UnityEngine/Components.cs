// Stand-in for Unity, written for this project: cameras, lights, materials, animators, audio, canvases and
// UI. Nothing is drawn or heard: each keeps its values for the host to print and the tests to read.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum RenderMode { ScreenSpaceOverlay, WorldSpace }

    public class Camera : Component
    {
        public float fieldOfView = 60f;
        /// <summary>
        /// The first Camera found, whatever its tag; Unity returns the first enabled camera tagged
        /// MainCamera.
        /// </summary>
        public static Camera main => FindObjectsOfType<Camera>().FirstOrDefault();
    }

    public class Light : Component
    {
        public float intensity = 1f;
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Material : Object
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public void SetColor(string name, Color value) => values[name] = value;
        public void SetFloat(string name, float value) => values[name] = value;
        public void SetVector(string name, Vector3 value) => values[name] = value;
        public Color GetColor(string name) => (Color)values[name];
        public float GetFloat(string name) => (float)values[name];
    }

    public class Animator : Component
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public void SetFloat(string name, float value) => values[name] = value;
        public void SetBool(string name, bool value) => values[name] = value;
        public float GetFloat(string name) => values.TryGetValue(name, out object v) ? (float)v : 0f;
        public bool GetBool(string name) => values.TryGetValue(name, out object v) && (bool)v;
    }

    public class AudioClip : Object { }

    public class Sprite : Object { }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }

        /// <summary>
        /// isPlaying stays true until Stop in this stub, because no clip time passes; in Unity it
        /// turns false once a non-looping clip ends.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Canvas : Component
    {
        public RenderMode renderMode;
        public Camera worldCamera;
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Text : Graphic
    {
        public string text = "";
        public bool resizeTextForBestFit;
        public int resizeTextMinSize, resizeTextMaxSize;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Button : MonoBehaviour
    {
        public bool interactable = true;
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            readonly List<System.Action> listeners = new List<System.Action>();
            public void AddListener(System.Action call) => listeners.Add(call);
            public void Invoke() => listeners.ForEach(call => call());
        }
    }

    public class CanvasScaler : MonoBehaviour
    {
        public float dynamicPixelsPerUnit = 1f;
    }
}

namespace UnityStandardAssets.ImageEffects
{
    public class VignetteAndChromaticAberration : UnityEngine.MonoBehaviour
    {
        public float intensity, chromaticAberration, blur;
    }
}
