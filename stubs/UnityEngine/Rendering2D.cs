// Stand-in for UnityEngine's rendering types (Renderer, SpriteRenderer, Sprite, Texture, Material, Shader, Font,
// ParticleSystem); plain state, nothing is drawn. Not the Unity engine.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object { }
    public sealed class Sprite : Object { }
    public sealed class Shader : Object { }
    public class Font : Object { }

    public class Material : Object
    {
        readonly Dictionary<string, object> _props = new Dictionary<string, object>();
        public Shader shader;
        public Material(Shader shader) { this.shader = shader; }
        public Material(Material source)
        {
            shader = source.shader; name = source.name;
            foreach (var kv in source._props) _props[kv.Key] = kv.Value;
        }

        T GetProp<T>(string name, T fallback) => _props.TryGetValue(name, out var v) && v is T t ? t : fallback;
        public Texture mainTexture { get => GetProp<Texture>("_MainTex", null); set => _props["_MainTex"] = value; }
        public void SetColor(string name, Color value) { _props[name] = value; }
        public Color GetColor(string name) => GetProp(name, Color.clear);
        public void SetTextureOffset(string name, Vector2 value) { _props[name + "_ST.offset"] = value; }
        public Vector2 GetTextureOffset(string name) => GetProp(name + "_ST.offset", Vector2.zero);
        public void SetTextureScale(string name, Vector2 value) { _props[name + "_ST.scale"] = value; }
        public Vector2 GetTextureScale(string name) => GetProp(name + "_ST.scale", Vector2.one);
    }

    // As Unity: reading `material` gives this renderer its own copy of the shared material the first time.
    public class Renderer : Component
    {
        Material _shared, _own;
        public bool enabled = true;

        public Material sharedMaterial { get => _own ?? _shared; set { _shared = value; _own = null; } }
        public Material material
        {
            get
            {
                if (_own == null && _shared != null) _own = new Material(_shared) { name = _shared.name + " (Instance)" };
                return _own;
            }
            set { _shared = value; _own = value; }
        }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    // Play and Stop act on this system and the ones below it, as Unity's default withChildren does.
    public class ParticleSystem : Component
    {
        bool _playing;
        public bool isPlaying => _playing;
        public void Play() { foreach (var p in GetComponentsInChildren<ParticleSystem>(true)) p._playing = true; }
        public void Stop() { foreach (var p in GetComponentsInChildren<ParticleSystem>(true)) p._playing = false; }
    }
}
