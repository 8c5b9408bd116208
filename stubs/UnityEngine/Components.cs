// Stand-in for the engine's rendering, audio and animation components (UnityEngine): plain holders of their values.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum TransparencySortMode { Orthographic }
    public enum TextAnchor { UpperLeft, MiddleCenter }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public TransparencySortMode transparencySortMode;
        public static Camera main => Engine.AllObjects().Where(g => g.activeInHierarchy && g.tag == "MainCamera").Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
    }

    public class Material : Object
    {
        [NonSerialized] Dictionary<string, Color> colors = new Dictionary<string, Color>();
        public Material(Material source) { name = source.name; colors = new Dictionary<string, Color>(source.colors); }
        internal Material() { name = "Default-Material"; }
        public Color color { get => GetColor("_Color"); set => SetColor("_Color", value); }
        public Color GetColor(string name) => colors.TryGetValue(name, out Color c) ? c : name == "_Color" ? Color.white : new Color(0, 0, 0, 0);
        public void SetColor(string name, Color value) => colors[name] = value;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material sharedMaterial = new Material();
        [NonSerialized] Material own;
        public Material material { get => own ??= sharedMaterial = new Material(sharedMaterial); set => own = sharedMaterial = value; }
    }
    public class MeshRenderer : Renderer { }

    public class LineRenderer : Renderer
    {
        Vector3[] points = new Vector3[2];
        public int positionCount { get => points.Length; set => Array.Resize(ref points, Math.Max(0, value)); }
        public void SetPosition(int index, Vector3 position) { if (index < 0 || index >= points.Length) Debug.LogError("LineRenderer.SetPosition index out of bounds!"); else points[index] = position; }
    }

    public class TextMesh : Component { public string text = "Hello World"; }

    public class Texture2D : Object
    {
        public Texture2D(int width, int height) { }
    }

    public class Sprite : Object
    {
        public Rect rect { get; private set; }
        public Vector2 pivot { get; private set; }
        public float pixelsPerUnit { get; private set; }
        public Bounds bounds => new Bounds(new Vector3((rect.width / 2 - pivot.x) / pixelsPerUnit, (rect.height / 2 - pivot.y) / pixelsPerUnit), new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0));
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f) =>
            new Sprite { rect = rect, pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height), pixelsPerUnit = pixelsPerUnit, name = texture?.name ?? "" };
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = (float)lengthSamples / frequency };
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        [NonSerialized] double startedAt = -1;
        public bool isPlaying => startedAt >= 0 && clip != null && isActiveAndEnabled && (loop || Time.exactUnscaled - startedAt < clip.length);
        /// <summary>
        /// Play only records the unscaled start time and no sound is made; isPlaying is then worked
        /// out from that time and the clip length.
        /// </summary>
        public void Play() { startedAt = Time.exactUnscaled; }
        public void Stop() { startedAt = -1; }
    }

    public struct AnimatorStateInfo
    {
        internal string state;
        public bool IsName(string name) => state == name;
    }

    public class Animator : Behaviour
    {
        [NonSerialized] string state = "";
        [NonSerialized] Dictionary<string, int> ints = new Dictionary<string, int>();
        /// <summary>
        /// The new state shows in GetCurrentAnimatorStateInfo at once, while Unity's Animator
        /// switches states on its next update.
        /// </summary>
        public void Play(string stateName) => state = stateName;
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { state = state };
        public void SetInteger(string name, int value) => ints[name] = value;
        public int GetInteger(string name) => ints.TryGetValue(name, out int v) ? v : 0;
    }

    public class ParticleSystem : Component
    {
        public bool loop = true;
        public int particleCount { get; private set; }
        /// <summary>
        /// Play and Stop do nothing and particles never expire, so particleCount only grows through
        /// Emit.
        /// </summary>
        public void Play() { }
        public void Stop() { }
        public void Emit(int count) => particleCount += count;
    }

    public class CanvasGroup : Component { public float alpha = 1f; }

    [Serializable] public class GUIStyleState { public Color textColor; }
    [Serializable] public class GUIStyle { public GUIStyleState normal = new GUIStyleState(); }
}
