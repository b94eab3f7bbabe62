// Stand-in for the Unity engine (UnityEngine), not Unity itself: time, input, the application,
// prefs, resources, sound, textures, yield instructions and the web, with only the members that
// the game's scripts call. Application prints what it is asked to do.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// Always 0.02 here, in Update as in FixedUpdate; in Unity, deltaTime in Update is the real
        /// length of the last frame.
        /// </summary>
        public static float deltaTime { get { return Engine.frameTime; } }
        public static float time;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();
        public static int Range(int min, int max) { return random.Next(min, max); }
    }

    public enum KeyCode { None, Escape }

    public static class Input
    {
        // The key that the host holds down.
        public static KeyCode heldKey;
        public static bool GetKey(KeyCode key) { return key != KeyCode.None && key == heldKey; }
    }

    public enum RuntimePlatform { Android }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.Android;
        public static string loadedLevelName;
        public static void OpenURL(string url) { Console.WriteLine("Application.OpenURL " + url); }
        public static void Quit() { Console.WriteLine("Application.Quit"); }

        public static void LoadLevel(string name)
        {
            // Only prints and records the name; unlike Unity, no scene is replaced and the current
            // objects keep running.
            Console.WriteLine("Application.LoadLevel " + name);
            loadedLevelName = name;
        }

        public static AsyncOperation LoadLevelAsync(string name)
        {
            Console.WriteLine("Application.LoadLevelAsync " + name);
            loadedLevelName = name;
            return new AsyncOperation();
        }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, string> prefs = new Dictionary<string, string>();
        public static string GetString(string key) { string v; return prefs.TryGetValue(key, out v) ? v : ""; }
        public static void SetString(string key, string value) { prefs[key] = value; }
        /// <summary>
        /// Parses the stored text, so a number saved with SetString comes back from GetInt; Unity
        /// keeps ints and strings apart and would return 0.
        /// </summary>
        public static int GetInt(string key) { int v; return int.TryParse(GetString(key), out v) ? v : 0; }
        public static void SetInt(string key, int value) { prefs[key] = value.ToString(); }
    }

    // Stands for the game's Resources folder: what the host adds stays outside the scene.
    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public static void Add(string name, Object asset)
        {
            assets[name] = asset;
            var go = asset as GameObject;
            if (go != null) Engine.objects.RemoveAll(g => g.transform.IsChildOf(go.transform));
        }

        public static Object Load(string path) { Object o; return assets.TryGetValue(path, out o) ? o : null; }
    }

    public class Camera : Behaviour
    {
        // A 1:1 UI camera: world x and y are screen pixels.
        public Vector3 WorldToScreenPoint(Vector3 position) { return position; }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        bool playing;
        public bool isPlaying { get { return playing && enabled; } }
        public void Play() { playing = enabled; }
        public void Stop() { playing = false; }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
    }

    public class Texture : Object { }

    public class Texture2D : Texture { }

    public struct RaycastHit { }

    public class WaitForSeconds
    {
        public readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation { }

    // A blocking fetch: http://HOST/PATH is read from the folder WWW_ROOT/HOST/PATH.
    public class WWW
    {
        public string data, error;
        public Texture2D texture;

        public WWW(string url)
        {
            try
            {
                var uri = new Uri(url);
                var bytes = File.ReadAllBytes(Path.Combine(Environment.GetEnvironmentVariable("WWW_ROOT") ?? "", uri.Host + uri.AbsolutePath));
                data = Encoding.UTF8.GetString(bytes);
                bool png = bytes.Length > 3 && bytes[0] == 0x89 && bytes[1] == 'P' && bytes[2] == 'N' && bytes[3] == 'G';
                bool jpeg = bytes.Length > 2 && bytes[0] == 0xFF && bytes[1] == 0xD8 && bytes[2] == 0xFF;
                if (png || jpeg) texture = new Texture2D();
            }
            catch (Exception e)
            {
                error = e.Message;
            }
        }
    }
}
