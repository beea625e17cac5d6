// Stand-in for the engine's built-in components and rendering types; there is no renderer here, so
// they keep the state that the scripts set, and clips "play" for one second of engine time.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Animation : Behaviour
    {
        float end = -1;
        public string clip { get; private set; }
        public bool isPlaying { get { return Time.time < end; } }
        public bool Play(string animation) { clip = animation; end = Time.time + 1; return true; }
    }

    public class AudioSource : Behaviour
    {
        float end = -1;
        public bool isPlaying { get { return Time.time < end; } }
        public void Play() { end = Time.time + 1; }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material = new Material();
    }

    public class Material
    {
        readonly Dictionary<string, float> values = new Dictionary<string, float>();
        public Texture2D mainTexture;
        public void SetInt(string name, int value) { values[name] = value; }
        public void SetFloat(string name, float value) { values[name] = value; }
        public float GetFloat(string name) { return values.TryGetValue(name, out float v) ? v : 0; }
        public int GetInt(string name) { return (int)GetFloat(name); }
        public override string ToString() { return string.Join(" ", values.Select(v => v.Key + "=" + v.Value)); }
    }

    public enum TextureFormat { RGBA32 = 4 }
    public enum FilterMode { Point, Bilinear, Trilinear }
    public enum TextureWrapMode { Repeat, Clamp }

    public class Texture2D : Object
    {
        static int lastId;
        readonly int id = ++lastId;
        public readonly int width, height;
        public FilterMode filterMode;
        public TextureWrapMode wrapMode;

        /// <summary>
        /// The format and mipmap arguments are ignored and only the size is kept, where Unity's
        /// Texture2D uses both for its pixel storage.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipmap) { this.width = width; this.height = height; }

        /// <summary>
        /// Gives a counter-based id, not a graphics API pointer as Unity does.
        /// </summary>
        public IntPtr GetNativeTexturePtr() { return new IntPtr(id); }
    }

    public static class GL
    {
        public static void InvalidateState() { }
    }
}

namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
        public class ButtonClickedEvent
        {
            readonly List<Action> listeners = new List<Action>();
            public void AddListener(Action call) { listeners.Add(call); }
            public void Invoke() { foreach (Action call in listeners.ToArray()) call(); }
        }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Image : MonoBehaviour
    {
        public Color color = new Color(1, 1, 1, 1);
    }
}
