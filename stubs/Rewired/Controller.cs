// Stand-in for Rewired's controllers: the keyboard, the mouse and one Joystick per pad, read from
// UnityEngine.InputDevice, with Rewired's element names (the names the remap glyphs are chosen by).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;

namespace Rewired
{
    /// <summary>
    /// Reproduces Rewired's keyboard, mouse and pad controllers over InputDevice. Each controller
    /// lists its elements under Rewired-style names and reports button state for this frame and the
    /// frame before. Find and PollFirstElementDown map those names, and fresh presses or pushes
    /// past half an axis, back to elements.
    /// </summary>
    public struct ControllerIdentifier
    {
        public ControllerType controllerType;
        public int controllerId;
    }

    internal class ControllerElement
    {
        public int id, index;
        public ControllerElementType type;
        public string name, positiveName, negativeName;
        public KeyCode key;
    }

    public abstract class Controller
    {
        public class Button
        {
            readonly Controller controller;
            readonly ControllerElement element;
            internal Button(Controller controller, ControllerElement element) { this.controller = controller; this.element = element; }
            public bool value => controller.ButtonValue(element, false);
        }

        public readonly int id;
        public readonly string name;
        public readonly Guid hardwareTypeGuid;
        public readonly string hardwareIdentifier;
        public readonly ControllerIdentifier identifier;
        public readonly IList<Button> Buttons;
        internal readonly List<ControllerElement> elements;

        internal Controller(ControllerType type, int id, string name, Guid hardwareTypeGuid, List<ControllerElement> elements)
        {
            this.id = id;
            this.name = name;
            this.hardwareTypeGuid = hardwareTypeGuid;
            hardwareIdentifier = name;
            identifier = new ControllerIdentifier { controllerType = type, controllerId = id };
            this.elements = elements;
            Buttons = elements.Where(e => e.type == ControllerElementType.Button).Select(e => new Button(this, e)).ToList().AsReadOnly();
        }

        public int buttonCount => Buttons.Count;

        public bool GetAnyButtonDown() => elements.Any(e => e.type == ControllerElementType.Button && ButtonValue(e, false) && !ButtonValue(e, true));

        public override string ToString() => name;

        // The element's state this frame, or (previous) in the frame before.
        internal abstract bool ButtonValue(ControllerElement e, bool previous);
        internal virtual float AxisValue(ControllerElement e, bool previous) => 0f;

        // An element by its name; the half-axis names ("Left Stick Right") give that half's range.
        internal ControllerElement Find(string elementName, out AxisRange range)
        {
            range = AxisRange.Full;
            foreach (ControllerElement e in elements)
            {
                if (e.name == elementName) return e;
                range = AxisRange.Positive;
                if (e.positiveName == elementName) return e;
                range = AxisRange.Negative;
                if (e.negativeName == elementName) return e;
                range = AxisRange.Full;
            }
            return null;
        }

        internal ControllerPollingInfo PollFirstElementDown()
        {
            foreach (ControllerElement e in elements)
                if (e.type == ControllerElementType.Button && ButtonValue(e, false) && !ButtonValue(e, true))
                    return new ControllerPollingInfo(e, e.name, Pole.Positive);
            foreach (ControllerElement e in elements.Where(x => x.type == ControllerElementType.Axis))
            {
                float now = AxisValue(e, false);
                if (Math.Abs(now) >= 0.5f && Math.Abs(AxisValue(e, true)) < 0.5f)
                    return now > 0 ? new ControllerPollingInfo(e, e.positiveName, Pole.Positive) : new ControllerPollingInfo(e, e.negativeName, Pole.Negative);
            }
            return default;
        }

        internal static ControllerElement NewButton(int id, int index, string name, KeyCode key = KeyCode.None) =>
            new ControllerElement { id = id, index = index, type = ControllerElementType.Button, name = name, key = key };
    }

    public class Keyboard : Controller
    {
        static readonly Dictionary<string, string> keypadNames = new Dictionary<string, string> {
            { "Period", "." }, { "Divide", "/" }, { "Multiply", "*" }, { "Minus", "-" }, { "Plus", "+" }, { "Enter", "Enter" }, { "Equals", "=" } };

        internal Keyboard() : base(ControllerType.Keyboard, 0, "Keyboard", new Guid("ae4830f9-63db-4d4c-90b3-1beb46ecaf49"), Elements()) { }

        static List<ControllerElement> Elements()
        {
            List<ControllerElement> list = new List<ControllerElement>();
            foreach (KeyCode key in Enum.GetValues(typeof(KeyCode)))
                if (key > KeyCode.None && key < KeyCode.Mouse0)
                    list.Add(NewButton(list.Count, list.Count, KeyName(key), key));
            return list;
        }

