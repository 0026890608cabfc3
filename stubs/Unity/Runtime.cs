// Stand-in for the Unity engine (UnityEngine): the application, Resources loading from a folder,
// sound sources that print what they play, cameras, renderers with blend shapes, particle systems
// and canvas groups. Plain: nothing is drawn and no sound is heard.
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Application
    {
        /// <summary>Set by the player (or a test): the folder save files go to.</summary>
        public static string persistentDataPath { get; set; } = ".";
        public static event Action quitting;
        public static void Quit() => quitting?.Invoke();
    }

    public class TextAsset : Object
    {
        public string text { get; internal set; }
    }

    public class AudioClip : Object
    {
        public float length { get; internal set; }
    }

    /// <summary>Loads from a folder on disk: a text file as TextAsset, a sound file as AudioClip.</summary>
    public static class Resources
    {
        static readonly string[] soundExt = { ".wav", ".mp3", ".ogg" };

        /// <summary>Set by the player (or a test): the folder standing for Assets/Resources.</summary>
        public static string rootFolder { get; set; } = "Resources";

        public static Object Load(string path)
        {
            string full = Path.Combine(rootFolder, path.Replace('\\', '/'));
            string dir = Path.GetDirectoryName(full);
            if (!Directory.Exists(dir)) return null;
            string file = Directory.GetFiles(dir, Path.GetFileName(full) + ".*").OrderBy(f => f).FirstOrDefault();
            if (file == null) return null;
            string n = Path.GetFileNameWithoutExtension(file);
            if (soundExt.Contains(Path.GetExtension(file).ToLowerInvariant()))
                return new AudioClip { name = n, length = WavLength(file) };
            return new TextAsset { name = n, text = File.ReadAllText(file) };
        }

        public static T Load<T>(string path) where T : Object => Load(path) as T;

        static float WavLength(string file)
        {
            byte[] b = File.ReadAllBytes(file);
            int byteRate = b.Length >= 44 ? BitConverter.ToInt32(b, 28) : 0;
            return byteRate > 0 ? (b.Length - 44) / (float)byteRate : 0;
        }
    }

    /// <summary>Stands in for a speaker: each clip that starts is printed on one line.</summary>
    public class AudioSource : Behaviour
    {
        float vol = 1f, playStart = -1;

        public AudioClip clip;
        public bool loop;
        public float volume { get => vol; set => vol = Mathf.Clamp(value, 0, 1); }

        public bool isPlaying => playStart >= 0 && clip != null && (loop || Time.time - playStart < clip.length);

        public void Play()
        {
            playStart = Time.time;
            Print(clip);
        }

        public void PlayOneShot(AudioClip c) => Print(c);

        public void Stop() => playStart = -1;

        void Print(AudioClip c)
        {
            if (c == null) Console.WriteLine($"sound {name}: called with a null AudioClip");
            else Console.WriteLine($"sound {name}: {c.name} volume {vol:0.##}");
        }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;

        public static Camera main => GameObject.all.Where(g => g.CompareTag("MainCamera") && g.activeInHierarchy)
            .Select(g => g.GetComponent<Camera>()).FirstOrDefault(c => c != null);

        /// <summary>An orthographic view along z: (0, 0) bottom left, (1, 1) top right.</summary>
        public Vector3 WorldToViewportPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            float aspect = (float)Screen.width / Screen.height;
            return new Vector3((p.x - c.x) / (2 * orthographicSize * aspect) + 0.5f, (p.y - c.y) / (2 * orthographicSize) + 0.5f, p.z - c.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 v = WorldToViewportPoint(p);
            return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        }
    }

    public static class RectTransformUtility
    {
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = screenPoint - rect.ScreenCentre();
            return true;
        }
    }

    public class Sprite : Object { }

    public class Material : Object { }

    public class Renderer : Component
    {
        Material[] mats = new Material[1];
        /// <summary>A copy, as in Unity: change it and assign it back.</summary>
        public Material[] materials { get => (Material[])mats.Clone(); set => mats = (Material[])value.Clone(); }
    }

    public class Mesh : Object
    {
        internal string[] shapes = new string[0];
        public Mesh(params string[] blendShapeNames) { shapes = blendShapeNames; }
        public int blendShapeCount => shapes.Length;
        public string GetBlendShapeName(int index) => shapes[index];
    }

    public class SkinnedMeshRenderer : Renderer
    {
        float[] weights = new float[0];
        Mesh mesh;

        public Mesh sharedMesh
        {
            get => mesh;
            set { mesh = value; weights = new float[value.blendShapeCount]; }
        }

        /// <summary>Unity logs an out-of-range index; so does this, and the weights stay as they were.</summary>
        public void SetBlendShapeWeight(int index, float value)
        {
            if (index < 0 || index >= weights.Length) Console.WriteLine($"error: Array index ({index}) is out of bounds (size={weights.Length})");
            else weights[index] = value;
        }

        public float GetBlendShapeWeight(int index) => weights[index];
    }

    /// <summary>Plain: no particles are made.</summary>
    public class ParticleSystem : Component
    {
        public void Play() { }
        public void Stop() { }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
    }
}
