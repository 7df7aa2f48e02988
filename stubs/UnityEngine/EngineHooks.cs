// Stand-in for the Unity engine's built-in per-frame work of non-script components (audio and video play-on-awake,
// stop on disable, video end); not the Unity engine. Host.Step calls BeforeUpdate each frame, Host.Reset calls Reset.
using System.Collections.Generic;
using UnityEngine.Video;

namespace UnityEngine
{
    internal static class EngineHooks
    {
        static HashSet<Behaviour> _live = new HashSet<Behaviour>();

        // A source/player that turned live (active and enabled) plays if playOnAwake; one that stopped being live stops.
        internal static void BeforeUpdate()
        {
            var now = new HashSet<Behaviour>();
            foreach (var a in Object.FindObjectsOfType<AudioSource>())
                if (a.enabled) { now.Add(a); if (!_live.Contains(a) && a.playOnAwake) a.Play(); }
            foreach (var v in Object.FindObjectsOfType<VideoPlayer>())
                if (v.enabled) { now.Add(v); if (!_live.Contains(v) && v.playOnAwake) v.Play(); v.Tick(); }
            foreach (var b in _live)
            {
                if (now.Contains(b)) continue;
                if (b is AudioSource a) a.Stop(); else if (b is VideoPlayer v) v.Stop();
            }
            _live = now;
        }

        internal static void Reset()
        {
            _live.Clear();
        }
    }
}
