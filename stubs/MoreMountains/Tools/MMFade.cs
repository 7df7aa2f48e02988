// Stand-in for MoreMountains.Tools (MMFade, the fade events, MMTweenType), not that library.
using System.Collections;
using UnityEngine;

namespace MoreMountains.Tools
{
    public static class MMFade
    {
        // Eases the group's alpha to targetAlpha over duration seconds (real time when unscaled).
        public static IEnumerator FadeCanvasGroup(CanvasGroup target, float duration, float targetAlpha, bool unscaled = true)
        {
            if (target == null) yield break;
            float currentAlpha = target.alpha;
            float t = 0f;
            while (t < 1f)
            {
                if (target == null) yield break;
                target.alpha = Mathf.SmoothStep(currentAlpha, targetAlpha, t);
                t += (unscaled ? Time.unscaledDeltaTime : Time.deltaTime) / duration;
                yield return null;
            }
            if (target != null) target.alpha = targetAlpha;
        }
    }

    public class MMTweenType
    {
        public AnimationCurve Curve;

        public MMTweenType(AnimationCurve curve)
        {
            Curve = curve;
        }
    }

    // Delivered through MMEventManager to whatever fader listens for it.
    public struct MMFadeInEvent
    {
        public float Duration;
        public MMTweenType Curve;
        public int ID;
        public bool IgnoreTimeScale;
        public Vector3 WorldPosition;

        public static void Trigger(float duration, MMTweenType tween, int id = 0, bool ignoreTimeScale = true, Vector3 worldPosition = new Vector3())
        {
            MMEventManager.TriggerEvent(new MMFadeInEvent { Duration = duration, Curve = tween, ID = id, IgnoreTimeScale = ignoreTimeScale, WorldPosition = worldPosition });
        }
    }
}
