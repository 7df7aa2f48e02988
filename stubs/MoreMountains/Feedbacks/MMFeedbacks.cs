// Stand-in for MoreMountains.Feedbacks (MMFeedbacks, its feedbacks and its inspector attribute), not that library.
using System;
using UnityEngine;

namespace MoreMountains.Feedbacks
{
    // Nothing is rendered or heard: a play is recorded by IsPlaying staying true for Duration
    // seconds (real time) after it.
    public class MMFeedbacks : MonoBehaviour
    {
        public float Duration = 0f;

        protected bool _playing;
        protected float _startTime;

        public bool IsPlaying => _playing && Time.unscaledTime - _startTime < Duration;

        public virtual void PlayFeedbacks()
        {
            PlayFeedbacks(transform.position, 1f);
        }

        public virtual void PlayFeedbacks(Vector3 position, float feedbacksIntensity = 1f)
        {
            if (!isActiveAndEnabled) return;
            _startTime = Time.unscaledTime;
            _playing = true;
            foreach (MMFeedback feedback in GetComponents<MMFeedback>()) if (feedback.enabled) feedback.Play(position, feedbacksIntensity);
        }
    }

    // One feedback of the MMFeedbacks on its object, played with them.
    public abstract class MMFeedback : MonoBehaviour
    {
        public abstract void Play(Vector3 position, float feedbacksIntensity);
    }

    // Sends a camera zoom event (to the zoom components listening on Channel).
    public class MMFeedbackCameraZoom : MMFeedback
    {
        public int Channel;
        public MMCameraZoomModes ZoomMode;
        public float ZoomOrtoSize, ZoomTransitionDuration, ZoomDuration;

        public override void Play(Vector3 position, float feedbacksIntensity)
        {
            MMCameraZoomEvent.Trigger(ZoomMode, ZoomOrtoSize, ZoomTransitionDuration, ZoomDuration, Channel);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class MMFInspectorButtonAttribute : PropertyAttribute
    {
        public readonly string MethodName;

        public MMFInspectorButtonAttribute(string MethodName)
        {
            this.MethodName = MethodName;
        }
    }
}
