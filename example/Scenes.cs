// The scenes of the game, built in code as the Unity editor would have saved them: the objects that the scripts look
// up by name or tag, the project's components on them, their Inspector fields set and the buttons wired to the public
// methods the Inspector would call. Art is left out (placeholders named after their field). Tests reuse these builders.
using System;
using System.Linq;
using System.Reflection;
using Cinemachine;
using MoreMountains.CorgiEngine;
using MoreMountains.Feedbacks;
using MoreMountains.InventoryEngine;
using MoreMountains.Tools;
using PixelCrushers.DialogueSystem;
using PixelCrushers.DialogueSystem.CorgiEngineSupport;
using PixelCrushers.DialogueSystem.InventoryEngineSupport;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Video;

namespace ClunkyHero.Example
{
    public static partial class Scenes
    {
        /// Every level scene the scripts name (InGameMap, PanelsSlider, MapEntireWorld, SetUndergroundTravel).
        public static readonly string[] Levels =
        {
            "Village", "Tower",
            "PrettyForest_01", "PrettyForest_01to02", "PrettyForest_02", "PrettyForest_03", "PrettyForest_03to04", "PrettyForest_04",
            "DarkForest_01", "DarkForest_02", "DarkForest_03", "DarkForest_04", "DarkForest_05",
            "StinkyDungeon_01", "StinkyDungeon_02", "StinkyDungeon_03", "StinkyDungeon_04", "StinkyDungeon_05",
            "FoggyLake_01", "FoggyLake_02", "FoggyLake_03", "FoggyLake_04", "FoggyLake_05",
            "Wasteland_01", "Wasteland_01to02", "Wasteland_02", "Wasteland_03", "Wasteland_04", "UndergroundPassage",
            "EvilCastle_01", "EvilCastle_02", "EvilCastle_03", "EvilCastle_04",
        };

        /// The level the intro video leads to (an assumption: the game's scenes are not in the repository).
        public const string FirstLevel = "Village";

        /// The Map_* children of the map canvases (InGameMap, PanelsSlider).
        public static readonly string[] MapAreas =
        {
            "Village", "Tower", "PrettyForest01", "PrettyForest02", "PrettyForest03", "PrettyForest04",
            "DarkForest01", "DarkForest02", "DarkForest03", "DarkForest04", "DarkForest05",
            "StinkyDungeon01", "StinkyDungeon02", "StinkyDungeon03", "StinkyDungeon04", "StinkyDungeon05",
            "FoggyLake01", "FoggyLake02", "FoggyLake03", "FoggyLake04", "FoggyLake05",
            "Wasteland01", "Wasteland02", "Wasteland03", "Wasteland04", "EvilCastle01", "EvilCastle02", "EvilCastle03", "EvilCastle04",
        };

        /// Mole stations: area, its launcher's destination (the scenes SetUndergroundTravel calls "already here").
        static readonly string[,] MoleStations =
        {
            { "Village", "Village" }, { "PrettyForest", "PrettyForest_02" }, { "DarkForest", "DarkForest_02" },
            { "FoggyLake", "FoggyLake_02" }, { "StinkyDungeon", "StinkyDungeon_03" }, { "Wasteland", "Wasteland_03" },
            { "EvilCastle", "EvilCastle_02" },
        };

        /// ClunkyHeroScene arrays are indexed by the IDs set on the scene's coins, keys, chests...
        public const int IdsPerScene = 32;

        /// The game's audio mixer (one asset shared by every scene).
        public static AudioMixer Mixer { get; private set; }

        /// The project's quality levels, as the options dropdown lists them.
        static readonly string[] QualityLevels = { "Low", "Medium", "High" };

