// The Unity engine's stand-in: the engine's static services (time, input, screen, preferences, levels, the
// device) and the attributes that the game's scripts use. The device's calls print a line each.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer, WindowsPhone8 }

    public static class Application
    {
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        public static string loadedLevelName { get; internal set; }

        // Carried out at the end of the frame.
        public static void LoadLevel(string name)
        {
            Engine.levelToLoad = name;
        }
    }

    public static class Time
    {
        /// <summary>
        /// The frame length is fixed at 0.02 s, so Time.time is frameCount × 0.02; Unity measures
        /// each frame.
        /// </summary>
        public static float deltaTime { get { return 0.02f; } }
        public static float time { get { return (float)(Engine.frameCount * 0.02); } }
    }

    public static class Screen
    {
        /// <summary>
        /// The size is fixed at 800×480; Unity reports the real screen.
        /// </summary>
        public static int width { get { return 800; } }
        public static int height { get { return 480; } }
    }

    public struct Touch
    {
        public Vector2 position;
    }

    public static class Input
    {
        public static Vector3 mousePosition;
        public static int touchCount;

        /// <summary>
        /// Any index gives the mouse position here; Unity throws for an index at or above
        /// touchCount.
        /// </summary>
        public static Touch GetTouch(int index)
        {
            return new Touch { position = mousePosition };
        }
    }

    public static class Random
    {
        static System.Random generator = new System.Random();

        public static int Range(int min, int max)
        {
            return generator.Next(min, max);
        }

        public static void InitState(int seed)
        {
            generator = new System.Random(seed);
        }
    }

    // Kept in memory for the process.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

        public static bool HasKey(string key) { return prefs.ContainsKey(key); }
        public static int GetInt(string key) { return prefs.TryGetValue(key, out object value) && value is int number ? number : 0; }
        public static void SetInt(string key, int value) { prefs[key] = value; }
        public static float GetFloat(string key) { return prefs.TryGetValue(key, out object value) && value is float number ? number : 0; }
        public static void SetFloat(string key, float value) { prefs[key] = value; }
        public static void DeleteKey(string key) { prefs.Remove(key); }
        public static void DeleteAll() { prefs.Clear(); }
    }

    public static class Handheld
    {
        public static void Vibrate()
        {
            Console.WriteLine("Vibrate");
        }

        public static void PlayFullScreenMovie(string path, Color bgColor)
        {
            Console.WriteLine("Playing " + path);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class SerializeField : Attribute
    {
    }

    public class HideInInspector : Attribute
    {
    }

    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip)
        {
        }
    }

    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }

    public class RequireComponent : Attribute
    {
        public RequireComponent(Type requiredComponent)
        {
        }
    }
}