        static string KeyName(KeyCode key)
        {
            int code = (int)key;
            string s = key.ToString();
            if (key == KeyCode.Escape) return "ESC";
            if (code > 32 && code < 127) return ((char)code).ToString().ToUpperInvariant();
            if (s.StartsWith("Keypad")) return "Keypad " + (keypadNames.TryGetValue(s.Substring(6), out string k) ? k : s.Substring(6));
            return Regex.Replace(s, "(?<=[a-z])(?=[A-Z])", " ");
        }

        public static string ModifierKeyFlagsToString(ModifierKeyFlags flags) => flags.ToString().Replace(", ", " + ");

        internal override bool ButtonValue(ControllerElement e, bool previous)
        {
            bool held = InputDevice.KeyHeld(e.key);
            if (!previous) return held;
            return held ? !InputDevice.KeyDown(e.key) : InputDevice.KeyUp(e.key);
        }
    }

    public class Mouse : Controller
    {
        /// <summary>
        /// This mouse has only its three buttons and no axes, unlike Rewired's mouse, which also
        /// reports movement and wheel axes.
        /// </summary>
        internal Mouse() : base(ControllerType.Mouse, 0, "Mouse", Guid.Empty, new List<ControllerElement> {
            NewButton(0, 0, "Left Mouse Button"), NewButton(1, 1, "Right Mouse Button"), NewButton(2, 2, "Mouse Button 3") }) { }

        internal override bool ButtonValue(ControllerElement e, bool previous)
        {
            bool held = InputDevice.MouseHeld(e.index);
            if (!previous) return held;
            return held ? !InputDevice.MouseDown(e.index) : InputDevice.MouseUp(e.index);
        }
    }

    // A pad: axes 0-5 (sticks with up and right positive, triggers), buttons 0-19 as Rewired names a
    // gamepad's (0 A, 1 B, 2 X, 3 Y, 4/5 shoulders, 6 Back, 7 Start, 8/9 stick buttons, 10-13 D-pad).
    public class Joystick : Controller
    {
        static readonly string[] axisNames = { "Left Stick X", "Left Stick Y", "Right Stick X", "Right Stick Y", "Left Trigger", "Right Trigger" };
        static readonly string[] buttonNames = { "A", "B", "X", "Y", "Left Shoulder", "Right Shoulder", "Back", "Start",
            "Left Stick Button", "Right Stick Button", "D-Pad Up", "D-Pad Right", "D-Pad Down", "D-Pad Left" };

        internal readonly InputDevice.Pad pad;
        float[] seenAxes, previousAxes;
        int seenFrame = -1;

        internal Joystick(InputDevice.Pad pad, int id) : base(ControllerType.Joystick, id, pad.name, new Guid(pad.hardwareTypeGuid), Elements(pad))
        {
            this.pad = pad;
        }

        static List<ControllerElement> Elements(InputDevice.Pad pad)
        {
            List<ControllerElement> list = new List<ControllerElement>();
            for (int i = 0; i < axisNames.Length; i++)
            {
                // Stick halves are named by direction; a trigger only goes one way.
                string stick = axisNames[i].Substring(0, axisNames[i].Length - 2);
                bool x = axisNames[i].EndsWith("X");
                list.Add(new ControllerElement { id = i, index = i, type = ControllerElementType.Axis, name = axisNames[i],
                    positiveName = i < 4 ? stick + (x ? " Right" : " Up") : axisNames[i],
                    negativeName = i < 4 ? stick + (x ? " Left" : " Down") : axisNames[i] });
            }
            for (int i = 0; i < pad.buttons.Length; i++)
                list.Add(NewButton(list.Count, i, i < buttonNames.Length ? buttonNames[i] : "Button " + i));
            return list;
        }

        internal override bool ButtonValue(ControllerElement e, bool previous) => previous ? pad.previousButtons[e.index] : pad.buttons[e.index];

        // The pad keeps no earlier axis values, so the first look in each frame keeps this frame's for
        // the next one (before any look the sticks were at rest).
        internal override float AxisValue(ControllerElement e, bool previous)
        {
            if (!previous) return pad.axes[e.index];
            // Here the previous value comes from the last frame in which any axis was looked at,
            // not always the frame just before. Rewired keeps the value from the frame before
            // whether or not it was read.
            if (seenFrame != Time.frameCount)
            {
                previousAxes = seenAxes ?? new float[pad.axes.Length];
                seenAxes = (float[])pad.axes.Clone();
                seenFrame = Time.frameCount;
            }
            return previousAxes[e.index];
        }
    }

    public class ControllerStatusChangedEventArgs
    {
        public string name;
        public int controllerId;
        public ControllerType controllerType;
        public Controller controller;
    }
}
