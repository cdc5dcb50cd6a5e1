// Stand-in for Unity and its ad packages (Unity Ads, Monetization): no physics, rendering or clock.
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector2(float x, float y)
    {
        public float x = x, y = y;
        public static Vector2 operator -(Vector2 a, Vector2 b) => new(a.x - b.x, a.y - b.y);
        public void Normalize() { var m = MathF.Sqrt(x * x + y * y); this = m > 1e-5f ? new(x / m, y / m) : default; }
    }

    public struct Vector3(float x, float y, float z)
    {
        public float x = x, y = y, z = z;
        public static readonly Vector3 forward = new(0, 0, 1), back = new(0, 0, -1), right = new(1, 0, 0), left = new(-1, 0, 0);
        public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    }

    public record struct Color(float r, float g, float b);

    public class GameObject
    {
        readonly List<Component> components = [];
        public T AddComponent<T>() where T : Component, new() { var c = new T { gameObject = this }; components.Add(c); return c; }
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public void SendMessage(string methodName, object value = null)
        {
            foreach (var c in components)
                c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(c, value == null ? null : [value]);
        }
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        /// <summary>
        /// Runs the whole coroutine at once and ignores what it yields, unlike Unity, which resumes
        /// it over later frames.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) { while (routine.MoveNext()) { } }
        /// <summary>
        /// Calls the method at once and ignores the delay, unlike Unity, which waits the given
        /// seconds.
        /// </summary>
        public void Invoke(string methodName, float time) => gameObject.SendMessage(methodName);
    }

    public class WaitForSeconds { public WaitForSeconds(float seconds) { } }

    public enum ForceMode { Impulse }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        /// <summary>
        /// Adds the force straight to velocity, ignoring mode and mass.
        /// </summary>
        public void AddForce(Vector3 force, ForceMode mode) => velocity += force;
    }

    public class Material { public Color color; }

    public class Renderer : Component { public Material material = new(); }

    public class Camera
    {
        public static Camera main = new();
        public Color backgroundColor;
    }

    public class Collision { public GameObject gameObject; }

    public static class Debug { public static void Log(object message) => Console.WriteLine(message); }

    public static class PlayerPrefs
    {
        const string file = "PlayerPrefs.txt";
        static readonly Dictionary<string, int> prefs = File.Exists(file) ? File.ReadLines(file).Select(l => l.Split(' ')).ToDictionary(p => p[0], p => int.Parse(p[1])) : [];
        public static int GetInt(string key) => prefs.GetValueOrDefault(key);
        public static void SetInt(string key, int value) => prefs[key] = value;
        public static void Save() => File.WriteAllLines(file, prefs.Select(p => p.Key + " " + p.Value));
        public static void DeleteAll() { prefs.Clear(); Save(); }
    }

    public enum KeyCode { Space }

    public enum TouchPhase { Began, Ended }

    public struct Touch { public TouchPhase phase; }

    public static class Input
    {
        public static Touch[] touches;
        public static Vector3 mousePosition;
        public static KeyCode? keyDown;
        public static Touch GetTouch(int index) => touches[index];
        public static bool GetKeyDown(KeyCode key) => key == keyDown;
    }
}

namespace UnityEngine.UI
{
    public class Text : Component { public bool enabled = true; public string text; }

    public class Image : Component { public bool enabled = true; }
}

namespace UnityEngine.SceneManagement
{
    public record struct Scene(int buildIndex);

    public static class SceneManager
    {
        public static Scene activeScene;
        public static int sceneCountInBuildSettings;
        public static int? requested;
        public static Scene GetActiveScene() => activeScene;
        /// <summary>
        /// Only records the index for the host to act on, unlike Unity, which loads the scene
        /// itself.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex) => requested = sceneBuildIndex;
    }
}

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static void Initialize(string gameId, bool testMode) { }
        /// <summary>
        /// Always reports an ad as ready.
        /// </summary>
        public static bool IsReady(string placementId) => true;
        public static class Banner { public static void Show(string placementId) => Debug.Log("Ad shown: " + placementId); }
    }
}

namespace UnityEngine.Monetization
{
    public static class Monetization
    {
        public static void Initialize(string gameId, bool testMode) { }
        public static bool IsReady(string placementId) => true;
        public static ShowAdPlacementContent GetPlacementContent(string placementId) => new(placementId);
    }

    public class ShowAdPlacementContent(string placementId)
    {
        public void Show() => Debug.Log("Ad shown: " + placementId);
    }
}
