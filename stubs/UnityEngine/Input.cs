// Stand-in for the Unity engine: Input, KeyCode, Cursor, Screen and Application, driven by Host.
namespace UnityEngine
{
    public enum KeyCode
    {
        Escape
    }

    public static class Input
    {
        /// <summary>
        /// True in the one frame after Host.Press(buttonName).
        /// </summary>
        public static bool GetButtonDown(string buttonName)
        {
            return Host.down.Contains(buttonName);
        }

        /// <summary>
        /// The value Host.Axis holds, else 0.
        /// </summary>
        public static float GetAxisRaw(string axisName)
        {
            return Host.axes.TryGetValue(axisName, out float value) ? value : 0;
        }

        /// <summary>
        /// True in the one frame after Host.Key(key).
        /// </summary>
        public static bool GetKey(KeyCode key)
        {
            return Host.down.Contains(key);
        }
    }

    public static class Cursor
    {
        public static bool visible = true;
    }

    public static class Screen
    {
        public static int width;
        public static int height;
        public static bool fullScreen;

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }
    }

    public static class Application
    {
        /// <summary>
        /// Sets Host.Quit, which the host reads.
        /// </summary>
        public static void Quit()
        {
            Host.Quit = true;
        }
    }
}
