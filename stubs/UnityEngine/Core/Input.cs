// Stand-in for Unity's UnityEngine.Input: no pointer or touches; a key pressed with EngineHost.PressKey is down
// (and held) during the next frame.
namespace UnityEngine
{
    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) { return EngineHost.keysDown.Contains(key); }

        public static bool GetKeyDown(string name)
        {
            foreach (KeyCode k in EngineHost.keysDown)
                if (string.Equals(k.ToString(), name, System.StringComparison.OrdinalIgnoreCase)) return true;
            return false;
        }

        public static bool GetKey(KeyCode key) { return EngineHost.keysDown.Contains(key); }

        public static bool GetMouseButtonDown(int button) { return false; }

        public static Vector3 mousePosition { get { return new Vector3(0f, 0f, 0f); } }

        public static int touchCount { get { return 0; } }

        public static Touch[] touches { get { return new Touch[0]; } }
    }
}
