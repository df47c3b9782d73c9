// Stand-in for the game engine's audio, particle, animation, rendering, camera, old GUI,
// resources and settings API (not the engine itself): plain state, no sound and no drawing.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        AudioClip() { }
        public float length { get; private set; }
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    public class AudioSource : Behaviour
    {
        bool playing;
        public AudioClip clip;
        public float volume = 1, pitch = 1, minDistance = 1;
        public bool ignoreListenerPause;
        // A disabled source does not play.
        public bool isPlaying { get { return playing && isActiveAndEnabled; } }
        public void Play() { playing = isActiveAndEnabled; }
        public void Stop() { playing = false; }
    }

    public class AudioListener : Behaviour { public static bool pause; }

    // Counts what it emits; nothing is simulated.
    public class ParticleSystem : Component
    {
        bool emitting = true;
        int count;
        public int particleCount { get { return count; } }
        public EmissionModule emission { get { return new EmissionModule(this); } }

        /// <summary>
        /// An empty body: unlike Unity's Play, this starts no emission and spawns nothing, so only
        /// Emit raises particleCount.
        /// </summary>
        public void Play(bool withChildren = true) { }
        // As the engine: fast-forwards (here: nothing to advance); a restart clears the count.
        public void Simulate(float t, bool withChildren = true, bool restart = true)
        {
            foreach (var p in Systems(withChildren)) if (restart) p.count = 0;
        }
        public void Emit(Vector3 position, Vector3 velocity, float size, float lifetime, Color32 color) { count++; }
        ParticleSystem[] Systems(bool withChildren) { return withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this }; }

        public struct EmissionModule
        {
            readonly ParticleSystem system;
            internal EmissionModule(ParticleSystem system) { this.system = system; }
            public bool enabled { get { return system.emitting; } set { system.emitting = value; } }
        }
    }

    // Remembers parameters; a set trigger stays set (no state machine consumes it).
    public class Animator : Behaviour
    {
        Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetTrigger(string name) { bools[name] = true; }
    }

    public class Shader : Object
    {
        Shader() { }
        /// <summary>
        /// Always returns a new Shader with the asked-for name, whereas Unity returns null for a
        /// shader it cannot find.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        Dictionary<string, Color> colors = new Dictionary<string, Color>();
        public Shader shader;
        public Material(Shader shader) { this.shader = shader; }
        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public void SetColor(string name, Color value) { colors[name] = value; }
        public Color GetColor(string name) { return colors.TryGetValue(name, out Color c) ? c : default(Color); }
    }

    public class Renderer : Component
    {
        // The renderer's own array: no per-renderer material instances are made.
        public Material[] materials = new Material[0];
        public Material material { get { return materials.Length > 0 ? materials[0] : null; } }
    }

    public class MeshRenderer : Renderer { }

    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public Color[] colors = new Color[0];
        public int[] triangles = new int[0];
    }

    public class Texture : Object
    {
        protected Texture() { }
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Sprite : Object
    {
        Sprite() { }
        /// <summary>
        /// The texture, rect and pivot are ignored and the sprite keeps none of them, unlike
        /// Unity's Sprite.Create.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite(); }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; private set; }
    }

    public class GUITexture : Behaviour
    {
        public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        public Rect pixelInset;
        // pixelInset placed at the viewport position of the transform.
        public bool HitTest(Vector3 screenPosition)
        {
            Vector3 p = transform.position;
            var r = new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
            return r.Contains(screenPosition);
        }
    }

    public class GUIText : Behaviour
    {
        public string text = "";
        public int fontSize;
    }

    public static class GUI
    {
        // No screen: draws nothing.
        public static void DrawTexture(Rect position, Texture image) { }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public static Camera main { get { return Engine.Live<Camera>().Find(c => c.CompareTag("MainCamera")); } }
        public static Camera[] allCameras { get { return Engine.Live<Camera>().ToArray(); } }

        // Perspective of fieldOfView degrees (vertical) from the transform; z is the depth along forward.
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float f = Screen.height / 2f / MathF.Tan(fieldOfView * MathF.PI / 360f);
            return new Vector3(Screen.width / 2f + p.x / p.z * f, Screen.height / 2f + p.y / p.z * f, p.z);
        }
    }

    public static class Resources
    {
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        // path + any extension under the output's Resources folder: text files as TextAsset,
        // images as a blank Texture2D or Sprite; missing or of another type: null.
        public static Object Load(string path, Type systemTypeInstance)
        {
            if (string.IsNullOrEmpty(path)) return null;
            string full = Path.Combine(AppContext.BaseDirectory, "Resources", path), dir = Path.GetDirectoryName(full), name = Path.GetFileName(full);
            if (!Directory.Exists(dir)) return null;
            foreach (var file in Directory.GetFiles(dir, name + ".*"))
            {
                if (Path.GetFileNameWithoutExtension(file) != name) continue;
                Object o;
                switch (Path.GetExtension(file).ToLowerInvariant())
                {
                    case ".txt": case ".json": case ".bytes": o = new TextAsset(File.ReadAllText(file)); break;
                    case ".png": case ".jpg": case ".jpeg":
                        var tex = new Texture2D(0, 0) { name = name };
                        o = systemTypeInstance == typeof(Sprite) ? Sprite.Create(tex, new Rect(0, 0, 0, 0), new Vector2(0.5f, 0.5f)) : tex;
                        break;
                    default: continue;
                }
                o.name = name;
                if (systemTypeInstance.IsInstanceOfType(o)) return o;
            }
            return null;
        }

        public static Object[] FindObjectsOfTypeAll(Type type) { return Engine.All<Object>().FindAll(type.IsInstanceOfType).ToArray(); }
    }

    public class WWW
    {
        // Form-style escaping as the engine documents: "Testing 1,2,3" → "Testing+1%2c2%2c3".
        public static string EscapeURL(string s) { return System.Web.HttpUtility.UrlEncode(s); }
    }

    public static class QualitySettings
    {
        static int level;
        public static void SetQualityLevel(int index, bool applyExpensiveChanges = true) { level = index; }
        public static int GetQualityLevel() { return level; }
    }

    public class Terrain : Behaviour
    {
        public bool drawTreesAndFoliage = true;
        public float heightmapPixelError = 5;
    }
}