        public static void RegisterAll()
        {
            // the project's settings: its layers (enemies on 12 and projectiles on 13, as SpriteFader expects) and quality levels
            Host.DeclareLayer(9, "Player");
            Host.DeclareLayer(12, "Enemies");
            Host.DeclareLayer(13, "Projectiles");
            Host.DeclareQualityLevels(QualityLevels);
            Mixer = new AudioMixer { name = "ClunkyHeroMixer" };
            CreateWeaponPrefabs(); // before the items: a weapon item carries its weapon's damage and range
            RegisterItems();
            Host.RegisterScene("Disclaimer", Disclaimer);
            Host.RegisterScene("MainMenu", MainMenu);
            Host.RegisterScene("Intro", Intro);
            foreach (string level in Levels)
            {
                string name = level;
                Host.RegisterScene(name, () => Level(name));
            }
            Host.RegisterScene("Credits", Credits);
            Host.RegisterScene(HouseScene, House);
        }

        // ------------------------------------------------------------------ scenes without the hero

        /// First screen: language choice, skipped (straight to the preloaded MainMenu) once the stats file exists.
        public static void Disclaimer()
        {
            Common();
            Transform canvas = Canvas("LanguageCanvas").transform;
            CanvasGroup menu = canvas.gameObject.AddComponent<CanvasGroup>();
            menu.alpha = 0f;
            ClunkyLoadScene loader = canvas.gameObject.AddComponent<ClunkyLoadScene>();
            loader.SceneToLoad = "MainMenu";
            ClunkySkipLanguage skip = canvas.gameObject.AddComponent<ClunkySkipLanguage>();
            skip.clunkyLoadScene = loader;
            skip.MenuCanvas = menu;
            ClunkyOptions options = OptionsPanel(canvas, true).GetComponent<ClunkyOptions>();

            Image flag = Img("Flag", canvas);
            GameObject buttons = UI("LanguageButtons", canvas);
            ChangeFlagAndButOnLanguage flags = buttons.AddComponent<ChangeFlagAndButOnLanguage>();
            string[,] languages =
            {
                { "ButENG", "en" }, { "ButITA", "it" }, { "ButGER", "de" }, { "ButSPA", "es" }, { "ButFRE", "fr" }, { "ButDUT", "nl" },
                { "ButBUL", "bg" }, { "ButRUS", "ru" }, { "ButJAP", "ja" }, { "ButCHItrad", "zh_TW" }, { "ButCHIsimp", "zh_CN" },
            };
            for (int i = 0; i < languages.GetLength(0); i++)
            {
                Button b = Btn(languages[i, 0], buttons.transform);
                b.GetComponent<Image>().sprite = Placeholder(languages[i, 0]);
                DialogueSystemActivateLanguage language = b.gameObject.AddComponent<DialogueSystemActivateLanguage>();
                language.LanguageCode = languages[i, 1];
                GiveThisSpriteToAnotherOne give = b.gameObject.AddComponent<GiveThisSpriteToAnotherOne>();
                give.DestinationSprite = flag;
                b.onClick.AddListener(language.ActivateLanguage);
                b.onClick.AddListener(give.ChangeTheSprite);
                b.onClick.AddListener(options.SaveOptions);
                b.onClick.AddListener(loader.ChangeTheScene);
                typeof(ChangeFlagAndButOnLanguage).GetField(languages[i, 0]).SetValue(flags, b);
            }
        }

