// A stand-in for the Unity engine: Input as state the host sets for a frame, KeyCode and touches.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127,
        Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
        KeypadEnter = 271,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        Mouse0 = 323, Mouse1, Mouse2,
    }

    public struct Touch
    {
        public Vector2 position;
        public Vector2 deltaPosition;
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static Touch[] touchList = new Touch[0];

        /// <summary>The pointer's position in screen pixels (set by the host).</summary>
        public static Vector3 mousePosition;

        /// <summary>Host: presses or releases a mouse button (0 left, 1 right, 2 middle); the down/up flags last this frame.</summary>
        public static void SetMouseButton(int button, bool isHeld) => SetKey(KeyCode.Mouse0 + button, isHeld);
        /// <summary>Host: presses or releases a key; the down/up flags last this frame.</summary>
        public static void SetKey(KeyCode key, bool isHeld)
        {
            if (isHeld && held.Add(key)) down.Add(key);
            else if (!isHeld && held.Remove(key)) up.Add(key);
        }
        /// <summary>Host: sets an axis value such as "Mouse ScrollWheel" (it stays until set again).</summary>
        public static void SetAxis(string name, float value) { axes[name] = value; }
        /// <summary>Host: sets the touches of this frame.</summary>
        public static void SetTouches(Touch[] touches) { touchList = touches ?? new Touch[0]; }

        internal static void EndFrame() { down.Clear(); up.Clear(); }
        internal static void Reset() { held.Clear(); down.Clear(); up.Clear(); axes.Clear(); touchList = new Touch[0]; mousePosition = Vector3.zero; }

        public static bool GetMouseButton(int b) => held.Contains(KeyCode.Mouse0 + b);
        public static bool GetMouseButtonDown(int b) => down.Contains(KeyCode.Mouse0 + b);
        public static bool GetMouseButtonUp(int b) => up.Contains(KeyCode.Mouse0 + b);
        public static bool GetKeyDown(KeyCode k) => down.Contains(k);
        /// <summary>
        /// Only the names that KeyFromName lists are understood here. Other key names that Unity
        /// accepts, such as "left shift" or "[+]", reach the ArgumentException in this stub.
        /// </summary>
        public static bool GetKeyDown(string name) => down.Contains(KeyFromName(name));

        // Unity's key names: "a", "1", "f1", "space", "return", "escape", "up", "[0]" (keypad), "enter" (keypad), "mouse 0".
        static KeyCode KeyFromName(string n)
        {
            n = n.ToLowerInvariant();
            if (n.Length == 1 && n[0] >= 'a' && n[0] <= 'z') return KeyCode.A + (n[0] - 'a');
            if (n.Length == 1 && n[0] >= '0' && n[0] <= '9') return KeyCode.Alpha0 + (n[0] - '0');
            if (n.Length == 3 && n[0] == '[' && n[2] == ']' && char.IsDigit(n[1])) return KeyCode.Keypad0 + (n[1] - '0');
            if (n.Length >= 2 && n[0] == 'f' && int.TryParse(n.Substring(1), out int f) && f >= 1 && f <= 12) return KeyCode.F1 + (f - 1);
            if (n.StartsWith("mouse ") && int.TryParse(n.Substring(6), out int m)) return KeyCode.Mouse0 + m;
            switch (n)
            {
                case "space": return KeyCode.Space;
                case "return": return KeyCode.Return;
                case "enter": return KeyCode.KeypadEnter;
                case "escape": return KeyCode.Escape;
                case "backspace": return KeyCode.Backspace;
                case "tab": return KeyCode.Tab;
                case "delete": return KeyCode.Delete;
                case "up": return KeyCode.UpArrow;
                case "down": return KeyCode.DownArrow;
                case "left": return KeyCode.LeftArrow;
                case "right": return KeyCode.RightArrow;
            }
            throw new System.ArgumentException("Input Key named: " + n + " is unknown");
        }
        public static bool anyKey => held.Count > 0;
        public static bool anyKeyDown => down.Count > 0;
        /// <summary>
        /// In this stub, an axis that was never set reads 0. Unity instead throws an
        /// ArgumentException for an axis name that is not set up in its Input Manager.
        /// </summary>
        public static float GetAxis(string name) => axes.TryGetValue(name, out var v) ? v : 0f;

        static KeyCode[] ButtonKeys(string name) => name switch
        {
            "Submit" => new[] { KeyCode.Return, KeyCode.KeypadEnter, KeyCode.Space },
            "Cancel" => new[] { KeyCode.Escape },
            "Fire1" => new[] { KeyCode.Mouse0 },
            _ => new KeyCode[0],
        };
        /// <summary>
        /// In this stub, any name other than these three gives false, where Unity throws an
        /// ArgumentException for a button that is not set up. The keys bound to each name are also
        /// fixed here, not read from Unity's Input Manager settings.
        /// </summary>
        public static bool GetButtonDown(string name) { foreach (var k in ButtonKeys(name)) if (down.Contains(k)) return true; return false; }

        public static int touchCount => touchList.Length;
        public static Touch GetTouch(int i) => touchList[i];
    }
}
