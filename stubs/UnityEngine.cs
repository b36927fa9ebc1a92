// Stand-in for the parts of Unity's UnityEngine that the game's scripts call. Unity is the host and
// is not rebuilt here: this keeps Unity's names and meanings, and what the host sets each frame
// (screen, time, touches, mouse, keys) is a plain static field that the example or a test sets.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero { get { return new Vector2(0, 0); } }

        public float this[int index]
        {
            // Any index other than 0 reads or writes y here; Unity throws IndexOutOfRangeException
            // for indexes other than 0 and 1.
            get { return index == 0 ? x : y; }
            set { if (index == 0) x = value; else y = value; }
        }

        public float sqrMagnitude { get { return x * x + y * y; } }
        public float magnitude { get { return (float)Math.Sqrt(sqrMagnitude); } }
        public Vector2 normalized { get { float m = magnitude; return m > 0.0f ? this / m : zero; } }

        public static float Dot(Vector2 a, Vector2 b) { return a.x * b.x + a.y * b.y; }

        public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
        public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
        public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
        public static Vector2 operator /(Vector2 a, float d) { return new Vector2(a.x / d, a.y / d); }

        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
        public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2})", x, y);
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color red { get { return new Color(1, 0, 0, 1); } }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
        }
    }

    public static class Mathf
    {
        public static float Max(float a, float b) { return a > b ? a : b; }
        public static float Abs(float f) { return Math.Abs(f); }
        public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }
        public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp(t, 0.0f, 1.0f); }
        public static float Sign(float f) { return f >= 0.0f ? 1.0f : -1.0f; }
    }

    public static class Screen
    {
        /// <summary>
        /// These are plain settable fields here; in Unity they are read-only properties the host
        /// supplies.
        /// </summary>
        public static int width;
        public static int height;
        public static float dpi;
    }

    public static class Time
    {
        public static float deltaTime; // The length of this frame, in seconds.
        public static float time; // Seconds since the start, at this frame.
    }

    public static class Application
    {
        public static bool isEditor;
        public static bool isPlaying;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public enum KeyCode { None = 0, UpArrow = 273, DownArrow = 274 }

    public struct Touch
    {
        public int fingerId;
        public Vector2 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        public static Touch[] touches = new Touch[0]; // This frame's touches.
        public static Vector3 mousePosition;
        public static bool mouseButtonDown; // Button 0 was pressed this frame.
        public static bool mouseButtonUp; // Button 0 was released this frame.
        public static KeyCode keyDown; // The key pressed this frame.

        public static int touchCount { get { return touches.Length; } }
        public static Touch GetTouch(int index) { return touches[index]; }
        /// <summary>
        /// Only button 0 can ever report true in this stub; Unity also tracks the right and middle
        /// buttons.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseButtonDown; }
        public static bool GetMouseButtonUp(int button) { return button == 0 && mouseButtonUp; }
        public static bool GetKeyDown(KeyCode key) { return key == keyDown; }
    }

    public static class Debug
    {
        public static void LogError(object message) { Console.Error.WriteLine(message); }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, int> ints = new Dictionary<string, int>(); // Kept for the run only.

        public static int GetInt(string key, int defaultValue)
        {
            int value;
            return ints.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value) { ints[key] = value; }
        public static void DeleteAll() { ints.Clear(); }
    }

    public static class Gizmos
    {
        public static Color color;

        // There is no renderer: each cube is one line on the console.
        public static void DrawWireCube(Vector3 center, Vector3 size)
        {
            Console.WriteLine("gizmo wire cube at " + center + " size " + size + " color " + color);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }

    public class Component
    {
    }

    public class MonoBehaviour : Component
    {
    }

    public class AudioSource : Component
    {
        public float volume = 1.0f;
        public bool isPlaying;

        public void Play() { isPlaying = true; } // No sound device: only the state is kept.
    }

    public class Camera : Component
    {
        public static Camera main;
        public bool orthographic;
        public float orthographicSize = 5.0f;

        // An orthographic camera at the origin: the screen's centre is world (0, 0), the view is
        // 2 * orthographicSize high, and z passes through as the distance in front of the camera.
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unitsPerPixel = 2.0f * orthographicSize / Screen.height;
            return new Vector3((position.x - Screen.width * 0.5f) * unitsPerPixel, (position.y - Screen.height * 0.5f) * unitsPerPixel, position.z);
        }
    }

    public class GameObject
    {
        List<Component> components = new List<Component>();

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            components.Add(component);
            Call(component, "Awake", null);
            return component;
        }

        // Calls the method, public or not, on each component that has it.
        public void SendMessage(string methodName, object value = null)
        {
            // A message that no component handles is silently ignored here, unlike Unity, whose
            // default RequireReceiver option logs an error.
            foreach (Component component in components) Call(component, methodName, value);
        }

        static void Call(Component component, string methodName, object value)
        {
            MethodInfo method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null) return;
            method.Invoke(component, method.GetParameters().Length == 0 ? null : new object[] { value });
        }
    }
}
