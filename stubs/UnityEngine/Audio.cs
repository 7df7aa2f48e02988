// Stand-in for UnityEngine's audio (AudioSource, AudioClip) and UnityEngine.Audio (AudioMixer);
// plays nothing, keeps the state and the timing. Not the Unity engine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        public float length { get; private set; }
        public int samples { get; private set; }
        public int channels { get; private set; }
        public int frequency { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            if (frequency <= 0) throw new ArgumentException("Frequency must be positive.");
            return new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency, length = (float)lengthSamples / frequency };
        }
    }

    public class AudioBehaviour : Behaviour { }

    // Audio runs on unscaled time; EngineHooks applies playOnAwake. isPlaying holds from Play (or PlayDelayed, delay
    // included) until the clip's length has elapsed, unless looping; one-shots keep it true for their own length.
    public class AudioSource : AudioBehaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool playOnAwake = true;
        float _volume = 1f;
        bool _playing;
        float _start, _oneShotEnd = float.NegativeInfinity;
        AudioClip _oneShot;

        // The clip of the one-shot playing now, else null (Unity shows it nowhere; the host's screen names it).
        internal AudioClip OneShotPlaying => Now < _oneShotEnd ? _oneShot : null;

        public float volume { get => _volume; set => _volume = Mathf.Clamp01(value); }

        static float Now => Time.unscaledTime;

        public bool isPlaying
        {
            get
            {
                if (Now < _oneShotEnd) return true;
                if (!_playing) return false;
                if (loop || clip == null) return clip != null;
                if (Now - _start < clip.length) return true;
                _playing = false;
                return false;
            }
        }

        public void Play() { PlayDelayed(0f); }
        public void PlayDelayed(float delay)
        {
            if (clip == null) return;
            _playing = true;
            _start = Now + Math.Max(0f, delay);
        }
        public void PlayOneShot(AudioClip oneShot) { PlayOneShot(oneShot, 1f); }
        public void PlayOneShot(AudioClip oneShot, float volumeScale)
        {
            if (oneShot == null) return;
            _oneShot = oneShot;
            _oneShotEnd = Math.Max(_oneShotEnd, Now + oneShot.length);
        }
        public void Stop() { _playing = false; _oneShotEnd = float.NegativeInfinity; }
    }
}

namespace UnityEngine.Audio
{
    // Exposed parameters live in a dictionary: SetFloat creates or sets one, GetFloat reads it (false if never set).
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> _params = new Dictionary<string, float>();

        public bool SetFloat(string name, float value) { _params[name] = value; return true; }
        public bool GetFloat(string name, out float value) => _params.TryGetValue(name, out value);
    }
}
