// Stand-in for Unity's components that only hold values: audio, animation, particles, rendering, camera, text and UI.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity components as plain fields and flags; Play and Stop only flip isPlaying, and
    /// nothing is heard, animated or drawn.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public bool loop;
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class AnimationState
    {
        public float speed = 1, time;
    }

    public class Animation : Behaviour
    {
        [NonSerialized] readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        public bool isPlaying { get; private set; }
        public AnimationState this[string clip] => states.TryGetValue(clip, out AnimationState s) ? s : states[clip] = new AnimationState();
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        /// <summary>
        /// This does nothing here, unlike Unity, which applies the current animation states to the
        /// object.
        /// </summary>
        public void Sample() { }
    }

    public class ParticleSystem : Component
    {
        public int emitted { get; private set; }
        public void Emit(int count) { emitted += count; }
    }

    public class Material
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        public Color GetColor(string property) { return colors.TryGetValue(property, out Color c) ? c : new Color(1, 1, 1, 1); }
        public void SetColor(string property, Color color) { colors[property] = color; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        [NonSerialized] Material own;
        public Material material { get { return own ?? (own = new Material()); } set { own = value; } }
    }

    public class MeshRenderer : Renderer { }

    public class Mesh
    {
        public Vector3[] vertices, normals;
        public int[] triangles;
        public Vector2[] uv;
    }

    public class MeshFilter : Component
    {
        public Mesh mesh;
    }

    public enum CameraClearFlags { }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public int cullingMask = -1;

        public static Camera main
        {
            get
            {
                foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
                    foreach (Camera c in go.GetComponents<Camera>()) if (c.enabled) return c;
                return null;
            }
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            float tan = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
            float x = (position.x / Screen.width * 2 - 1) * tan * Screen.width / Screen.height;
            float y = (position.y / Screen.height * 2 - 1) * tan;
            return new Ray(transform.position, transform.rotation * new Vector3(x, y, 1));
        }
    }

    public class TextMesh : Component
    {
        public string text;
    }

    public class RectTransform : Component
    {
        public Vector2 sizeDelta, offsetMax;
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }

    public class Slider : Behaviour
    {
        public class SliderEvent
        {
            readonly List<Action<float>> listeners = new List<Action<float>>();
            public void AddListener(Action<float> call) { listeners.Add(call); }
            internal void Invoke(float v) { foreach (Action<float> l in listeners.ToArray()) l(v); }
        }

        float current;
        [NonSerialized] public SliderEvent onValueChanged = new SliderEvent();

        public float value
        {
            get { return current; }
            // Unlike Unity's Slider, this does no clamping to a minimum or maximum.
            set { if (current == value) return; current = value; onValueChanged.Invoke(value); }
        }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> values = new Dictionary<string, float>();
        /// <summary>
        /// This always returns true here, while Unity returns false for a name that is not an
        /// exposed parameter.
        /// </summary>
        public bool SetFloat(string name, float value) { values[name] = value; return true; }
        public bool GetFloat(string name, out float value) { return values.TryGetValue(name, out value); }
    }
}

namespace UnityEngine.SceneManagement
{
    // Scripts name this namespace in a using; nothing in it is called.
    internal static class SceneManager { }
}

namespace UnityEngine.Networking
{
    // Scripts name this namespace in a using; nothing in it is called.
    internal static class NetworkNamespace { }
}
