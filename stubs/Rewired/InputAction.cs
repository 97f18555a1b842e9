// Stand-in for Rewired's actions, categories and the enums its mapping API uses.
namespace Rewired
{
    public enum ControllerType { Keyboard = 0, Mouse = 1, Joystick = 2 }
    public enum ControllerElementType { Axis = 0, Button = 1 }
    public enum Pole { Positive = 0, Negative = 1 }
    public enum AxisRange { Full = 0, Positive = 1, Negative = 2 }
    public enum InputActionType { Axis = 0, Button = 1 }
    [System.Flags]
    public enum ModifierKeyFlags { None = 0, Control = 1, Alt = 2, Shift = 4, Command = 8 }

    // One action of the project's data file (Resources/RewiredInput.json); id is its place in the list.
    public class InputAction
    {
        public int id;
        public string name = "";
        public InputActionType type;
        public string category = "Default";
        public string descriptiveName = "";
        public string positiveDescriptiveName = "";
        public string negativeDescriptiveName = "";
        public bool userAssignable;
    }

    public class InputCategory
    {
        public string name;
    }
}
