// Stand-in for Unity's Post Processing Stack v2 (UnityEngine.Rendering.PostProcessing), not that library.
// Settings are plain state; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine.Rendering.PostProcessing
{
    public class ParameterOverride<T>
    {
        public T value;

        public ParameterOverride(T value) { this.value = value; }
    }

    public class BoolParameter : ParameterOverride<bool>
    {
        public BoolParameter(bool value) : base(value) { }
    }

    public class PostProcessEffectSettings : ScriptableObject
    {
        public BoolParameter enabled = new BoolParameter(true);
    }

    public class Bloom : PostProcessEffectSettings { }

    public class PostProcessProfile : ScriptableObject
    {
        public List<PostProcessEffectSettings> settings = new List<PostProcessEffectSettings>();

        public T AddSettings<T>() where T : PostProcessEffectSettings
        {
            // A second effect of a type already in the profile is simply added here, where Unity
            // throws.
            var effect = CreateInstance<T>();
            settings.Add(effect);
            return effect;
        }

        public bool TryGetSettings<T>(out T outSetting) where T : PostProcessEffectSettings
        {
            foreach (var effect in settings)
            {
                if (effect is T found)
                {
                    outSetting = found;
                    return true;
                }
            }
            outSetting = null;
            return false;
        }
    }

    public class PostProcessVolume : MonoBehaviour
    {
        public PostProcessProfile sharedProfile;
        private PostProcessProfile _profile;

        public PostProcessProfile profile
        {
            get
            {
                if (_profile == null)
                {
                    _profile = ScriptableObject.CreateInstance<PostProcessProfile>();
                    // The copy shares the shared profile's effect objects, so editing one edits
                    // both; Unity's volume clones each effect here.
                    if (sharedProfile != null) _profile.settings.AddRange(sharedProfile.settings);
                }
                return _profile;
            }
        }
    }
}
