// The parts of the scenes for the pause, the scene flow, the enemy AI, the camera and the audio (jobs 20 to 24): in
// the main menu its music and button clicks; in the level the pause watchers and the pause overlay, the camera rig
// (the Corgi camera controller, a zoom zone, a cave camera and its zone, the background and a parallax layer, a light
// that follows the hero), the music, the ambience and the footsteps, a bell whose ring zooms the camera, the house
// whose interior is an additive scene ("House"), the exit's preloading, and two enemies: "SkinnyTroll", who fights
// once his conversation ends, and "FatBat", who spits and screeches at the hero.
using Cinemachine;
using MoreMountains.CorgiEngine;
using MoreMountains.Feedbacks;
using MoreMountains.FeedbacksForThirdParty;
using MoreMountains.Tools;
using PixelCrushers.DialogueSystem;
using PixelCrushers.DialogueSystem.CorgiEngineSupport;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityStandardAssets.Utility;

namespace ClunkyHero.Example
{
    public static partial class Scenes
    {
        public const string TrollConversation = "SkinnyTroll", HouseScene = "House";

        /// The troll's conversation: at its end he fights and roars, the hero is scared, and the music turns to the
        /// fight theme.
        static void FlowConversations(DialogueDatabase database)
        {
            var talk = new Conversation { Title = TrollConversation };
            talk.dialogueEntries.Add(new DialogueEntry { Sequence = "SendMessage(EnterFightMode,,SkinnyTroll); SendMessage(StartCrossFadeTo2,,Music); "
                + "SendMessage(PlayAnimTrigger,,SkinnyTroll); SendMessage(SetAnimatorParameterTrue,Scared,SkinnyTroll)" });
            database.conversations.Add(talk);
        }

        /// The house's interior, an additive part of the levels: its root stays hidden until the house's door shows it.
        public static void House()
        {
            Obj("HouseInterior", null, null, false).AddComponent<SpriteRenderer>().sprite = Placeholder("HouseInterior");
        }

        /// The menu's music, and a click sound on every button.
        static void FlowMainMenu(Transform canvas)
        {
            FlowMusic("MainMenuTheme1", "MainMenuTheme2");
            UIsounds sounds = canvas.gameObject.AddComponent<UIsounds>();
            sounds.myAudioSource = FlowSource(canvas.gameObject);
            sounds.hoverSound = Clip("UIHover");
            sounds.openSound = Clip("UIOpen");
            sounds.clickSound = Clip("UIClick");
            foreach (Button b in canvas.GetComponentsInChildren<Button>(true)) b.onClick.AddListener(sounds.PlayClickSound);
        }

