// Stand-in for MoreMountains.Feedbacks (camera zoom, time scale and freeze frame events), not that library.
using System.Collections.Generic;
using MoreMountains.Tools;
using UnityEngine;

namespace MoreMountains.Feedbacks
{
    public enum MMCameraZoomModes { For, To, Unzoom }

    public struct MMCameraZoomEvent
    {
        public delegate void Delegate(MMCameraZoomModes mode, float newOrtoSize, float transitionDuration, float duration, int channel);
        static event Delegate OnEvent;

        public static void Register(Delegate callback) { OnEvent += callback; }
        public static void Unregister(Delegate callback) { OnEvent -= callback; }

        public static void Trigger(MMCameraZoomModes mode, float newOrtoSize, float transitionDuration, float duration, int channel = 0)
        {
            if (OnEvent == null) return;
            foreach (Delegate callback in OnEvent.GetInvocationList())
            {
                if (callback.Target is Object o && !o) { OnEvent -= callback; continue; }
                callback(mode, newOrtoSize, transitionDuration, duration, channel);
            }
        }
    }

    public enum MMTimeScaleMethods { For, Unfreeze }

    // Handled by the time scale manager, which is created on first use and kept across scenes. Every caller
    // passes lerp false, so lerp and lerpSpeed are not used: the time scale changes at once.
    public struct MMTimeScaleEvent
    {
        public static void Trigger(MMTimeScaleMethods timeScaleMethod, float timeScale, float duration, bool lerp, float lerpSpeed, bool infinite)
        {
            MMTimeScaleManager.Instance.OnTimeScaleEvent(timeScaleMethod, timeScale, duration, infinite);
        }
    }

    // Freezes time (time scale 0) for duration real-time seconds.
    public struct MMFreezeFrameEvent
    {
        public static void Trigger(float duration)
        {
            MMTimeScaleManager.Instance.OnTimeScaleEvent(MMTimeScaleMethods.For, 0f, duration, false);
        }
    }

    // Time scale changes stack: "For" pushes one (infinite, or for duration real-time seconds),
    // when it runs out the one below applies again; Reset and Unfreeze clear the stack back to 1.
    public class MMTimeScaleManager : MMPersistentSingleton<MMTimeScaleManager>
    {
        public float NormalTimeScale = 1f;

        protected class TimeScaleEntry { public float TimeScale, Remaining; public bool Infinite; }
        protected readonly List<TimeScaleEntry> _stack = new List<TimeScaleEntry>();

        public virtual void OnTimeScaleEvent(MMTimeScaleMethods method, float timeScale, float duration, bool infinite)
        {
            if (method == MMTimeScaleMethods.For)
            {
                _stack.Add(new TimeScaleEntry { TimeScale = timeScale, Remaining = duration, Infinite = infinite });
                Time.timeScale = timeScale;
            }
            else
            {
                _stack.Clear();
                Time.timeScale = NormalTimeScale;
            }
        }

        protected virtual void Update()
        {
            if (_stack.Count == 0) return;
            TimeScaleEntry top = _stack[_stack.Count - 1];
            if (!top.Infinite)
            {
                top.Remaining -= Time.unscaledDeltaTime;
                if (top.Remaining <= 0f)
                {
                    _stack.RemoveAt(_stack.Count - 1);
                    Time.timeScale = _stack.Count > 0 ? _stack[_stack.Count - 1].TimeScale : NormalTimeScale;
                }
            }
        }
    }
}