        /// The main menu: New Game / Continue, the warning before overwriting a save, options and stats.
        public static void MainMenu()
        {
            Common();
            Transform canvas = Canvas("MainMenuCanvas").transform;
            MenuFade blackFader = Fade("BlackFader", canvas, false);
            SimpleActivator gameOver = UI("GameOver", canvas).AddComponent<SimpleActivator>();
            gameOver.ObjectsToActivate = new GameObject[0];

            MenuFade mainButtons = Fade("MainMenuButtons", canvas, true);
            MenuFade blur = Fade("BlurBackground", canvas, false);
            MenuFade warning = Fade("StartWarning", canvas, false);
            CanvasFade fader = UI("Fader", canvas).AddComponent<CanvasFade>();
            fader.canvGroup = fader.gameObject.AddComponent<CanvasGroup>();
            fader.canvGroup.alpha = 0f;

            MenuLaunchGame launch = canvas.gameObject.AddComponent<MenuLaunchGame>();
            launch.MainMenuButtons = mainButtons;
            launch.StartWarning = warning;
            launch.BlurBackground = blur;
            launch.Mixer = GameObject.Find("MixerFader").GetComponent<MixerFader>();
            launch.Fader = fader;

            Transform buttons = mainButtons.ObjectToActivate.transform;
            Button newGame = Btn("NewGameButton", buttons, launch.StartGame);
            Button resume = Btn("ContinueButton", buttons);
            launch.ContinueButton = resume.gameObject;
            ClunkyLoadSavedGame loadSaved = buttons.gameObject.AddComponent<ClunkyLoadSavedGame>();
            loadSaved.LoadButton = resume;
            loadSaved.MenuButton = newGame;
            resume.onClick.AddListener(loadSaved.LoadSavedGame);

            MenuFade options = Fade("Options", canvas, false);
            ClunkyOptions optionsPanel = OptionsPanel(options.ObjectToActivate.transform, false).GetComponent<ClunkyOptions>();
            Btn("OptionsButton", buttons, mainButtons.MenuOff, options.MenuOn);
            Btn("OptionsBackButton", options.ObjectToActivate.transform, optionsPanel.SaveOptions, options.MenuOff, mainButtons.MenuOn);
            MenuFade stats = Fade("Stats", canvas, false);
            Fill(UI("StatsPanel", stats.ObjectToActivate.transform).AddComponent<ClunkyHeroStats>());
            Btn("StatsButton", buttons, mainButtons.MenuOff, stats.MenuOn);
            Btn("StatsBackButton", stats.ObjectToActivate.transform, stats.MenuOff, mainButtons.MenuOn);
            Btn("QuitButton", buttons, canvas.gameObject.AddComponent<Quit>().QuitGame);

            Transform warningPanel = warning.ObjectToActivate.transform;
            Btn("StartWarningYesButton", warningPanel, launch.StartNoMatterWhat);
            Btn("StartWarningNoButton", warningPanel, warning.MenuOff, blur.MenuOff, mainButtons.MenuOn);
            AnimMainMenu(newGame, blur, warningPanel);
            FlowMainMenu(canvas);
            FontChanger(canvas.gameObject);
        }

        /// The intro video; when it ends (or on Escape / Player1_Pause) the preloaded first level shows.
        public static void Intro()
        {
            Common();
            Transform canvas = Canvas("IntroCanvas").transform;
            VideoPlayer video = UI("IntroVideo", canvas).AddComponent<VideoPlayer>();
            video.clip = new VideoClip { name = "IntroVideo", length = 3.0 };
            LoadSceneAfterVideo after = video.gameObject.AddComponent<LoadSceneAfterVideo>();
            after.VideoPlayer = video;
            after.SceneName = FirstLevel;
            ClunkySubtitles subtitles = video.gameObject.AddComponent<ClunkySubtitles>();
            subtitles.SubtitlesBox = Txt("Subtitles", canvas);
            IntroSubtitles(subtitles);
        }

        /// The credits: back to the main menu after they have rolled.
        public static void Credits()
        {
            Common(false);
            Canvas("CreditsCanvas").AddComponent<WaitForCredits>();
        }

