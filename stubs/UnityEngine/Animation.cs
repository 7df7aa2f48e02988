// Stand-in for UnityEngine's Animator; parameters and the current state as plain state, no animation is played.
// Not the Unity engine.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum AnimatorControllerParameterType { Float = 1, Int = 3, Bool = 4, Trigger = 9 }

    public class AnimatorControllerParameter
    {
        public string name;
        public AnimatorControllerParameterType type;
    }

    // Parameters are created by their first Set; Get of an unknown one returns the default. A trigger stays set until
    // ResetTrigger (no state machine consumes it). Play records the state; its normalizedTime runs at `speed` per second.
    public class Animator : Behaviour
    {
        readonly Dictionary<int, AnimatorControllerParameter> _params = new Dictionary<int, AnimatorControllerParameter>();
        readonly Dictionary<int, float> _values = new Dictionary<int, float>();
        public float speed = 1f;
        int _state;
        float _stateStart;

        public static int StringToHash(string name)
        {
            unchecked
            {
                uint h = 2166136261;
                foreach (char c in name ?? "") { h ^= c; h *= 16777619; }
                return (int)h;
            }
        }


        void Set(string name, AnimatorControllerParameterType type, float v)
        {
            int h = StringToHash(name);
            if (!_params.ContainsKey(h)) _params[h] = new AnimatorControllerParameter { name = name, type = type };
            _values[h] = v;
        }
        float Get(int hash) => _values.TryGetValue(hash, out var v) ? v : 0f;

        public void SetBool(string name, bool value) => Set(name, AnimatorControllerParameterType.Bool, value ? 1f : 0f);
        public bool GetBool(string name) => Get(StringToHash(name)) != 0f;
        public void SetFloat(string name, float value) => Set(name, AnimatorControllerParameterType.Float, value);
        public float GetFloat(string name) => Get(StringToHash(name));
        public void SetTrigger(string name) => Set(name, AnimatorControllerParameterType.Trigger, 1f);
        public void ResetTrigger(string name) => Set(name, AnimatorControllerParameterType.Trigger, 0f);

        public void Play(string stateName) => Play(StringToHash(stateName), -1, float.NegativeInfinity);
        public void Play(int stateNameHash, int layer, float normalizedTime)
        {
            _state = stateNameHash;
            _stateStart = Time.time - (float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime / (speed == 0f ? 1f : speed));
        }

    }
}
