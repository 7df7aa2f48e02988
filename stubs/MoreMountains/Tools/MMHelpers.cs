// Stand-in for MoreMountains.Tools (MMMaths, MMDebug, GameObject extensions), not that library.
using UnityEngine;

namespace MoreMountains.Tools
{
    public static class MMMaths
    {
        // Maps x from the range [A, B] to the range [C, D].
        public static float Remap(float x, float A, float B, float C, float D)
        {
            return C + (x - A) / (B - A) * (D - C);
        }

        // Rotates the vector by angle degrees, counter-clockwise.
        public static Vector2 RotateVector2(Vector2 vector, float angle)
        {
            if (angle == 0) return vector;
            float sinus = Mathf.Sin(angle * Mathf.Deg2Rad);
            float cosinus = Mathf.Cos(angle * Mathf.Deg2Rad);
            float oldX = vector.x;
            float oldY = vector.y;
            vector.x = cosinus * oldX - sinus * oldY;
            vector.y = sinus * oldX + cosinus * oldY;
            return vector;
        }
    }

    public static class MMDebug
    {
        // Logs the message prefixed with the frame count and the current time.
        public static void DebugLogTime(object message)
        {
            Debug.Log("[" + Time.frameCount + "] " + Time.time.ToString("F3") + " : " + message);
        }
    }

    public static class MMGameObjectExtensions
    {
        public static T MMGetComponentNoAlloc<T>(this GameObject @this) where T : Component
        {
            return @this.GetComponent<T>();
        }
    }
}
