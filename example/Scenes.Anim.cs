// The sprite, animation and UI helper scripts as the scenes would hold them (jobs 25 and 26). The game's scenes are
// not in the repository: the level decor below (a bush in front of the path, a lantern, a crumbling platform, a
// sticky zone, walls one can't cling to) stands for the objects that carry these scripts.
using System.Reflection;
using MoreMountains.CorgiEngine;
using PixelCrushers.DialogueSystem;
using UnityEngine;
using UnityEngine.UI;

namespace ClunkyHero.Example
{
    public static partial class Scenes
    {
        /// The main menu's helpers: the pad keeps a selection, New Game is selected once the buttons show, the blur
        /// follows its fade, and the overwrite warning ignores the press that opened it.
        static void AnimMainMenu(Button newGame, MenuFade blur, Transform warningPanel)
        {
            GameObject.Find("EventSystem").AddComponent<ControllerRefocus>();
            newGame.gameObject.AddComponent<AutoSelectButton>();
            BlurFade blurFade = blur.gameObject.AddComponent<BlurFade>();
            blurFade.BlurryBackground = new Material(new Shader { name = "UI/BlurryBackground" }) { name = "BlurryBackground" };
            blurFade.canvasGroup = blur.CanvasToFade;
            foreach (Button b in warningPanel.GetComponentsInChildren<Button>(true)) b.gameObject.AddComponent<DelayButtonInteractable>();
        }

        /// Level decor with the sprite scripts.
        static void AnimLevel()
        {
            GameObject bush = Obj("ForegroundBush");
            bush.AddComponent<SpriteRenderer>().sprite = Placeholder("ForegroundBush");
            bush.AddComponent<BoxCollider2D>().isTrigger = true;
            bush.AddComponent<SpriteFader>().tagMask.tags = new[] { "Player" };

            SpriteRenderer glow = Obj("LanternGlow").AddComponent<SpriteRenderer>();
            SpriteFlickerer flicker = glow.gameObject.AddComponent<SpriteFlickerer>();
            Serialized(flicker, "spriteRendererToFlicker", glow);
            Serialized(flicker, "maxFlickerTime", 0.3f);
            Serialized(flicker, "flickerAmplitude", 0.2f);
            Serialized(flicker, "baseOpacity", 0.7f);
            Serialized(flicker, "flickerEase", new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(1f, 1f)));

            GameObject platform = Obj("DisappearingPlatform");
            platform.AddComponent<SpriteRenderer>().sprite = Placeholder("DisappearingPlatform");
            platform.AddComponent<BoxCollider2D>();
            platform.AddComponent<BoxCollider2D>().isTrigger = true;
            DisappearingPlatform crumble = platform.AddComponent<DisappearingPlatform>();
            crumble.ParticlesToPlay = Obj("PlatformParticles", platform.transform).AddComponent<ParticleSystem>();
            crumble.AudioSource = platform.AddComponent<AudioSource>();
            crumble.AudioSource.playOnAwake = false;
            crumble.AudioClipsDisappear = new[] { Clip("PlatformDisappear") };
            crumble.AudioClipsReappear = new[] { Clip("PlatformReappear") };

            GameObject sticky = Obj("StickyZone");
            sticky.AddComponent<BoxCollider2D>().isTrigger = true;
            sticky.AddComponent<ClunkyHeroChangeAnimatorMultiplier>().AnimatorMultiplier = 0.5f;

            WallclingingChildSet walls = Obj("SlipperyWalls").AddComponent<WallclingingChildSet>();
            walls._CanWallClingToThis = false;
            for (int i = 1; i <= 2; i++) Obj("SlipperyWall" + i, walls.transform).AddComponent<BoxCollider2D>();
        }

        /// Sets a private [SerializeField] as the Inspector does.
        static void Serialized(object component, string field, object value)
            => component.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(component, value);
    }
}
