// Stand-in for UnityEngine.Input, read from the input device stand-in (InputDevice).
namespace UnityEngine
{
    public static class Input
    {
        public static bool GetKey(KeyCode key) => InputDevice.KeyHeld(key);
        public static bool GetKeyDown(KeyCode key) => InputDevice.KeyDown(key);
        public static bool GetKeyUp(KeyCode key) => InputDevice.KeyUp(key);

        public static bool GetMouseButton(int button) => InputDevice.MouseHeld(button);
        public static bool GetMouseButtonDown(int button) => InputDevice.MouseDown(button);
        public static bool GetMouseButtonUp(int button) => InputDevice.MouseUp(button);

        public static Vector3 mousePosition => new Vector3(InputDevice.mouseX, InputDevice.mouseY, 0f);
        // The wheel's notches this frame, up positive.
        public static Vector2 mouseScrollDelta => new Vector2(0f, InputDevice.mouseScroll);
    }
}
