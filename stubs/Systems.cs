// Stand-in for the Unity engine (UnityEngine): time, input, screen, camera, the 2D and 3D point
// queries, saved preferences, the application, the log, and the microphone (a device stand-in with
// one device). Only the members that the game's scripts call; the host sets the state.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
        public int fingerId;
    }

    public static class Input
    {
        internal static readonly List<Touch> list = new List<Touch>();
        internal static Vector3 mouse;
        internal static bool held, down, up;
        public static int touchCount => list.Count;
        public static Touch[] touches => list.ToArray();
        public static Touch GetTouch(int index) => list[index];
        public static Vector3 mousePosition => mouse;
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButton(int button) => button == 0 && held;
        public static bool GetMouseButtonUp(int button) => button == 0 && up;
    }

    public static class Screen
    {
        public static int width { get; internal set; } = 1280;
        public static int height { get; internal set; } = 780;
    }

    /// <summary>An orthographic camera: world units per screen follow orthographicSize and the screen's shape.</summary>
    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public Rect rect = new Rect(0, 0, 1, 1);

        public static Camera main => Host.Live
            .Where(o => o.tag == "MainCamera")
            .Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c && c.enabled);

        float HalfWidth => orthographicSize * Screen.width / Screen.height;
        public Vector3 ViewportToWorldPoint(Vector3 v)
        {
            Vector3 p = transform.position;
            return new Vector3(p.x + (v.x - .5f) * 2 * HalfWidth, p.y + (v.y - .5f) * 2 * orthographicSize, p.z + v.z);
        }
        public Vector3 WorldToViewportPoint(Vector3 w)
        {
            Vector3 p = transform.position;
            return new Vector3((w.x - p.x) / (2 * HalfWidth) + .5f, (w.y - p.y) / (2 * orthographicSize) + .5f, w.z - p.z);
        }
        public Vector3 ScreenToWorldPoint(Vector3 s) => ViewportToWorldPoint(new Vector3(s.x / Screen.width, s.y / Screen.height, s.z));
        public Ray ScreenPointToRay(Vector3 s) => new Ray(ScreenToWorldPoint(s), Vector3.forward);
    }

    public static class Physics2D
    {
        /// <summary>With the zero direction the scripts use: the collider under the point.</summary>
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) => new RaycastHit2D { collider = Host.ColliderAt(origin) };
        public static RaycastHit2D GetRayIntersection(Ray ray) => new RaycastHit2D { collider = Host.ColliderAt(ray.origin) };
    }

    public static class Physics
    {
        /// <summary>The nearest enabled 3D box collider under the ray's origin on a layer in the mask.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit
            {
                collider = Host.Live.Where(o => (layerMask & (1 << o.layer)) != 0)
                    .SelectMany(o => o.GetComponents<BoxCollider>()).Where(c => c.enabled && c.Contains(ray.origin))
                    .OrderBy(c => c.transform.position.z).FirstOrDefault()
            };
            return hitInfo.collider;
        }
    }

    /// <summary>Kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static int GetInt(string key) => values.TryGetValue(key, out var v) && v is int i ? i : 0;
        public static void SetInt(string key, int value) => values[key] = value;
        public static string GetString(string key) => values.TryGetValue(key, out var v) && v is string s ? s : "";
        public static void SetString(string key, string value) => values[key] = value;
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void DeleteAll() => values.Clear();
    }

    /// <summary>Loads happen at the end of the frame; opened pages and a quit are recorded in Host.</summary>
    public static class Application
    {
        public static string loadedLevelName => Host.scene;
        public static void LoadLevel(string name) => Host.pendingLoad = name;
        public static void OpenURL(string url) => Host.OpenedURLs.Add(url);
        public static void Quit() => Host.QuitAsked = true;
    }

    public static class Debug
    {
        public static void Log(object message) { }
    }

    /// <summary>Device stand-in: one microphone; a recording gives a clip of the asked length and,
    /// unless it loops, stops by itself once that length has passed in game time.</summary>
    public static class Microphone
    {
        // Game time at which the recording stops; 0 while none runs.
        internal static float stop;
        public static string[] devices => new[] { "Microphone" };
        public static AudioClip Start(string deviceName, bool loop, int lengthSec, int frequency)
        {
            stop = loop ? float.MaxValue : Time.time + lengthSec;
            return new AudioClip { name = "Microphone", length = lengthSec };
        }
        public static bool IsRecording(string deviceName) => Time.time < stop;
        public static void End(string deviceName) => stop = 0;
    }
}