        static void FlowLevel(Character hero, GameObject levelManager)
        {
            // pause: a lost pad or the Steam overlay pause the game; the pause is logged and darkens the screen
            levelManager.AddComponent<PauseOnJoystickDisconnect>();
            levelManager.AddComponent<PauseOnSteamOverlay>();
            levelManager.AddComponent<TestPause>();
            levelManager.AddComponent<SetWalkingSurfaceAtStart>().KindOfSurface = SetWalkingSurfaceAtStart.KindOfSurfaces.Dirt;
            Transform gui = FindAny("GUI").transform;
            CanvasFade dim = UI("PauseFader", gui).AddComponent<CanvasFade>();
            dim.canvGroup = dim.gameObject.AddComponent<CanvasGroup>();
            dim.canvGroup.alpha = 0f;
            UIsounds sounds = gui.gameObject.AddComponent<UIsounds>();
            sounds.myAudioSource = FlowSource(gui.gameObject);
            sounds.clickSound = Clip("UIClick");
            foreach (Button b in FindAny("PauseScreen").GetComponentsInChildren<Button>(true)) b.onClick.AddListener(sounds.PlayClickSound);

            // camera: the Corgi controller makes the camera follow the hero's camera target; zooms act on its lens
            GameObject.Find("Main Camera").AddComponent<ParallaxCamera>();
            CinemachineVirtualCamera vcam = GameObject.Find("CM vcam1").GetComponent<CinemachineVirtualCamera>();
            vcam.gameObject.AddComponent<CinemachineCameraController>();
            vcam.gameObject.AddComponent<MMCinemachineZoomOrto>();
            ZoomZone zoom = vcam.gameObject.AddComponent<ZoomZone>();
            zoom.initialZoom = 5f;
            zoom.finalZoom = 7f;
            zoom.zoomSpeed = 2f;
            zoom.changeCameraTarget = true;
            zoom.newTarget = Obj("ZoomTarget").transform;
            zoom.newTarget.position = new Vector3(20f, 3f, 0f);
            // the zoom zone: while the hero is in it the view widens towards the target, a step each frame (ZoomIn),
            // and once he has left it narrows back (ZoomOut)
            ButtonActivated zoomZone = Zone("ZoomZone").AddComponent<ButtonActivated>();
            zoomZone.transform.position = new Vector3(20f, 0f, 0f);
            zoomZone.AutoActivation = true;
            GameObject zoomingIn = StayCounter("ZoomingIn", zoomZone.transform, false, 1, zoom.ZoomIn).gameObject;
            GameObject zoomingOut = StayCounter("ZoomingOut", zoomZone.transform, false, 1, zoom.ZoomOut).gameObject;
            zoomZone.OnActivation = Actions(() => zoomingOut.SetActive(false), () => zoomingIn.SetActive(true));
            zoomZone.OnExit = Actions(() => zoomingIn.SetActive(false), () => zoomingOut.SetActive(true));
            CinemachineVirtualCamera caveCamera = Obj("CM vcamCave").AddComponent<CinemachineVirtualCamera>();
            caveCamera.Priority = 0;
            caveCamera.transform.position = new Vector3(-30f, -5f, -10f);
            Obj("Background").AddComponent<ClunkyLevelBackground>();
            ClunkyParallax hills = Obj("ParallaxHills").AddComponent<ClunkyParallax>();
            hills.HorizontalSpeed = 0.5f;
            hills.VerticalSpeed = 0.2f;
            Obj("HeroLight").AddComponent<FollowCorgiPlayer>().offset = new Vector3(0f, 1f, 0f);

            // audio: music (cross-faded to the fight theme), ambience, footsteps by surface, sounds in zones
            AudioSourcesCrossFade crossFade = FlowMusic("LevelTheme1", "LevelTheme2").gameObject.AddComponent<AudioSourcesCrossFade>();
            crossFade.audioSource1 = crossFade.GetComponent<AudioSource>();
            crossFade.audioSource2 = FlowSource(Obj("FightMusic", crossFade.transform), "FightTheme");
            crossFade.audioSource2.loop = true;
            crossFade.audioSource2.volume = 0f;
            crossFade.audioSource2.playOnAwake = true;
            crossFade.FadeTime = 2f;
            crossFade.FinalClipsVolume = 1f;
            RandomizeAmbienceSFX birds = Obj("AmbienceBirds").AddComponent<RandomizeAmbienceSFX>();
            FlowSource(birds.gameObject);
            birds.audioClipArray = new[] { Clip("Birds1"), Clip("Birds2") };
            GameObject river = Obj("AmbienceRiver");
            AudioSourceFader riverFader = river.AddComponent<AudioSourceFader>();
            riverFader.audioSource = FlowSource(river);
            riverFader.FadeTime = 1;
            riverFader.FinalClipVolume = 1f;
            river.AddComponent<LoopAmbienceSFX>().audioClipArray = new[] { Clip("River1"), Clip("River2") };

            GameObject model = hero.CharacterModel;
            PlayFeedback steps = Fill(model.AddComponent<PlayFeedback>());
            foreach (MMFeedbacks f in new[] { steps.WalkDirtFeedback, steps.RunDirtFeedback, steps.WalkConcreteFeedback,
                steps.RunConcreteFeedback, steps.WalkWetFeedback, steps.RunWetFeedback }) f.Duration = 0.3f;
            PlaySoundOnFrame grunt = model.AddComponent<PlaySoundOnFrame>();
            grunt.source = FlowSource(model);
            grunt.SoundsToPlay = new[] { Clip("Grunt1"), Clip("Grunt2") };
            Zone("ConcreteFloor").AddComponent<SetWalkingSurface>().KindOfSurface = SetWalkingSurface.KindOfSurfaces.Concrete;
            PlaySoundOnTrigger plank = Zone("SqueakyPlank").AddComponent<PlaySoundOnTrigger>();
            plank.myAudio = FlowSource(plank.gameObject);
            plank.audioClipArray = new[] { Clip("Squeak1"), Clip("Squeak2") };
            PlayFeedbackOnCollision bell = Zone("Bell").AddComponent<PlayFeedbackOnCollision>();
            bell.IsEnabled = true;
            bell.MustBePlayer = true;
            bell.FeedbackToPlay = Obj("BellFeedback", bell.transform).AddComponent<MMFeedbacks>();
            bell.FeedbackToPlay.Duration = 1f;
            // its ring zooms the camera in for a moment (MMCinemachineZoomOrto on the virtual camera)
            MMFeedbackCameraZoom ringZoom = bell.FeedbackToPlay.gameObject.AddComponent<MMFeedbackCameraZoom>();
            ringZoom.ZoomMode = MMCameraZoomModes.For;
            ringZoom.ZoomOrtoSize = 4f;
            ringZoom.ZoomTransitionDuration = 0.2f;
            ringZoom.ZoomDuration = 0.5f;

            // the cave: its own camera, not following the hero, and the river fading out while the hero is in there
            ButtonActivated cave = Zone("CaveCameraZone").AddComponent<ButtonActivated>();
            cave.AutoActivation = true;
            CameraChangeController change = cave.gameObject.AddComponent<CameraChangeController>();
            change.cinemaBrain = GameObject.Find("Main Camera").GetComponent<CinemachineBrain>();
            change.PrevCamera = vcam;
            change.NewCamera = caveCamera;
            change.BlendSpeed = 1f;
            change.UnfollowPlayer = true;
            cave.OnActivation = Actions(change.GoingIn, riverFader.StartFadeOut);
            cave.OnExit = Actions(change.GoingOut, riverFader.StartFadeIn);

            // the house: its interior is loaded when the hero comes into the yard, shown a moment after he opens the
            // door (which holds him meanwhile), and removed when he leaves the yard
            ButtonActivated yard = Zone("HouseYard").AddComponent<ButtonActivated>();
            yard.AutoActivation = true;
            ClunkyPreLoadScene interior = yard.gameObject.AddComponent<ClunkyPreLoadScene>();
            yard.OnActivation = Actions(() => interior.LoadAdditiveScene(HouseScene));
            yard.OnExit = Actions(() => interior.RemoveAdditiveScene("HouseInterior"));
            ButtonActivated door = Zone("HouseDoor", yard.transform).AddComponent<ButtonActivated>();
            ClunkyHeroDisableInputDetection hold = door.gameObject.AddComponent<ClunkyHeroDisableInputDetection>();
            ClunkyHeroLateEvent opened = door.gameObject.AddComponent<ClunkyHeroLateEvent>();
            opened.DelayForTheEvent = 1f;
            opened.EventToStart = Actions(() => interior.ActivateScene("HouseInterior"), hold.EnableInputDetection);
            door.OnActivation = Actions(hold.DisableInputDetection, opened.StartTheEvent);

            // the exit, with preloading on; the level has other ways out, so it preloads nothing at the start
            // (MultiplePreload): a load held back for this exit would stop every other scene change
            GoToLevelEntryPointWithDelay exit = FindAny("LevelExit").GetComponent<GoToLevelEntryPointWithDelay>();
            exit.PreloadActive = exit.MultiplePreload = true;

            Troll(hero, crossFade);
            Bat(hero);
            AnimCharacters(); // once the gun enemy is placed
        }

