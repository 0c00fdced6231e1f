// A stand-in for the Unity engine: Time, Random, Debug, Input, Screen and Camera.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Engine classes for running game code outside Unity: frame time, seeded random numbers,
    /// console logging, input state that the host sets and turns into per-frame edges between
    /// BeginFrame and EndFrame, a fixed screen size and an orthographic camera.
    /// </summary>
    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float fixedDeltaTime = 0.02f;
    }

    /// <summary>Unity's Random on System.Random: int Range excludes max, float Range includes it.</summary>
    public static class Random
    {
        private static System.Random rng = new System.Random();

        /// <summary>Starts the sequence again from a seed, so a run can be repeated.</summary>
        public static void InitState(int seed)
        {
            rng = new System.Random(seed);
        }

        public static int Range(int minInclusive, int maxExclusive)
        {
            if (maxExclusive == minInclusive)
                return minInclusive;
            if (maxExclusive < minInclusive)
                return rng.Next(maxExclusive + 1, minInclusive + 1);
            return rng.Next(minInclusive, maxExclusive);
        }

        public static float Range(float minInclusive, float maxInclusive)
        {
            return minInclusive + (float)rng.NextDouble() * (maxInclusive - minInclusive);
        }
    }

    /// <summary>Writes to the console.</summary>
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }

        public static void LogException(Exception exception)
        {
            Console.WriteLine("Exception: " + exception);
        }
    }

    public enum KeyCode
    {
        None,
        Escape,
        LeftShift,
        LeftControl,
        LeftAlt,
        R
    }

    /// <summary>Input state the host sets between frames; "down" and "up" hold for the one frame
    /// after the change.</summary>
    public static class Input
    {
        private static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> keysLastFrame = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
        private static readonly bool[] buttons = new bool[3];
        private static readonly bool[] buttonsLastFrame = new bool[3];
        private static readonly bool[] buttonsDown = new bool[3];
        private static readonly bool[] buttonsUp = new bool[3];
        private static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        private static float scroll;
        private static float scrollThisFrame;

        public static Vector3 mousePosition;

        public static void SetKey(KeyCode key, bool down)
        {
            if (down)
                keys.Add(key);
            else
                keys.Remove(key);
        }

        public static void SetMouseButton(int button, bool down)
        {
            buttons[button] = down;
        }

        public static void SetAxis(string axisName, float value)
        {
            axes[axisName] = value;
        }

        /// <summary>Mouse wheel delta for the next frame only.</summary>
        public static void Scroll(float delta)
        {
            scroll += delta;
        }

        internal static void BeginFrame()
        {
            keysUp.Clear();
            foreach (KeyCode k in keysLastFrame)
                if (!keys.Contains(k))
                    keysUp.Add(k);
            for (int i = 0; i < buttons.Length; i++)
            {
                buttonsDown[i] = buttons[i] && !buttonsLastFrame[i];
                buttonsUp[i] = !buttons[i] && buttonsLastFrame[i];
            }
            scrollThisFrame = scroll;
            scroll = 0;
        }

        internal static void EndFrame()
        {
            keysLastFrame.Clear();
            keysLastFrame.UnionWith(keys);
            Array.Copy(buttons, buttonsLastFrame, buttons.Length);
            scrollThisFrame = 0;
        }

        internal static void Clear()
        {
            keys.Clear();
            keysLastFrame.Clear();
            keysUp.Clear();
            Array.Clear(buttons);
            Array.Clear(buttonsLastFrame);
            Array.Clear(buttonsDown);
            Array.Clear(buttonsUp);
            axes.Clear();
            scroll = scrollThisFrame = 0;
            mousePosition = Vector3.zero;
        }

        public static bool GetKey(KeyCode key) { return keys.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }
        public static bool GetMouseButton(int button) { return buttons[button]; }
        public static bool GetMouseButtonDown(int button) { return buttonsDown[button]; }
        public static bool GetMouseButtonUp(int button) { return buttonsUp[button]; }

        public static float GetAxis(string axisName)
        {
            // Returns the raw value with no smoothing in this stub, unlike Unity, where GetAxis
            // eases toward the input over several frames.
            return GetAxisRaw(axisName);
        }

        public static float GetAxisRaw(string axisName)
        {
            if (axisName == "Mouse ScrollWheel")
                return scrollThisFrame;
            return axes.TryGetValue(axisName, out float v) ? v : 0f;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1920 by 1080 in this stub, unlike Unity, where the size follows the window.
        /// </summary>
        public static int width { get { return 1920; } }
        public static int height { get { return 1080; } }
    }

    /// <summary>An orthographic camera: screen pixels map to world units through
    /// orthographicSize (half the view height) around its position.</summary>
    public class Camera : Behaviour
    {
        private static Camera mainCamera;

        public float orthographicSize = 5;

        public float aspect
        {
            get { return (float)Screen.width / Screen.height; }
        }

        public static Camera main
        {
            get
            {
                // Takes the first Camera found in this stub, unlike Unity, where Camera.main is
                // the first enabled camera tagged MainCamera.
                if (mainCamera == null)
                    mainCamera = Object.FindObjectOfType<Camera>();
                return mainCamera;
            }
            internal set { mainCamera = value; }
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unitsPerPixel = 2f * orthographicSize / Screen.height;
            Vector3 centre = transform.position;
            return new Vector3(centre.x + (position.x - Screen.width / 2f) * unitsPerPixel,
                centre.y + (position.y - Screen.height / 2f) * unitsPerPixel, position.z + centre.z);
        }

    }
}
