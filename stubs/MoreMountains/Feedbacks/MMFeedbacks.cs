// Stand-in for MoreMountains.Feedbacks (MMFeedbacks and its inspector attribute), not that library.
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
