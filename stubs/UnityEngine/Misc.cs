// Stand-in for the Unity engine (not available here): rendering state without drawing, sound state
// without sound, the device (touches, gyroscope, screen, vibration), PlayerPrefs kept in a file, the
// console, and the editor-only attributes (they compile and do nothing).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    /// <summary>
    /// Attributes, rendering, audio, device, logging and preference classes keep state in fields or
    /// a text file and produce no real output; the members that depart from Unity are noted.
    /// </summary>
    public class SerializeField : Attribute { }
    public class HideInInspector : Attribute { }
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public readonly Type type;
        public RequireComponent(Type type) { this.type = type; }
    }

    public class Shader : Object
    {
        /// <summary>
        /// Gives a new Shader with the given name for any name, where Unity returns null for a
        /// shader it cannot find.
        /// </summary>
        public static Shader Find(string name) { return new Shader { name = name }; }
    }

    public class Material : Object
    {
        public Shader shader;
        Material() { }
        public Material(Shader shader) { this.shader = shader; name = shader == null ? "" : shader.name; }
        public Material(string name) { this.name = name; }
    }

    public class Renderer : Behaviour
    {
        public Material sharedMaterial;
        /// <summary>
        /// Hands back the shared material itself, while Unity's Renderer.material makes a
        /// per-renderer copy, so here a change through it reaches every renderer sharing that
        /// material.
        /// </summary>
        public Material material { get { return sharedMaterial; } set { sharedMaterial = value; } }
    }

    public class MeshRenderer : Renderer { }

    public class LineRenderer : Renderer
    {
        public Vector3[] positions = new Vector3[0];
        public Color startColor, endColor;
        public float startWidth, endWidth;
        public void SetVertexCount(int count) { Array.Resize(ref positions, count); }
        public void SetPosition(int index, Vector3 position) { positions[index] = position; }
        public void SetColors(Color start, Color end) { startColor = start; endColor = end; }
        public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
    }

    public class ParticleEmitter : Component
    {
        public bool emit = true;
        public float minSize, maxSize;
    }

    public class Animation : Behaviour
    {
        public bool isPlaying;
        public void Play() { isPlaying = true; }
    }

    public static class RenderSettings
    {
        public static Material skybox;
        public static bool fog;
        public static float fogDensity;
        public static Color fogColor;
    }

    public static class Resources
    {
        /// <summary>One T per placeholder file under the build output's Resources/path.</summary>
        public static T[] LoadAll<T>(string path) where T : Object
        {
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            if (!Directory.Exists(dir)) return new T[0];
            string[] files = Directory.GetFiles(dir);
            Array.Sort(files, StringComparer.Ordinal);
            return Array.ConvertAll(files, f =>
            {
                T o = (T)Activator.CreateInstance(typeof(T), true);
                o.name = Path.GetFileNameWithoutExtension(f);
                return o;
            });
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60;

        /// <summary>The enabled camera tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
                {
                    Camera c = go.GetComponent<Camera>();
                    if (c != null && c.enabled) return c;
                }
                return null;
            }
        }

        /// <summary>Perspective projection in pixels; z is the depth in front of the camera.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float f = Screen.height / 2f / (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2);
            float z = Mathf.Abs(p.z) < 1e-6f ? 1e-6f : p.z;
            return new Vector3(Screen.width / 2f + p.x * f / z, Screen.height / 2f + p.y * f / z, p.z);
        }
    }

    public static class Screen
    {
        public static int width = 1280, height = 720;
        public static int sleepTimeout;
    }

    public static class SleepTimeout { public const int NeverSleep = -1; }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop, mute;
        public float pitch = 1, volume = 1;
        public bool isPlaying { get; private set; }
        bool paused;
        /// <summary>The last one-shot sound played, what a listener would have heard.</summary>
        public AudioClip lastOneShot;
        /// <summary>
        /// With no playback clock, isPlaying stays true until Stop or Pause, even for a non-looping
        /// clip that Unity would let finish.
        /// </summary>
        public void Play() { isPlaying = true; paused = false; }
        public void Stop() { isPlaying = paused = false; }
        public void Pause() { paused = isPlaying; isPlaying = false; }
        public void UnPause() { if (paused) Play(); }
        public void PlayOneShot(AudioClip clip, float volumeScale = 1) { lastOneShot = clip; }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    /// <summary>The touches on the screen, set by the start.</summary>
    public static class Input
    {
        public static Touch[] touches = new Touch[0];
        public static int touchCount { get { return touches.Length; } }
    }

    public static class SystemInfo
    {
        public static bool supportsGyroscope;
    }

    public static class Handheld
    {
        public static void Vibrate() { Engine.Log.WriteLine("vibrate"); }
    }

    public static class Application
    {
        public static bool isPlaying { get { return true; } }
        public static void OpenURL(string url) { Engine.Log.WriteLine("OpenURL " + url); }
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Log.WriteLine(message); }
        public static void LogWarning(object message) { Engine.Log.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Engine.Log.WriteLine("Error: " + message); }
    }

    public static class Gizmos
    {
        public static Color color;
        public static void DrawWireSphere(Vector3 center, float radius) { }
        public static void DrawLine(Vector3 from, Vector3 to) { }
    }

    /// <summary>Settings and scores kept in a file (tab-separated key, kind, value), so they survive a restart.</summary>
    public static class PlayerPrefs
    {
        static string _path = "PlayerPrefs.txt";
        static Dictionary<string, object> values;

        public static string path { get { return _path; } set { _path = value; values = null; } }

        static Dictionary<string, object> Values
        {
            get
            {
                if (values != null) return values;
                values = new Dictionary<string, object>();
                if (File.Exists(_path))
                {
                    foreach (string line in File.ReadAllLines(_path))
                    {
                        string[] p = line.Split('\t');
                        if (p.Length < 3) continue;
                        values[p[0]] = p[1] == "i" ? int.Parse(p[2]) : (object)p[2];
                    }
                }
                return values;
            }
        }

        /// <summary>
        /// Each set rewrites the whole file at once, where Unity keeps changes in memory until Save
        /// or quit; tabs and newlines in a value become spaces on disk, so a string reloaded later
        /// can differ from the one set.
        /// </summary>
        static void Set(string key, object value)
        {
            Values[key] = value;
            Save();
        }

        public static void Save()
        {
            List<string> lines = new List<string>();
            foreach (KeyValuePair<string, object> pair in Values)
            {
                string kind = pair.Value is int ? "i" : "s";
                lines.Add(pair.Key + "\t" + kind + "\t" + pair.Value.ToString().Replace('\t', ' ').Replace('\n', ' '));
            }
            File.WriteAllLines(_path, lines);
        }

        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteKey(string key) { Values.Remove(key); Save(); }
        public static int GetInt(string key, int defaultValue = 0) { object v; return Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
        public static string GetString(string key, string defaultValue = "") { object v; return Values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value); }
    }
}

namespace UnityEngine.UI
{
    public class Image : MonoBehaviour
    {
        public float fillAmount = 1;
    }
}

namespace UnityEngine.VR
{
    public static class InputTracking
    {
        /// <summary>The headset is not here: the count of recenter requests is all that is kept.</summary>
        public static int recenterCount;
        public static void Recenter() { recenterCount++; }
    }
}