        /// Objects every scene has: event system, camera, the persistent managers (kept from the first scene that
        /// makes them; later copies remove themselves), the save manager and the mixer fader.
        /// Returns the save manager's object (none in the credits: it would look for the hero there).
        static GameObject Common(bool saveManager = true)
        {
            GameObject events = Obj("EventSystem");
            events.AddComponent<EventSystem>();
            events.AddComponent<StandaloneInputModule>();
            events.AddComponent<HideCursorWhenLocked>();
            GameObject camera = Obj("Main Camera", null, "MainCamera");
            camera.AddComponent<Camera>();
            camera.AddComponent<CinemachineBrain>();

            GameManagers();
            DialogueManager();
            Obj("GogGalaxyManager").AddComponent<GogGalaxyManager>();
            GameObject save = null;
            if (saveManager)
            {
                save = Obj("SaveManager");
                save.AddComponent<ClunkyHeroSaveManager>().Scenes = SceneTable();
            }

            MixerFader mixer = Obj("MixerFader").AddComponent<MixerFader>();
            mixer.audioMixer = Mixer;
            mixer.FadeTimeIn = 1f;
            mixer.FadeTimeOut = 0.5f;
            mixer.TargetVolumeIn = 1f;
            mixer.TargetVolumeOut = 0f;
            return save;
        }

        /// "ClunkyHero_GameManagers": the game manager (money, pause) and the timed item effects on the same object,
        /// with the effects' HUD ("TemporaryEffects") below it, so that the effects and their timers go on across
        /// scenes (ClunkyTemporaryItemsEffects looks the HUD up once, in Start).
        public static GameObject GameManagers()
        {
            GameObject g = Obj("ClunkyHero_GameManagers");
            TemporaryEffects(Canvas("EffectsCanvas", g.transform).transform);
            // one life: the hero's death ends in the game over menu (load the last save, or back to the menu)
            g.AddComponent<GameManagerClunky>().MaximumLives = 1;
            AudioSource farts = g.AddComponent<AudioSource>();
            farts.playOnAwake = false;
            ClunkyTemporaryItemsEffects effects = g.AddComponent<ClunkyTemporaryItemsEffects>();
            effects.myFartsAudio = farts;
            effects.fartsArray = new[] { Clip("Fart") };
            effects.audioMixer = Mixer;
            Fill(effects);
            return g;
        }

        /// "ClunkyHero_DialogueManager": the Dialogue System's manager, with the Inventory Engine's quantity lookup.
        public static GameObject DialogueManager()
        {
            GameObject g = Obj("ClunkyHero_DialogueManager");
            DialogueSystemController controller = g.AddComponent<DialogueSystemController>();
            controller.initialDatabase = ScriptableObject.CreateInstance<DialogueDatabase>();
            controller.initialDatabase.name = "ClunkyHeroDatabase";
            MoleConversations(controller.initialDatabase);
            FlowConversations(controller.initialDatabase);
            g.AddComponent<InventoryEngineLua>();
            QuestsDialogue(g, controller.initialDatabase);
            return g;
        }

        /// One progress entry a level, each flag array IdsPerScene long.
        public static ClunkyHeroScene[] SceneTable()
        {
            var table = new ClunkyHeroScene[Levels.Length];
            for (int i = 0; i < Levels.Length; i++)
            {
                table[i] = new ClunkyHeroScene
                {
                    SceneName = Levels[i],
                    Coins = new bool[IdsPerScene], Keys = new bool[IdsPerScene], GenericItems = new bool[IdsPerScene],
                    QuestItems = new bool[IdsPerScene], NonRespawningEnemies = new bool[IdsPerScene],
                    Chests = new bool[IdsPerScene], Doors = new bool[IdsPerScene],
                };
            }
            return table;
        }

        /// "TemporaryEffects": the timed consumables' icons (hidden), each with its timer image under it.
        static TemporaryEffectsSwitcher TemporaryEffects(Transform parent)
        {
            TemporaryEffectsSwitcher switcher = Fill(UI("TemporaryEffects", parent).AddComponent<TemporaryEffectsSwitcher>());
            foreach (FieldInfo f in typeof(TemporaryEffectsSwitcher).GetFields())
            {
                if (f.FieldType != typeof(GameObject)) continue;
                GameObject icon = (GameObject)f.GetValue(switcher);
                Picture(icon);
                Image timer = (Image)typeof(TemporaryEffectsSwitcher).GetField(f.Name.Replace("UI", "Timer")).GetValue(switcher);
                timer.transform.SetParent(icon.transform, false);
                icon.SetActive(false);
            }
            return switcher;
        }

