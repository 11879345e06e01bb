// Stand-in for the Unity engine: time, input, the application, logging, UI widgets and attributes,
// written from the game's calls. Not Unity's code.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// This is a fixed 0.02 s per step. In Unity, deltaTime is the measured length of the last
        /// frame.
        /// </summary>
        public static float deltaTime = 0.02f;
        public static float timeScale = 1;
    }

    public enum KeyCode { Escape, X, Z }

    public static class Input
    {
        internal static HashSet<string> held = new HashSet<string>(), down = new HashSet<string>();
        internal static Dictionary<string, float> axes = new Dictionary<string, float>();

        public static float GetAxis(string axisName)
        {
            float v;
            return axes.TryGetValue(axisName, out v) ? v : 0;
        }

        public static bool GetButton(string buttonName) { return held.Contains(buttonName); }
        public static bool GetButtonDown(string buttonName) { return down.Contains(buttonName); }
        public static bool GetKey(KeyCode key) { return held.Contains(key.ToString()); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key.ToString()); }
    }

    public static class Application
    {
        public static string dataPath = Path.Combine(Directory.GetCurrentDirectory(), "Game_Data");
        public static int loadedLevel { get; internal set; } = -1;

        public static void LoadLevel(int index) { Engine.LoadLevel(index); }
        public static void Quit() { Engine.QuitRequested = true; }
    }

    public static class Debug
    {
        public static void Log(object message) { Engine.Output(Convert.ToString(message, CultureInfo.InvariantCulture)); }
        public static void LogError(object message) { Engine.Output("error: " + Convert.ToString(message, CultureInfo.InvariantCulture)); }
    }

    public class SerializeField : Attribute { }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public class TextAreaAttribute : Attribute
    {
        public TextAreaAttribute(int minLines, int maxLines) { }
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Slider : Behaviour
    {
        public float value;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager { }
}
