// Stand-in for UnityEngine's Animator; parameters as plain state, no animation is played.
// Not the Unity engine.
using System.Collections.Generic;

namespace UnityEngine
{
    // Parameters are values by name; Get of one never set returns the default. A trigger stays set until ResetTrigger
    // (no state machine consumes it). Play and speed change nothing.
    public class Animator : Behaviour
    {
        readonly Dictionary<string, float> _values = new Dictionary<string, float>();
        public float speed = 1f;

        void Set(string name, float v) => _values[name ?? ""] = v;
        float Get(string name) => _values.TryGetValue(name ?? "", out var v) ? v : 0f;

        public void SetBool(string name, bool value) => Set(name, value ? 1f : 0f);
        public bool GetBool(string name) => Get(name) != 0f;
        public void SetFloat(string name, float value) => Set(name, value);
        public float GetFloat(string name) => Get(name);
        public void SetTrigger(string name) => Set(name, 1f);
        public void ResetTrigger(string name) => Set(name, 0f);

        public void Play(string stateName) { }
    }
}