        /// The options panel (ClunkyOptions) with its controls wired to the setters; a hidden one stays active (its
        /// Start applies the saved options) behind a transparent CanvasGroup.
        static GameObject OptionsPanel(Transform parent, bool hidden)
        {
            GameObject panel = UI("OptionsPanel", parent);
            ClunkyOptions options = panel.AddComponent<ClunkyOptions>();
            options.audioMixer = Mixer;
            Fill(options);
            options.qualityDropdown.options = QualityLevels.Select(level => new Dropdown.OptionData(level)).ToList();
            options.fullscreenToggle.isOn = true;
            options.vSyncToggle.isOn = true;
            options.qualityDropdown.onValueChanged.AddListener(options.SetQuality);
            options.resolutionDropdown.onValueChanged.AddListener(options.SetResolution);
            options.fullscreenToggle.onValueChanged.AddListener(on => options.SetFullscreen());
            options.vSyncToggle.onValueChanged.AddListener(on => options.SetVSync());
            foreach (Slider s in new[] { options.sliderMusic, options.sliderSFX, options.sliderDialogue })
            {
                s.minValue = -80f;
                s.maxValue = 0f;
            }
            options.sliderMusic.onValueChanged.AddListener(options.SetVolumeMusic);
            options.sliderSFX.onValueChanged.AddListener(options.SetVolumeSFX);
            options.sliderDialogue.onValueChanged.AddListener(options.SetVolumeDialogue);
            if (hidden) panel.AddComponent<CanvasGroup>().alpha = 0f;
            return panel;
        }

        // ------------------------------------------------------------------ helpers

        /// A new object (in the scene being built), under parent, with a tag; inactive if asked.
        public static GameObject Obj(string name, Transform parent = null, string tag = null, bool active = true)
        {
            var g = new GameObject(name);
            if (parent != null) g.transform.SetParent(parent, false);
            if (tag != null) g.tag = tag;
            if (!active) g.SetActive(false);
            return g;
        }

        /// A UI object (RectTransform).
        public static GameObject UI(string name, Transform parent, bool active = true)
        {
            GameObject g = Obj(name, parent, null, active);
            g.AddComponent<RectTransform>();
            return g;
        }

        public static GameObject Canvas(string name, Transform parent = null)
        {
            GameObject g = Obj(name, parent);
            g.AddComponent<Canvas>();
            return g;
        }

        public static Text Txt(string name, Transform parent) => UI(name, parent).AddComponent<Text>();
        public static Image Img(string name, Transform parent) => UI(name, parent).AddComponent<Image>();

        /// A button whose onClick runs the given methods in order (as listeners set in the Inspector do).
        public static Button Btn(string name, Transform parent, params UnityAction[] onClick)
        {
            GameObject g = UI(name, parent);
            g.AddComponent<Image>();
            Button b = g.AddComponent<Button>();
            foreach (UnityAction a in onClick) b.onClick.AddListener(a);
            return b;
        }

        /// A MenuFade on an always active object "name"; MenuOn shows (and fades in) its panel child, MenuOff fades
        /// it out and hides it. Objects the scripts find under the fade (e.g. "BlurBackground") go on its transform.
        public static MenuFade Fade(string name, Transform parent, bool shown, string panelName = null)
        {
            GameObject holder = UI(name, parent);
            GameObject panel = UI(panelName ?? name + "Panel", holder.transform, shown);
            CanvasGroup group = panel.AddComponent<CanvasGroup>();
            group.alpha = shown ? 1f : 0f;
            MenuFade fade = holder.AddComponent<MenuFade>();
            fade.CanvasToFade = group;
            fade.ObjectToActivate = panel;
            return fade;
        }

