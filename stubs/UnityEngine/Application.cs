// A stand-in for the Unity engine: Time, Application, Debug, Resources, TextAsset, Screen, Cursor and GUI.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// A writable field fixed at 0.02 and reset each frame by Engine.Frame, unlike Unity, where
        /// Time.deltaTime is read-only and measured.
        /// </summary>
        public static float deltaTime = 0.02f;
        public static float fixedDeltaTime = 0.02f;
    }

    public enum SystemLanguage { English, French, German, Russian, Spanish, Italian, Unknown }

    public static class Application
    {
        public static string dataPath = "";
        public static string productName = "Nonogram";
        public static SystemLanguage systemLanguage = SystemLanguage.English;
        /// <summary>Sends OnApplicationQuit to every live behaviour; unless one calls CancelQuit, the game has quit.</summary>
        public static void Quit() => Engine.Quit();
        public static void CancelQuit() { Engine.quitCancelled = true; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Out.WriteLine(message?.ToString() ?? "Null");
        /// <summary>
        /// Prints to standard output just like Log, while Unity records it as an error entry.
        /// </summary>
        public static void LogError(object message) => Console.Out.WriteLine(message?.ToString() ?? "Null");
        public static void LogException(Exception e)
        {
            var st = e.StackTrace?.Split('\n')[0].Trim();
            Console.Out.WriteLine("Exception: " + e.GetType().Name + ": " + e.Message + (string.IsNullOrEmpty(st) ? "" : " (" + st + ")"));
        }
    }

    public class TextAsset : Object
    {
        public string text { get; }
        public TextAsset(string text) { this.text = text; }
        public override string ToString() => text;
    }

    public static class Resources
    {
        /// <summary>A text asset from dataPath/Resources/path(.xml|.txt); anything else is missing (null).</summary>
        public static Object Load(string path)
        {
            foreach (var ext in new[] { ".xml", ".txt" })
            {
                var f = Path.Combine(Application.dataPath, "Resources", path + ext);
                if (File.Exists(f)) return new TextAsset(File.ReadAllText(f)) { name = Path.GetFileName(path) };
            }
            return null;
        }
        public static Object Load(string path, Type type) { var o = Load(path); return o != null && type.IsInstanceOfType(o) ? o : null; }
        public static T Load<T>(string path) where T : Object => Load(path) as T;
        public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation { progress = 1, isDone = true };
    }

    public static class Screen
    {
        public static int width = 1366, height = 768;
        public static bool fullScreen = true;
        public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
    }

    public enum CursorMode { Auto, ForceSoftware }

    public static class Cursor
    {
        /// <summary>
        /// Does nothing here, while Unity changes the cursor image.
        /// </summary>
        public static void SetCursor(Texture2D tex, Vector2 hotspot, CursorMode mode) { }
    }

    public static class GUI
    {
        static long labelFrame = -1;
        static readonly System.Collections.Generic.List<string> frameLabels = new System.Collections.Generic.List<string>();
        /// <summary>The labels drawn by the last frame's OnGUI (empty when it drew none).</summary>
        public static System.Collections.Generic.IReadOnlyList<string> labels =>
            labelFrame >= Engine.frame - 1 ? frameLabels : new System.Collections.Generic.List<string>();
        public static void Label(Rect position, string text)
        {
            if (labelFrame != Engine.frame) { frameLabels.Clear(); labelFrame = Engine.frame; }
            frameLabels.Add(text);
        }
        /// <summary>
        /// Always false here, so no click is ever reported, unlike Unity, which returns true on the
        /// frame the button is clicked.
        /// </summary>
        public static bool Button(Rect position, string text) => false;
    }
}