        /// A counter on a new object that counts to 1: while the object is active and the count reached, its stay
        /// actions run the action every frame.
        static CounterTrigger StayCounter(string name, Transform parent, bool active, int startingCount, UnityAction action)
        {
            CounterTrigger counter = Obj(name, parent, null, active).AddComponent<CounterTrigger>();
            counter.StartingCount = startingCount;
            counter.CountToActivate = 1;
            counter.ActivateActions = new UnityEvent();
            counter.DeactivateActions = new UnityEvent();
            counter.StayActions = Actions(action);
            return counter;
        }

        /// The troll: harmless and still until his conversation ends (EnemyActiveAfterConversation); then he runs
        /// at the hero when within 6 units and gives up beyond 8. Once beaten he stays beaten (NonSpawnableEnemiesTrigger), his
        /// conversation too, and the music turns back to the level theme.
        static void Troll(Character hero, AudioSourcesCrossFade music)
        {
            Character troll = EnemyCharacter("SkinnyTroll", new Vector3(10f, 0f, 0f));
            EnemyActiveAfterConversation fight = Peaceful(troll.gameObject);
            Health health = fight.EnemyHealth;
            health.InitialHealth = health.MaximumHealth = 30;
            troll.gameObject.AddComponent<CharacterHorizontalMovement>().WalkSpeed = 3f;
            AIBrain brain = fight.EnemyBrain;
            brain.Target = hero.transform;
            AIActionChangeAnimatorParameter calm = troll.gameObject.AddComponent<AIActionChangeAnimatorParameter>();
            calm.AnimatorParameter = "Alert";
            AIActionChangeAnimatorParameter alert = troll.gameObject.AddComponent<AIActionChangeAnimatorParameter>();
            alert.AnimatorParameter = "Alert";
            alert.SetTrue = true;
            brain.States.Add(AiState("Idle", AiDistance(troll, AIDecisionDistanceToTargetBetween.ComparisonModes.LowerThan, 6f), "Chase", calm));
            brain.States.Add(AiState("Chase", AiDistance(troll, AIDecisionDistanceToTargetBetween.ComparisonModes.GreatherThan, 8f), "Idle",
                troll.gameObject.AddComponent<AIActionRunTowardsTarget>(), alert));
            ClunkyHeroPlayAnimTrigger roar = troll.gameObject.AddComponent<ClunkyHeroPlayAnimTrigger>();
            roar.Animator = troll.CharacterAnimator;
            roar.AnimTrigger = "Roar";
            troll.gameObject.AddComponent<ClunkyTriggerPlayerAnimParameter>();
            NonSpawnableEnemiesTrigger once = troll.gameObject.AddComponent<NonSpawnableEnemiesTrigger>();
            once.NonSpawningEnemyID = 1;
            health.OnDeath += once.Defeated;
            health.OnDeath += music.StartCrossFadeTo1;

            // under him, so that a beaten troll's disabled colliders include his talk zone's
            ConversationZone talk = Zone("SkinnyTrollTalk", troll.transform).AddComponent<ConversationZone>();
            talk.conversation = TrollConversation;
            talk.AutoActivation = true;
        }

