// Stand-in for UnityEngine's Camera, Screen, Cursor and QualitySettings; plain state. Not the Unity engine.
namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public bool orthographic = true;
        public float orthographicSize = 5f;

        // The first enabled, active camera tagged "MainCamera".
        public static Camera main
        {
            get
            {
                foreach (var c in FindObjectsOfType<Camera>()) if (c.enabled && c.CompareTag("MainCamera")) return c;
                return null;
            }
        }

        /// <summary>
        /// For a perspective camera this maps one pixel to one world unit, and its rays still run
        /// straight along +z, where Unity projects through the field of view.
        /// </summary>
        float UnitsPerPixel => orthographic ? 2f * orthographicSize / Screen.height : 1f;

        // Orthographic mapping centred on the camera: screen (0,0) is the bottom-left corner.
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            Vector3 c = transform.position; float u = UnitsPerPixel;
            return new Vector3(c.x + (p.x - Screen.width / 2f) * u, c.y + (p.y - Screen.height / 2f) * u, c.z + p.z);
        }
        public Ray ScreenPointToRay(Vector3 p) => new Ray(ScreenToWorldPoint(new Vector3(p.x, p.y, 0f)), Vector3.forward);
    }

    public static class Screen
    {
        static readonly Resolution[] _resolutions =
        {
            R(1280, 720), R(1366, 768), R(1600, 900), R(1920, 1080), R(2560, 1440)
        };
        static Resolution R(int w, int h) => new Resolution { width = w, height = h, refreshRate = 60 };

        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;
        public static bool fullScreen { get; set; } = true;
        public static Resolution[] resolutions => (Resolution[])_resolutions.Clone();
        /// <summary>
        /// Windowed, this gives the fixed second-to-last list entry, where Unity reports the
        /// desktop resolution.
        /// </summary>
        public static Resolution currentResolution => fullScreen ? R(width, height) : _resolutions[_resolutions.Length - 2];

        internal static void ResetState() { width = 1920; height = 1080; fullScreen = true; }
        public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
    }

    public enum CursorLockMode { None = 0, Locked = 1, Confined = 2 }

    public static class Cursor
    {
        public static bool visible = true;
        public static CursorLockMode lockState = CursorLockMode.None;
    }

    public static class QualitySettings
    {
        // Unity's default levels until the host declares the project's own (Host.DeclareQualityLevels).
        static readonly string[] _defaults = { "Very Low", "Low", "Medium", "High", "Very High", "Ultra" };
        static string[] _names = _defaults;
        static int _level = 5;
        internal static void ResetState() { Declare(_defaults); vSyncCount = 1; }
        internal static void Declare(string[] names) { _names = names; _level = names.Length - 1; }
        public static int vSyncCount = 1;
        public static int GetQualityLevel() => _level;
        public static void SetQualityLevel(int index, bool applyExpensiveChanges = true) => _level = Mathf.Clamp(index, 0, _names.Length - 1);
    }
}
