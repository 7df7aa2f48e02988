// Stand-in for UnityEngine.Video (VideoPlayer, VideoClip); shows nothing, keeps the timing: a video ends after
// its length and then raises loopPointReached; playOnAwake starts it at the next frame. Not the Unity engine.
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
        public bool playOnAwake = true;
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
            if (Now - _start < length) return;
            _playing = false;
            loopPointReached?.Invoke(this);
        }
    }
}