        /// The bat flies slowly towards the hero; between 2 and 6 units from him it spits (secondary weapon) and
        /// speeds up, closer than 2 it screeches (third weapon).
        static void Bat(Character hero)
        {
            Character bat = EnemyCharacter("FatBat", new Vector3(-10f, 4f, 0f));
            bat.gameObject.AddComponent<Health>();
            bat.gameObject.AddComponent<CharacterFly>().FlySpeed = 4f;
            bat.gameObject.AddComponent<CharacterHandleSecondaryWeapon>().InitialWeapon = Host.Prefab("FatBatSpit", g => g.AddComponent<Weapon>().WeaponName = "FatBatSpit").GetComponent<Weapon>();
            bat.gameObject.AddComponent<CharacterHandleThirdWeapon>().InitialWeapon = Host.Prefab("FatBatScreech", g => g.AddComponent<Weapon>().WeaponName = "FatBatScreech").GetComponent<Weapon>();
            AIBrain brain = bat.gameObject.AddComponent<AIBrain>();
            brain.Target = hero.transform;
            AIActionModifyFlySpeed slow = bat.gameObject.AddComponent<AIActionModifyFlySpeed>();
            slow.SpeedMultiplier = 0.5f;
            AIActionModifyFlySpeed fast = bat.gameObject.AddComponent<AIActionModifyFlySpeed>();
            fast.SpeedMultiplier = 1.5f;
            AIActionFlyTowardsTarget fly = bat.gameObject.AddComponent<AIActionFlyTowardsTarget>();
            AIDecisionDistanceToTargetBetween near = AiDistance(bat, AIDecisionDistanceToTargetBetween.ComparisonModes.InBetween, 0f);
            near.MinDistance = 2f;
            near.MaxDistance = 6f;
            brain.States.Add(AiState("Hover", near, "Spit", slow, fly));
            AIState spit = AiState("Spit", AiDistance(bat, AIDecisionDistanceToTargetBetween.ComparisonModes.StrictlyLowerThan, 2f), "Screech",
                bat.gameObject.AddComponent<AIActionShootSecondary>(), fast, fly);
            spit.Transitions.Add(new AITransition { Decision = AiDistance(bat, AIDecisionDistanceToTargetBetween.ComparisonModes.StrictlyGreaterThan, 6f), TrueState = "Hover" });
            brain.States.Add(spit);
            brain.States.Add(AiState("Screech", AiDistance(bat, AIDecisionDistanceToTargetBetween.ComparisonModes.GreatherThan, 2f), "Spit",
                bat.gameObject.AddComponent<AIActionShootThird>()));
        }

