// Stand-in for Unity's runtime services (UnityEngine): time, screen, application, logging, prefs,
// input, animator, lights and materials, colliders, physics rays and cameras. Input is state that
// the host sets for a frame. Not Unity's code.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;

namespace UnityEngine
{
    public static class Time
    {
        internal static float delta;
        internal static double clock;
        internal static bool inFixed;
        // Inside FixedUpdate Unity reports the fixed step as deltaTime.
        public static float deltaTime => inFixed ? fixedDeltaTime : delta;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float timeScale { get; set; } = 1;
        public static float time => (float)clock;
        public static double timeAsDouble => clock;
        public static int frameCount { get; internal set; }
    }

    public static class Screen
    {
        public static int width { get; set; } = 1920;
        public static int height { get; set; } = 1080;
        public static int sleepTimeout { get; set; }
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public enum CursorLockMode { None, Locked }

    public static class Cursor
    {
        public static CursorLockMode lockState { get; set; }
        public static bool visible { get; set; } = true;
    }

    public enum RuntimePlatform { WindowsEditor, WindowsPlayer, OSXPlayer, LinuxPlayer, Android, IPhonePlayer }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
    public enum LogType { Error, Log }

    public static class Application
    {
        static RuntimePlatform? platformSet;
        static NetworkReachability? reachabilitySet;
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static event LogCallback logMessageReceived;

        // This machine's platform and network state, unless the host sets them.
        public static RuntimePlatform platform
        {
            get => platformSet ?? (OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer
                : OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer);
            set => platformSet = value;
        }

        public static NetworkReachability internetReachability
        {
            get => reachabilitySet ?? (NetworkInterface.GetIsNetworkAvailable()
                ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable);
            set => reachabilitySet = value;
        }

        public static void OpenURL(string url) => Debug.Log("Application.OpenURL: " + url);
        public static void Quit() => Debug.Log("Application.Quit");

        internal static void Reset()
        {
            platformSet = null;
            reachabilitySet = null;
        }

        internal static void Log(object message, LogType type)
        {
            string text = message?.ToString();
            (type == LogType.Error ? Console.Error : Console.Out).WriteLine(text);
            logMessageReceived?.Invoke(text, "", type);
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Application.Log(message, LogType.Log);
        public static void LogError(object message) => Application.Log(message, LogType.Error);
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key) => ints.TryGetValue(key, out var value) ? value : 0;
        public static void SetInt(string key, int value) => ints[key] = value;
        public static void DeleteAll() => ints.Clear();
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position, deltaPosition;
        public TouchPhase phase;
    }

    public static class Input
    {
        static readonly bool[] held = new bool[3], down = new bool[3], up = new bool[3];
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static Vector3 mousePosition { get; set; }
        public static Touch[] touches { get; set; } = new Touch[0];
        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => touches[index];
        public static bool GetMouseButton(int button) => held[button];
        public static bool GetMouseButtonDown(int button) => down[button];
        public static bool GetMouseButtonUp(int button) => up[button];
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var value) ? value : 0;

        public static void SetMouseButton(int button, bool pressed)
        {
            down[button] = pressed && !held[button];
            up[button] = !pressed && held[button];
            held[button] = pressed;
        }

        public static void SetAxis(string axisName, float value) => axes[axisName] = value;

        // Presses and releases, axis movement and touches last one frame.
        internal static void EndFrame()
        {
            Array.Clear(down);
            Array.Clear(up);
            axes.Clear();
            touches = new Touch[0];
        }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        string state;
        public bool applyRootMotion { get; set; }
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out var value) && value;
        public void SetInteger(string name, int value) => ints[name] = value;
        public int GetInteger(string name) => ints.TryGetValue(name, out var value) ? value : 0;
        public void SetTrigger(string name) => bools[name] = true;
        public void Play(string stateName) => state = stateName;
        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(state);
    }

    public struct AnimatorStateInfo
    {
        readonly string state;
        internal AnimatorStateInfo(string state) { this.state = state; }
        public bool IsName(string name) => name == state;
    }

    public class Light : Behaviour
    {
        public Color color { get; set; } = Color.white;
        public float intensity { get; set; } = 1;
    }

    public class Texture : Object { }
    public class Sprite : Object { }
    public class ScriptableObject : Object { }

    public class Material : Object
    {
        readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        public Texture mainTexture { get; set; }
        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.TryGetValue(name, out var value) ? value : 0;
    }

    public static class RenderSettings
    {
        public static Material skybox { get; set; }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1;
        public bool blocksRaycasts { get; set; } = true;
    }

    /// <summary>A box: the unit cube under its object's transform.</summary>
    public class Collider : Behaviour
    {
        public bool isTrigger { get; set; }

        internal bool Overlaps(Collider other)
        {
            Vector3 a = transform.position, b = other.transform.position, size = transform.lossyScale, otherSize = other.transform.lossyScale;
            return Enumerable.Range(0, 3).All(i => Math.Abs(a[i] - b[i]) <= (Math.Abs(size[i]) + Math.Abs(otherSize[i])) / 2);
        }
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) => Raycast(ray, out hitInfo, maxDistance, ~0);

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            float best = maxDistance;
            foreach (var c in Engine.behaviours.OfType<Collider>().Where(c => c.live && (layerMask & 1 << c.gameObject.layer) != 0))
            {
                // The ray in the box's own space, where the box spans -0.5 to 0.5 on each axis.
                var origin = c.transform.InverseTransformPoint(ray.origin);
                var direction = c.transform.InverseTransformPoint(ray.origin + ray.direction) - origin;
                float near = float.NegativeInfinity, far = best;
                for (int i = 0; i < 3; i++)
                {
                    if (Math.Abs(direction[i]) < 1e-9f)
                    {
                        if (Math.Abs(origin[i]) > 0.5f)
                            far = -1;
                        continue;
                    }
                    float t1 = (-0.5f - origin[i]) / direction[i], t2 = (0.5f - origin[i]) / direction[i];
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                // As in Unity, a ray that starts inside a collider does not hit it.
                if (near >= 0 && near <= far)
                {
                    best = near;
                    hitInfo = new RaycastHit { point = ray.GetPoint(near), distance = near, collider = c };
                }
            }
            return hitInfo.collider != null;
        }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60;

        public Ray ScreenPointToRay(Vector3 position)
        {
            float height = Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2), width = height * Screen.width / Screen.height;
            var direction = new Vector3((2 * position.x / Screen.width - 1) * width, (2 * position.y / Screen.height - 1) * height, 1);
            return new Ray(transform.position, transform.rotation * direction);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class TextAreaAttribute : Attribute
    {
        public TextAreaAttribute(int minLines, int maxLines) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class CreateAssetMenuAttribute : Attribute
    {
        public string menuName { get; set; }
    }
}
