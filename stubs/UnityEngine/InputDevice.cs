// Stand-in for the machine's input hardware: one keyboard, one mouse and any number of pads.
// The host and the tests set it frame by frame; UnityEngine.Input and Rewired read it.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class InputDevice
    {
        public class Pad
        {
            public string name = "Pad";
            public string hardwareTypeGuid = "00000000-0000-0000-0000-000000000000";
            public readonly bool[] buttons = new bool[20];
            public readonly float[] axes = new float[8];
            internal readonly bool[] previousButtons = new bool[20];
        }

        public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> previousKeys = new HashSet<KeyCode>();
        public static readonly List<Pad> pads = new List<Pad>();
        public static float mouseX, mouseY, mouseScroll;
        public static readonly bool[] mouseButtons = new bool[3];
        static readonly bool[] previousMouseButtons = new bool[3];
        // Characters typed this frame (Input.inputString).
        public static string typed = "";

        public static bool KeyHeld(KeyCode key) => keys.Contains(key);
        public static bool KeyDown(KeyCode key) => keys.Contains(key) && !previousKeys.Contains(key);
        public static bool KeyUp(KeyCode key) => !keys.Contains(key) && previousKeys.Contains(key);
        public static bool MouseHeld(int b) => mouseButtons[b];
        public static bool MouseDown(int b) => mouseButtons[b] && !previousMouseButtons[b];
        public static bool MouseUp(int b) => !mouseButtons[b] && previousMouseButtons[b];

        public static Pad AddPad(string name, string guid)
        {
            Pad pad = new Pad { name = name, hardwareTypeGuid = guid };
            pads.Add(pad);
            return pad;
        }

        // Called by the engine's frame loop once a frame is over: what is held now is what the
        // next frame compares against for Down / Up.
        public static void EndFrame()
        {
            previousKeys.Clear();
            previousKeys.UnionWith(keys);
            for (int i = 0; i < 3; i++) previousMouseButtons[i] = mouseButtons[i];
            foreach (Pad pad in pads) System.Array.Copy(pad.buttons, pad.previousButtons, pad.buttons.Length);
            typed = "";
            mouseScroll = 0f;
        }

        // Forget everything (a new launch in the same process, as the tests do).
        public static void Reset()
        {
            keys.Clear(); previousKeys.Clear(); pads.Clear();
            mouseX = mouseY = mouseScroll = 0f;
            for (int i = 0; i < 3; i++) mouseButtons[i] = previousMouseButtons[i] = false;
            typed = "";
        }
    }

    /// <summary>
    /// Unity's KeyCode continues past JoystickButton19 with codes for each pad's own buttons,
    /// starting with Joystick1Button0 at 350. This stub defines none of them.
    /// </summary>
    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
        Exclaim = 33, DoubleQuote = 34, Hash = 35, Dollar = 36, Percent = 37, Ampersand = 38, Quote = 39,
        LeftParen = 40, RightParen = 41, Asterisk = 42, Plus = 43, Comma = 44, Minus = 45, Period = 46, Slash = 47,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        Colon = 58, Semicolon = 59, Less = 60, Equals = 61, Greater = 62, Question = 63, At = 64,
        LeftBracket = 91, Backslash = 92, RightBracket = 93, Caret = 94, Underscore = 95, BackQuote = 96,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        LeftCurlyBracket = 123, Pipe = 124, RightCurlyBracket = 125, Tilde = 126, Delete = 127,
        Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
        KeypadPeriod = 266, KeypadDivide, KeypadMultiply, KeypadMinus, KeypadPlus, KeypadEnter, KeypadEquals,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow, Insert, Home, End, PageUp, PageDown,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12, F13, F14, F15,
        Numlock = 300, CapsLock, ScrollLock, RightShift, LeftShift, RightControl, LeftControl, RightAlt, LeftAlt,
        RightCommand = 309, LeftCommand = 310, LeftWindows = 311, RightWindows = 312, AltGr = 313,
        Help = 315, Print = 316, SysReq = 317, Break = 318, Menu = 319,
        Mouse0 = 323, Mouse1, Mouse2, Mouse3, Mouse4, Mouse5, Mouse6,
        JoystickButton0 = 330, JoystickButton1, JoystickButton2, JoystickButton3, JoystickButton4,
        JoystickButton5, JoystickButton6, JoystickButton7, JoystickButton8, JoystickButton9,
        JoystickButton10, JoystickButton11, JoystickButton12, JoystickButton13, JoystickButton14,
        JoystickButton15, JoystickButton16, JoystickButton17, JoystickButton18, JoystickButton19
    }
}
