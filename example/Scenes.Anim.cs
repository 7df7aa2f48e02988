// The sprite, animation and UI helper scripts as the scenes would hold them (jobs 25 and 26). The game's scenes are
// not in the repository: the level decor below (a bush in front of the path, a lantern, a crumbling platform, a
// sticky zone, walls one can't cling to, a campfire, the hero's shadow and his reflection in a pond, a foreground
// layer) stands for the objects that carry these scripts; also the hero's blast, the controls' prompts in the pause
// screen, the skills popup's Submit key and the gun enemy's bark.
using System.Reflection;
using MoreMountains.CorgiEngine;
using PixelCrushers.DialogueSystem;
using PixelCrushers.DialogueSystem.CorgiEngineSupport;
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

            // a campfire drawn from a sprite sheet: its frames play while the hero is near it
            ButtonActivated campfire = Zone("Campfire").AddComponent<ButtonActivated>();
            campfire.AutoActivation = true;
            SpriteRenderer fire = campfire.gameObject.AddComponent<SpriteRenderer>();
            fire.sprite = Placeholder("Campfire");
            fire.sharedMaterial = new Material(new Shader { name = "Sprites/Default" }) { name = "CampfireSheet" };
            CounterTrigger near = StayCounter("CampfireNear", campfire.transform, true, 0, campfire.gameObject.AddComponent<SpriteSheet>().StartAnimation);
            campfire.OnActivation = Actions(near.Increment);
            campfire.OnExit = Actions(near.Decrement);

            // the hero's shadow on a wall and his reflection in a pond take his poses
            GameObject shadow = Obj("HeroShadow");
            shadow.AddComponent<SpriteRenderer>().sprite = Placeholder("HeroShadow");
            shadow.AddComponent<Animator>();
            shadow.AddComponent<FollowPlayerAnimator>();
            FollowPlayerAnimatorNested pond = Obj("Pond").AddComponent<FollowPlayerAnimatorNested>();
            GameObject reflection = Obj("HeroReflection", pond.transform);
            reflection.AddComponent<SpriteRenderer>().sprite = Placeholder("HeroReflection");
            pond.myAnimator = reflection.AddComponent<Animator>();
            GameObject heroModel = FindAny("RufusModel");
            pond.otherAnimator = heroModel.GetComponent<Animator>();

            // the hero's fart blast pushes to the side he faces (its area effectors are physics the stand-in lacks)
            ChangeAreaEffectorAngleOnFlip blast = Obj("FartBlast", FindAny("Rufus").transform).AddComponent<ChangeAreaEffectorAngleOnFlip>();
            blast.ObjectToCheckFlipState = heroModel;
            blast.AreaEffectorRight = Obj("AreaEffectorRight", blast.transform);
            blast.AreaEffectorLeft = Obj("AreaEffectorLeft", blast.transform, null, false);

            // the foreground layer is saved hidden (out of the way while the level is edited) and shows on waking
            GameObject foreground = Obj("Foreground", null, null, false);
            Obj("ForegroundLeaves", foreground.transform).AddComponent<SpriteRenderer>().sprite = Placeholder("ForegroundLeaves");
            Obj("ForegroundEnabler").AddComponent<EnableObjectOnAwake>().ObjectToActivate = foreground;

            // the controls' prompts in the pause screen, as keyboard keys or pad buttons
            Transform pause = FindAny("PauseScreen").transform;
            SpritesChanger prompts = UI("ControlsPrompts", pause).AddComponent<SpritesChanger>();
            string[] controls = { "Jump", "Shoot", "Interact" };
            prompts.ImagesToChange = new Image[controls.Length];
            prompts.SpritesA = new Sprite[controls.Length];
            prompts.SpritesB = new Sprite[controls.Length];
            for (int i = 0; i < controls.Length; i++)
            {
                prompts.SpritesA[i] = Placeholder("Keyboard" + controls[i]);
                prompts.SpritesB[i] = Placeholder("Pad" + controls[i]);
                prompts.ImagesToChange[i] = Img("Prompt" + controls[i], prompts.transform);
                prompts.ImagesToChange[i].sprite = prompts.SpritesA[i];
            }
            Btn("KeyboardPromptsButton", pause, prompts.SetSpritesA);
            Btn("PadPromptsButton", pause, prompts.SetSpritesB);

            // the skills popup also closes with Submit as with its close button, though not in its first moment (the press that opened it)
            Button close = FindAny("SkillsCanvasCloseButton").GetComponent<Button>();
            GameObject closeKey = UI("SkillsCanvasCloseKey", close.transform.parent);
            KeyMMTouchButton key = closeKey.AddComponent<KeyMMTouchButton>();
            key.ButtonPressedFirstTime.AddListener(close.onClick.Invoke);
            closeKey.AddComponent<DelayInteractable>();
        }

        /// The gun enemy's bark: the enemy turns as a whole (it has no model), its bark stays readable.
        static void AnimCharacters()
        {
            UI("EnemyBarkUI", FindAny("Enemy").transform).AddComponent<MatchCharacterDirection>();
        }

        /// Sets a private [SerializeField] as the Inspector does.
        static void Serialized(object component, string field, object value)
            => component.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(component, value);
    }
}
