// Stand-in for the Unity engine: plain components, settings, resources, logging and web requests.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public Type[] types;
        public RequireComponent(params Type[] types) { this.types = types; }
    }
    public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public class HideInInspector : Attribute { }

    public class Sprite : Object { }
    public class AudioClip : Object { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color;
    }

    // No audio device: playing is only recorded.
    public class AudioSource : Component
    {
        public bool isPlaying;
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip clip) { }
    }

    public class Rigidbody2D : Component
    {
        public float gravityScale = 1f;
        public Vector2 velocity;
        internal Vector2 force;
        public void AddForce(Vector2 f) { force = force + f; }
    }

    public class BoxCollider2D : Component
    {
        public Vector2 size = new Vector2(1f, 1f);
    }

    public class BoxCollider : Component
    {
        public Vector3 size = new Vector3(1f, 1f, 1f);
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    // Int keys, kept in the file at path between runs; with no path they stay in memory.
    public static class PlayerPrefs
    {
        public static string path;
        static Dictionary<string, int> values;
        static Dictionary<string, int> Values => values ??= path != null && File.Exists(path)
            ? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out int v) ? v : defaultValue;
        public static void SetInt(string key, int value) { Values[key] = value; }
        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static void DeleteAll() { values = new Dictionary<string, int>(); }
        public static void Save()
        {
            if (path != null) File.WriteAllLines(path, Values.Select(p => p.Key + "=" + p.Value));
        }
    }

    // Prefabs that the host registers under their paths.
    public static class Resources
    {
        static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();

        public static void Register(string path, GameObject prefab)
        {
            Engine.Tree(prefab).ToList().ForEach(g => Engine.objects.Remove(g));
            prefabs[path] = prefab;
        }

        public static Object Load(string path) => prefabs.GetValueOrDefault(path);
        public static Object[] LoadAll(string path) => LoadAll<Object>(path);
        public static T[] LoadAll<T>(string path) where T : Object =>
            prefabs.Where(p => p.Key.StartsWith(path + "/")).Select(p => p.Value).OfType<T>().ToArray();
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine("log: " + message); }
    }

    // Opening a page and quitting are only recorded.
    public static class Application
    {
        public static string openedURL;
        public static bool quit;
        public static void OpenURL(string url) { openedURL = url; }
        public static void Quit() { quit = true; }
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier => Environment.MachineName;
    }

    // A POST over HttpClient; a coroutine that yields it resumes when it is done.
    public class WWW
    {
        static readonly HttpClient client = new HttpClient(new HttpClientHandler { UseProxy = false }) { Timeout = TimeSpan.FromSeconds(10) };
        readonly Task<string> request;

        public WWW(string url, byte[] postData, Dictionary<string, string> headers)
        {
            var content = new ByteArrayContent(postData);
            foreach (var h in headers) content.Headers.TryAddWithoutValidation(h.Key, h.Value);
            request = Post(url, content);
        }

        static async Task<string> Post(string url, HttpContent content)
        {
            HttpResponseMessage response = await client.PostAsync(url, content);
            response.EnsureSuccessStatusCode();
            return await response.Content.ReadAsStringAsync();
        }

        internal void Wait() { request.ContinueWith(r => { }).Wait(); }
        public string text => request.IsCompletedSuccessfully ? request.Result : string.Empty;
        public string error => request.IsFaulted ? request.Exception.InnerException.Message : null;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void Invoke() { listeners.ForEach(l => l()); }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component { public string text = string.Empty; }
    public class InputField : Component { public string text = string.Empty; }
    public class Image : Component { public Sprite sprite; }
    public class Button : Component { public Events.UnityEvent onClick = new Events.UnityEvent(); }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current;
        public GameObject currentSelectedGameObject { get; private set; }
        void Awake() { current = this; }
        public void SetSelectedGameObject(GameObject selected) { currentSelectedGameObject = selected; }
    }
}
