// Stands in for Unity's runtime services: Time, PlayerPrefs (in memory), Debug, Screen, Application,
// LayerMask, Camera, Sprite and the inspector attributes.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float unscaledTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1f;
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in this dictionary for the life of the process, unlike Unity, which
        /// stores PlayerPrefs on the device.
        /// </summary>
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
        public static void DeleteAll() { values.Clear(); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.Error.WriteLine("error: " + message); }
    }

    public enum ScreenOrientation { Portrait, LandscapeLeft }
    public static class SleepTimeout { public const int NeverSleep = -1; }
    public static class Screen
    {
        public static int sleepTimeout { get; set; }
        public static ScreenOrientation orientation { get; set; }
    }

    public enum RuntimePlatform { WindowsPlayer, LinuxPlayer, IPhonePlayer, Android }
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public static class Application
    {
        // Set by the host, as the device would.
        public static RuntimePlatform platform { get; set; }
        public static string identifier { get; set; }
        public static int loadedLevel { get { return Engine.loaded_level; } }

        /// <summary>
        /// Prints the address instead of opening it as Unity does, so tests can find the line in
        /// captured console output.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
        // As in Unity, the load happens at the frame's end: here, before the next frame.
        public static void LoadLevel(int index)
        {
            if (index < 0 || index >= Engine.scenes.Count) Debug.LogError("Scene with build index " + index + " couldn't be loaded");
            else Engine.request_load(index);
        }
        public static void LoadLevel(string name) { LoadLevel(Engine.scenes.FindIndex(s => s.Key == name)); }
    }

    public struct LayerMask
    {
        public static int NameToLayer(string layerName) { return Host.layers.TryGetValue(layerName, out int layer) ? layer : -1; }
    }

    public class Camera : Behaviour
    {
        public int cullingMask = -1;
        public static Camera main
        {
            get { return GameObject.FindGameObjectsWithTag("MainCamera").Select(go => go.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled); }
        }
    }

    public class Sprite : Object { }

    public sealed class ExecuteInEditMode : Attribute { }
    public sealed class HideInInspector : Attribute { }
    public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
}