        static Character EnemyCharacter(string name, Vector3 position)
        {
            GameObject g = Obj(name);
            Drawn(g);
            g.layer = LayerMask.NameToLayer("Enemies");
            g.transform.position = position;
            g.AddComponent<BoxCollider2D>();
            g.AddComponent<CorgiController>();
            Character c = g.AddComponent<Character>();
            c.CharacterType = Character.CharacterTypes.AI;
            c.CharacterModel = Obj(name + "Model", g.transform);
            c.CharacterAnimator = c.CharacterModel.AddComponent<Animator>();
            return c;
        }

        static AIDecisionDistanceToTargetBetween AiDistance(Character c, AIDecisionDistanceToTargetBetween.ComparisonModes mode, float distance)
        {
            AIDecisionDistanceToTargetBetween d = c.gameObject.AddComponent<AIDecisionDistanceToTargetBetween>();
            d.ComparisonMode = mode;
            d.Distance = distance;
            return d;
        }

        static AIState AiState(string name, AIDecision decision, string trueState, params AIAction[] actions)
        {
            var state = new AIState { StateName = name };
            state.Actions.AddRange(actions);
            state.Transitions.Add(new AITransition { Decision = decision, TrueState = trueState });
            return state;
        }

        /// "Music": a source playing a random track of the given ones, one after the other.
        static RandomLoopingMusic FlowMusic(params string[] tracks)
        {
            GameObject g = Obj("Music");
            FlowSource(g);
            RandomLoopingMusic music = g.AddComponent<RandomLoopingMusic>();
            music.soundtrack = new AudioClip[tracks.Length];
            for (int i = 0; i < tracks.Length; i++) music.soundtrack[i] = Clip(tracks[i]);
            return music;
        }

        static AudioSource FlowSource(GameObject g, string clip = null)
        {
            AudioSource source = g.AddComponent<AudioSource>();
            source.playOnAwake = false;
            if (clip != null) source.clip = Clip(clip);
            return source;
        }
    }
}
