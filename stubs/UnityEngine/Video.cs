// Stand-in for UnityEngine.Video (VideoPlayer, VideoClip); shows nothing, keeps the timing: a non-looping video
// ends after its length and then raises loopPointReached; playOnAwake starts it at the next frame. Not the Unity engine.
namespace UnityEngine.Video
{
    public sealed class VideoClip : Object
    {
        public double length { get; set; }
    }

    public sealed class VideoPlayer : Behaviour
    {
        public delegate void EventHandler(VideoPlayer source);
        public event EventHandler loopPointReached;
        public VideoClip clip;
        public bool isLooping;
        public bool playOnAwake = true;
        public float playbackSpeed = 1f;
        bool _playing;
        double _start;

        static double Now => Time.unscaledTime;
        public double length => clip != null ? clip.length : 0.0;

        public void Play()
        {
            if (clip == null || _playing) return;
            _start = Now; _playing = true;
        }
        public void Stop() { _playing = false; }

        // Called every frame by EngineHooks.
        internal void Tick()
        {
            if (!_playing || length <= 0.0) return;
            double span = length / (playbackSpeed <= 0f ? 1e-6 : playbackSpeed);
            if (Now - _start < span) return;
            if (isLooping) _start += span; else _playing = false;
            loopPointReached?.Invoke(this);
        }
    }
}
