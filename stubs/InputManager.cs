// Stand-in for com.ootii's InputManager: the sticks read the engine stand-in's axes of the same
// names, and MouseX and MouseY the mouse position on the screen.
using UnityEngine;

namespace com.ootii.Input
{
    public static class InputManager
    {
        public static float LeftStickX { get { return UnityEngine.Input.GetAxis("LeftStickX"); } }
        public static float RightStickY { get { return UnityEngine.Input.GetAxis("RightStickY"); } }
        public static float LeftStick2X { get { return UnityEngine.Input.GetAxis("LeftStick2X"); } }
        public static float RightStick2Y { get { return UnityEngine.Input.GetAxis("RightStick2Y"); } }
        public static float MouseX { get { return UnityEngine.Input.mousePosition.x; } }
        public static float MouseY { get { return UnityEngine.Input.mousePosition.y; } }
    }
}
