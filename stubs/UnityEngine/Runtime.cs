/*
 * Stand-in for the Unity engine: engine state and services (time, screen, input, application,
 * logging, JSON, resources, the immediate-mode GUI button) and the attributes that scripts use.
 * Written for this project from its callers; the host sets time and input through Engine.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float timeScale = 1;
        public static float timeSinceLevelLoad { get; internal set; }
        public static int frameCount { get; private set; }

        internal static void Advance(float delta)
        {
            deltaTime = delta * timeScale;
            time += deltaTime;
            timeSinceLevelLoad += deltaTime;
            frameCount++;
        }

        internal static void Reset()
        {
            time = deltaTime = timeSinceLevelLoad = 0;
            timeScale = 1;
            frameCount = 0;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Starts at 1920 by 1080 rather than reporting the real window size as Unity does.
        /// </summary>
        public static int width { get; internal set; } = 1920;
        public static int height { get; internal set; } = 1080;
    }

    public enum KeyCode { None, Space, Escape, Q, E, X, A, D, W, S, UpArrow, DownArrow, LeftArrow, RightArrow }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public int fingerId { get; set; }
        public Vector2 position { get; set; }
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();
        private static HashSet<KeyCode> previousKeys = new HashSet<KeyCode>();
        internal static bool mouseButton;
        private static bool previousMouseButton;

        public static Vector3 mousePosition { get; internal set; }
        public static Vector3 acceleration { get; internal set; }
        public static Touch[] touches { get; internal set; } = new Touch[0];
        public static int touchCount { get { return touches.Length; } }

        public static Touch GetTouch(int index) { return touches[index]; }
        public static bool GetKey(KeyCode key) { return keys.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return keys.Contains(key) && !previousKeys.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return !keys.Contains(key) && previousKeys.Contains(key); }
        /// <summary>
        /// Only the left button, 0, can ever read as pressed, while Unity also reports the right
        /// and middle buttons.
        /// </summary>
        public static bool GetMouseButton(int button) { return button == 0 && mouseButton; }
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseButton && !previousMouseButton; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && !mouseButton && previousMouseButton; }

        /// <summary>
        /// Jumps straight to -1, 0 or 1 from the arrow and WASD keys, whereas Unity's keyboard axes
        /// ramp toward those values; other names throw, as an axis that is not set up does in
        /// Unity.
        /// </summary>
        public static float GetAxis(string axisName)
        {
            if (axisName == "Horizontal") return Axis(KeyCode.RightArrow, KeyCode.D) - Axis(KeyCode.LeftArrow, KeyCode.A);
            if (axisName == "Vertical") return Axis(KeyCode.UpArrow, KeyCode.W) - Axis(KeyCode.DownArrow, KeyCode.S);
            throw new ArgumentException("Input Axis " + axisName + " is not setup.");
        }

        private static float Axis(KeyCode key, KeyCode other) { return GetKey(key) || GetKey(other) ? 1 : 0; }

        internal static void EndFrame()
        {
            previousKeys = new HashSet<KeyCode>(keys);
            previousMouseButton = mouseButton;
        }

        internal static void Reset()
        {
            keys.Clear();
            EndFrame();
            mousePosition = acceleration = Vector3.zero;
            touches = new Touch[0];
            mouseButton = previousMouseButton = false;
        }
    }

    public static class Application
    {
        public static string loadedLevelName { get; internal set; } = "";
        public static bool isMobilePlatform { get { return false; } }

        /// <summary>The folder in the PERSISTENT_DATA_PATH variable, else one under the user's home.</summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path)) path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "runner-game");
                Directory.CreateDirectory(path);
                return path;
            }
        }

        public static void LoadLevel(string name) { Engine.pendingLevel = name; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
        /// <summary>
        /// Draws nothing, while Unity draws the ray in the Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
    }

    public static class JsonUtility
    {
        private static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
        /// <summary>
        /// System.Text.Json with IncludeFields writes public fields and public properties, whereas
        /// Unity's JsonUtility writes public fields and [SerializeField] private fields but no
        /// properties.
        /// </summary>
        public static string ToJson(object obj) { return JsonSerializer.Serialize(obj, obj.GetType(), options); }
        public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, options); }
    }

    public static class Resources
    {
        /// <summary>There are no assets here, so nothing is ever found.</summary>
        public static Object Load(string path) { return null; }
    }

    public class Font : Object { }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public Font font;
        public GUIStyleState normal = new GUIStyleState();
        public TextAnchor alignment;
        public int fontSize;
    }

    public static class GUI
    {
        /// <summary>True when the left mouse button went down inside the rectangle (counted from the top left) this frame.</summary>
        public static bool Button(Rect position, string text)
        {
            Vector3 mouse = Input.mousePosition;
            // Reports the click on the frame the button goes down and draws nothing, unlike
            // Unity's GUI.Button, which draws itself and returns true on release inside the
            // rectangle.
            return Input.GetMouseButtonDown(0) && position.Contains(new Vector2(mouse.x, Screen.height - mouse.y));
        }
    }

    public class UnityException : Exception
    {
        public UnityException(string message) : base(message) { }
    }

    [AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
    public abstract class PropertyAttribute : Attribute { }

    public sealed class RangeAttribute : PropertyAttribute
    {
        public readonly float min;
        public readonly float max;
        public RangeAttribute(float min, float max) { this.min = min; this.max = max; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : Attribute { }
}