        /// A hidden-until-shown message: CanvasFadeNoPause (+ ShowAndHideMessage) over a text with its words.
        static GameObject Message(string name, Transform parent, string words)
        {
            GameObject g = UI(name, parent);
            CanvasGroup group = g.AddComponent<CanvasGroup>();
            group.alpha = 0f;
            g.AddComponent<CanvasFadeNoPause>().canvGroup = group;
            g.AddComponent<ShowAndHideMessage>();
            Txt("Text", g.transform).text = words;
            return g;
        }

        /// A blank placeholder sprite carrying the name of what it stands for.
        public static Sprite Placeholder(string name)
        {
            return new Sprite { name = name };
        }

        /// An Image on g showing a placeholder sprite named after g.
        static Image Picture(GameObject g)
        {
            Image image = g.AddComponent<Image>();
            image.sprite = Placeholder(g.name);
            return image;
        }

        /// A SpriteRenderer on g drawing a placeholder sprite named after g (what a player sees of it in the world).
        static SpriteRenderer Drawn(GameObject g)
        {
            SpriteRenderer renderer = g.AddComponent<SpriteRenderer>();
            renderer.sprite = Placeholder(g.name);
            return renderer;
        }

        public static AudioClip Clip(string name) => AudioClip.Create(name, 44100, 1, 44100, false);

        /// Sets every public field of c that is still null and holds a UI element, a GameObject, a MenuFade, feedbacks
        /// or an asset: a child named after the field (with that component), or a placeholder asset. Cross references
        /// to other scripts are left to the caller.
        public static T Fill<T>(T c) where T : Component
        {
            foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (f.GetValue(c) != null) continue;
                object value = Make(f.FieldType, f.Name, c.transform);
                if (value != null) f.SetValue(c, value);
            }
            return c;
        }

        static object Make(Type t, string name, Transform parent)
        {
            if (t == typeof(GameObject)) { GameObject g = UI(name, parent); g.AddComponent<CanvasGroup>(); return g; }
            if (t == typeof(Sprite)) return Placeholder(name);
            if (t == typeof(Texture)) return new Texture { name = name };
            if (t == typeof(Material)) return new Material(new Shader { name = "Sprites/Default" }) { name = name };
            if (t == typeof(AudioClip)) return Clip(name);
            if (t == typeof(MenuFade)) return Fade(name, parent, false);
            if (!typeof(Component).IsAssignableFrom(t)) return null;
            if (t != typeof(MMFeedbacks) && (t.Namespace == null || !t.Namespace.StartsWith("UnityEngine"))) return null;
            Component made = UI(name, parent).AddComponent(t == typeof(Selectable) ? typeof(Button) : t);
            if (made is AudioSource audio) audio.playOnAwake = false;
            return made;
        }

        /// The object named name: an active one as GameObject.Find returns, else an inactive one in the loaded scenes.
        /// A path ("VendorInventoryDisplay/Slot1") names an object below the first one of its path.
        public static GameObject FindAny(string name)
        {
            GameObject found = GameObject.Find(name);
            if (found != null) return found;
            int slash = name.IndexOf('/');
            string head = slash < 0 ? name : name.Substring(0, slash), rest = slash < 0 ? null : name.Substring(slash + 1);
            for (int i = 0; i < SceneManager.sceneCount; i++)
                foreach (GameObject root in SceneManager.GetSceneAt(i).GetRootGameObjects())
                {
                    found = FindUnder(root.transform, head, rest);
                    if (found != null) return found;
                }
            return null;
        }

        static GameObject FindUnder(Transform t, string name, string rest)
        {
            Transform end = t.name != name ? null : rest == null ? t : t.Find(rest);
            if (end != null) return end.gameObject;
            foreach (Transform child in t)
            {
                GameObject found = FindUnder(child, name, rest);
                if (found != null) return found;
            }
            return null;
        }
    }
}
