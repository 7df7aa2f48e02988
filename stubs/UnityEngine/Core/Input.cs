// Stand-in for the Unity engine (Input, KeyCode), not the Unity engine itself.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32, Plus = 43, Minus = 45,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127,
        UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, Insert = 277, PageUp = 280, PageDown = 281,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306, RightAlt = 307, LeftAlt = 308,
        Mouse0 = 323, Mouse1, Mouse2, Mouse3, Mouse4, Mouse5, Mouse6,
        JoystickButton0 = 330, JoystickButton1, JoystickButton2, JoystickButton3, JoystickButton4, JoystickButton5,
        JoystickButton6, JoystickButton7, JoystickButton8, JoystickButton9, JoystickButton10, JoystickButton11,
        JoystickButton12, JoystickButton13, JoystickButton14, JoystickButton15, JoystickButton16, JoystickButton17,
        JoystickButton18, JoystickButton19
    }

    public class Input
    {
        internal static readonly HashSet<string> _held = new HashSet<string>(), _prev = new HashSet<string>(), _release = new HashSet<string>();
        internal static readonly Dictionary<string, float> _axes = new Dictionary<string, float>();
        internal static string[] _joysticks = new string[0];
        internal static Vector3 _mouse;

        /// <summary>
        /// Buttons here and GetAxis axes never given a value read false or 0; Unity throws an
        /// ArgumentException for names not set up in the input manager.
        /// </summary>
        public static bool GetButton(string buttonName) => _held.Contains("b:" + buttonName);
        public static bool GetButtonDown(string buttonName) => Down("b:" + buttonName);
        public static bool GetButtonUp(string buttonName) => Up("b:" + buttonName);
        public static float GetAxis(string axisName) => _axes.TryGetValue(axisName, out var v) ? v : 0f;

        public static bool GetKey(KeyCode key) => _held.Contains(K(key));
        public static bool GetKeyDown(KeyCode key) => Down(K(key));
        public static bool GetKeyDown(string name) => GetKeyDown(Parse(name));
        public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);
        public static Vector3 mousePosition => _mouse;
        public static string[] GetJoystickNames() => (string[])_joysticks.Clone();

        static bool Down(string id) => _held.Contains(id) && !_prev.Contains(id);
        static bool Up(string id) => !_held.Contains(id) && _prev.Contains(id);
        internal static string K(KeyCode key) => "k:" + (int)key;

        internal static KeyCode Parse(string name)
        {
            string n = (name ?? "").Trim().ToLowerInvariant();
            if (n.Length == 1 && n[0] >= 'a' && n[0] <= 'z') return KeyCode.A + (n[0] - 'a');
            if (n.Length == 1 && n[0] >= '0' && n[0] <= '9') return KeyCode.Alpha0 + (n[0] - '0');
            if (n.StartsWith("joystick button ") && int.TryParse(n.Substring(16), out int jb)) return KeyCode.JoystickButton0 + jb;
            switch (n)
            {
                case "escape": return KeyCode.Escape;
                case "space": return KeyCode.Space;
                case "+": return KeyCode.Plus;
                case "-": return KeyCode.Minus;
                case "insert": return KeyCode.Insert;
                case "page up": return KeyCode.PageUp;
                case "page down": return KeyCode.PageDown;
            }
            // Unity throws an ArgumentException for an unknown key name and knows many more names,
            // such as "return" or "left shift"; this stub logs an error and returns KeyCode.None.
            if (n.Length > 0) Debug.LogError("Input Key named: " + name + " is unknown");
            return KeyCode.None;
        }
    }
}
