// The quest, Lua-driven world, reward and language parts of the scenes: the dialogue database (its variables, the
// quests of the journal, and conversations that carry only scripts and sequences, no lines), the NPC zones that start
// them, the level's Lua-driven objects, the skill pickups, the tutorials, the fonts of each language and the intro's
// subtitles (term keys; the translations are the localization's, none are invented here).
using System.Collections.Generic;
using System.Reflection;
using MoreMountains.CorgiEngine;
using MoreMountains.Feedbacks;
using MoreMountains.InventoryEngine;
using MoreMountains.Tools;
using PixelCrushers.DialogueSystem;
using PixelCrushers.DialogueSystem.CorgiEngineSupport;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace ClunkyHero.Example
{
    public static partial class Scenes
    {
        /// The journal's quests, in the order of its panels (ClunkyHeroQuestManager).
        public static readonly string[] Quests =
        {
            "SaveBrunilde", "FindPdorSonOfKmer", "FindVaxenasMotherPendant", "FindAFlowerForPriscilla", "LightACandleForDonpiero",
            "FindTheSkullOfLunasHusband", "FindThreePykteeshStones", "FindPsycoSyrupForTruido", "FreeTheBird", "KillTheAbomination",
            "FindABardSpanner", "FindTheEngagementRing", "KillTheBadBreathZombie", "FindOrcEscrementForTomToad", "SwitchOffTheSignal",
            "FindThePotionForBrunilde",
        };

        static readonly string[] Flags =
        {
            "QuestKmerHalfway", "QuestDonpieroHalfway", "QuestDhabbieHalfway", "QuestLonybotHalfway", "SkillDoubleJump", "SkillArmpitShot",
            "SkillDive", "SkillDash", "SkillBlastAttack", "SkillCling",
        };

        static readonly string[] Counters = { "MoneyToAdd", "achievement.sidequests", "achievement.bonusitems", "achievement.secretrooms" };

        /// Conversations: title (also its NPC's name), then each entry's conditions, Lua script and sequence; the first
        /// entry whose conditions hold plays. A reward's script acts only while its quest is not yet a success, so it is
        /// paid once; the cards that a sequence shows have an entry for the first talk and an empty one for later talks.
        static readonly string[,] Conversations =
        {
            { "Luna", "", "SetQuestState(\"FindTheSkullOfLunasHusband\", \"active\")", "" },
            { "Kmer", "", "if Item[\"FindPdorSonOfKmer\"].State ~= \"success\" then SetQuestState(\"FindPdorSonOfKmer\", \"success\"); Variable[\"MoneyToAdd\"] = 100; "
                + "Variable[\"achievement.sidequests\"] = Variable[\"achievement.sidequests\"] + 1; ShowRewardUI(\"RewardKmer\") end", "CheckQuestsAchievement()" },
            { "Priscilla", "Item[\"FindAFlowerForPriscilla\"].State ~= \"success\"", "SetQuestState(\"FindAFlowerForPriscilla\", \"success\"); "
                + "Variable[\"achievement.sidequests\"] = Variable[\"achievement.sidequests\"] + 1", "ShowRewardUI(RewardPriscilla); CheckQuestsAchievement()" },
            { "Priscilla", "", "", "" },
            { "ArmpitShotTeacher", "Variable[\"SkillArmpitShot\"] ~= true", "", "ShowSkillUI(ArmpitShot)" },
            { "ArmpitShotTeacher", "", "", "" },
            { "BlastAttackTeacher", "Variable[\"SkillBlastAttack\"] ~= true", "ShowSkillUI(\"BlastAttack\")", "" },
            { "BlastAttackTeacher", "", "", "" },
            { "DoubleJumpTeacher", "", "Variable[\"SkillDoubleJump\"] = true", "SendMessage(ActivateDoubleJump,,DoubleJumpTeacher)" },
            { "Abomination", "", "", "SendMessage(EnterFightMode,,Abomination)" },
        };

        /// Skill pickups beside the progress' double jump ("SkillItem"), on the scene's last quest item IDs.
        static readonly string[] SkillPickups = { "Dive", "Dash", "Cling" };

        static readonly string[] Potatoes = { "PrettyForest", "DarkForest", "StinkyDungeon", "FoggyLake", "Wasteland" };

        /// The level where the first tutorial starts by itself and the tutorial zones are, and the evil gate's level
        /// (assumptions: the game's scenes are not in the repository).
        public const string TutorialLevel = "PrettyForest_02", GateLevel = "EvilCastle_01";

        static readonly Dictionary<string, Font> FontAssets = new Dictionary<string, Font>();

        /// Items only the quests use: the evil gate's potatoes and the zombie quest's chicken.
        static void QuestItems()
        {
            foreach (string area in Potatoes) Item<InventoryItem>("Potato_" + area, ClunkyItemClasses.QuestItem);
            Item<InventoryItem>("ThreeHeadedChicken", ClunkyItemClasses.QuestItem);
        }

        /// The dialogue manager's database, its message receivers (MoneyAdder) and the dialogue texts' font changer.
        static void QuestsDialogue(GameObject manager, DialogueDatabase db)
        {
            foreach (string flag in Flags) db.variables.Add(new Variable { Name = flag, InitialValue = false });
            for (int i = 1; i <= 10; i++) db.variables.Add(new Variable { Name = "tutorial.part" + i, InitialValue = false });
            foreach (string counter in Counters) db.variables.Add(new Variable { Name = counter, InitialValue = 0 });
            foreach (string quest in Quests) db.items.Add(new Item { Name = quest, fields = { new Field("State", "unassigned") } });
            for (int i = 0; i < Conversations.GetLength(0); i++)
            {
                Conversation talk = db.conversations.Find(c => c.Title == Conversations[i, 0]);
                if (talk == null) db.conversations.Add(talk = new Conversation { Title = Conversations[i, 0] });
                talk.dialogueEntries.Add(new DialogueEntry
                {
                    conditionsString = Conversations[i, 1], userScript = Conversations[i, 2], Sequence = Conversations[i, 3],
                });
            }
            manager.AddComponent<MoneyAdder>();
            Transform canvas = Canvas("DialogueCanvas", manager.transform).transform;
            Txt("DialogueActorName", canvas);
            Txt("DialogueText", canvas).font = FontAsset("StandardFontFantasie");
            WithFonts(manager.AddComponent<ClunkyFontChangerDialogues>());
        }

        /// Each language's fonts on a changer over the texts under root.
        static void FontChanger(GameObject root) => WithFonts(root.AddComponent<ClunkyFontChanger>());

        static T WithFonts<T>(T changer) where T : Component
        {
            foreach (FieldInfo f in typeof(T).GetFields())
                if (f.FieldType == typeof(Font)) f.SetValue(changer, FontAsset(f.Name));
            return changer;
        }

        static Font FontAsset(string name)
        {
            if (!FontAssets.TryGetValue(name, out Font font)) FontAssets[name] = font = new Font { name = name };
            return font;
        }

        /// The intro's subtitles (localization terms), in the 3 s of the video.
        static void IntroSubtitles(ClunkySubtitles subtitles)
        {
            subtitles.SafetyDelay = 0.2f;
            subtitles.subtitles = new[]
            {
                new ClunkySubtitles.ClunkySub { Subtitle = "IntroSubtitle01", StartingTime = 0.1f, Duration = 1f },
                new ClunkySubtitles.ClunkySub { Subtitle = "IntroSubtitle02", StartingTime = 1.3f, Duration = 1f },
            };
        }

        /// The level's part: the fonts, the NPCs, the Lua-driven objects, the
        /// skill pickups, the secret area's achievement counter, and (in their levels) the tutorials and the evil gate.
        static void QuestsLevel(string level)
        {
            GameObject gui = GameObject.Find("GUI");
            MenuFade skillsCanvas = GameObject.Find("SkillsCanvas").GetComponent<MenuFade>();
            foreach (ClunkyHeroQuestManager.QuestObject quest in FindAny("QuestsPanel").GetComponent<ClunkyHeroQuestManager>().QuestsObjects)
                quest.QuestTitle.font = FontAsset("StandardFontFantasie");
            FontChanger(gui);

            for (int i = 0; i < Conversations.GetLength(0); i++)
            {
                if (i > 0 && Conversations[i, 0] == Conversations[i - 1, 0]) continue; // the NPC's later entries
                GameObject npc = Obj(Conversations[i, 0]);
                Drawn(npc);
                npc.AddComponent<BoxCollider2D>().isTrigger = true;
                npc.AddComponent<ConversationZone>().conversation = Conversations[i, 0];
                if (i < 3) npc.AddComponent<ClunkyHeroQuestsRefresher>(); // the quest givers refresh the journal
            }
            GameObject.Find("DoubleJumpTeacher").AddComponent<SkillScriptActivator>();
            GameObject boss = GameObject.Find("Abomination");
            boss.layer = LayerMask.NameToLayer("Enemies");
            Health bossHealth = Peaceful(boss).EnemyHealth;
            EnemiesKillCounter kills = boss.AddComponent<EnemiesKillCounter>();
            kills.BossEnemy = true;
            kills.AchievementVar = "achievement.abomination";
            kills.AchievementID = "AbominationKilled";
            bossHealth.OnDeath += kills.KillCounter;

            // quest objects: Donpiero's candle, the bird's cage, the signal switch
            ClunkyHeroQuestsState questsState = Obj("QuestsState").AddComponent<ClunkyHeroQuestsState>();
            UseZone("DonpieroCandle", questsState.SetDonpieroQuestHalfWay);
            GameObject unlit = Obj("UnlitCandle");
            QuestsObjectsHandler handler = unlit.AddComponent<QuestsObjectsHandler>();
            handler.QuestVariableToCheck = "QuestDonpieroHalfway";
            handler.QuestToCheck = "LightACandleForDonpiero";
            handler.ObjectToDisable = unlit;
            ActivateObjectBasedOnLua flame = Obj("CandleFlame").AddComponent<ActivateObjectBasedOnLua>();
            flame.LuaVariableToCheck = "QuestDonpieroHalfway";
            flame.DisableIfFalse = true;
            SetQuestsState freeBird = Obj("BirdCageState").AddComponent<SetQuestsState>();
            freeBird.questName = "FreeTheBird";
            UseZone("BirdCage", freeBird.SetQuestSuccess).gameObject.AddComponent<QuestsDisabler>().questName = "FreeTheBird";
            UseZone("SignalSwitch", questsState.SetLonybotQuestHalfway);

            // the exit behind the rocks, opened by a lever
            SetLuaVariable lever = Obj("ExitLeverState").AddComponent<SetLuaVariable>();
            lever.LuaVariableToSet = level + "ExitOpen";
            lever.VariableState = true;
            UseZone("ExitLever", lever.SetTheVariable);
            ExitLevelEnabler exit = Obj("LevelExitEnabler").AddComponent<ExitLevelEnabler>();
            exit.LuaVariableToCheck = lever.LuaVariableToSet;
            exit.ExitPoint = Obj("LeverExit", exit.transform);
            exit.CoveringSprites = Obj("ExitRocks", exit.transform);

            // three pressure plates hold a door open
            GameObject platesDoor = Obj("PlatesDoor");
            CounterTrigger counter = Obj("PlatesCounter").AddComponent<CounterTrigger>();
            counter.CountToActivate = 3;
            counter.ActivateActions = Actions(() => platesDoor.SetActive(false));
            counter.DeactivateActions = Actions(() => platesDoor.SetActive(true));
            counter.StayActions = new UnityEvent();
            for (int i = 1; i <= 3; i++)
            {
                ButtonActivated plate = UseZone("PressurePlate" + i, counter.Increment);
                plate.AutoActivation = true;
                plate.OnExit = Actions(counter.Decrement);
            }

            // a passage that switches which lever works, and a one-way passage in front of a door
            ActivateAnotherArea areaSwitch = Zone("AreaSwitch").AddComponent<ActivateAnotherArea>();
            areaSwitch.AreaToDeactivate = UseZone("LeftLever");
            areaSwitch.AreaToActivate = UseZone("RightLever");
            areaSwitch.AreaToActivate.Activable = false;
            ColliderOneWay oneWay = Zone("OneWayPassage").AddComponent<ColliderOneWay>();
            oneWay.ButtonActivatedArea = UseZone("PassageDoor");

            // skill pickups, recorded in the scene's last quest item IDs
            CanvasGroup skill03 = FindAny("Skill03").GetComponent<CanvasGroup>(), skill04 = FindAny("Skill04").GetComponent<CanvasGroup>(),
                skill06 = FindAny("Skill06").GetComponent<CanvasGroup>();
            for (int i = 0; i < SkillPickups.Length; i++)
            {
                SkillItemsPicker pickup = Zone("Skill" + SkillPickups[i] + "Pickup").AddComponent<SkillItemsPicker>();
                pickup.Skill = SkillPickups[i];
                pickup.QuestItemID = IdsPerScene - SkillPickups.Length + i;
                pickup.PickFeedback = pickup.gameObject.AddComponent<MMFeedbacks>();
                pickup.SkillsCanvas = skillsCanvas;
                pickup.Skill03 = skill03;
                pickup.Skill04 = skill04;
                pickup.Skill06 = skill06;
            }

            AchievementsCounter secret = Zone("SecretArea").AddComponent<AchievementsCounter>();
            secret.IsColliding = true;
            secret.AchievementVar = "achievement.secretrooms";
            secret.OptionalAchievementBool = level + "SecretArea";
            secret.AmountToAdd = 1;
            secret.HasHalfWayAchievement = true;
            secret.AmountToHalfAchievement = 5;
            secret.AmountToFullAchievement = 10;
            secret.AchievementHalfID = "SecretAreasHalf";
            secret.AchievementFullID = "SecretAreasFull";

            if (level == TutorialLevel) Tutorials(gui.transform);
            if (level == GateLevel) EvilGate();
        }

        /// The tutorial popups (each closed by its button, which resumes the game), the launcher that shows the first
        /// one after the level starts, and one zone a tutorial that a zone starts.
        static void Tutorials(Transform gui)
        {
            TutorialLauncher launcher = Fill(UI("TutorialLauncher", gui).AddComponent<TutorialLauncher>());
            launcher.StartAtStartingScene = true;
            foreach (FieldInfo f in typeof(TutorialLauncher).GetFields())
            {
                if (!(f.GetValue(launcher) is MenuFade tutorial)) continue;
                // the third tutorial is the only one shown without pausing
                UnityAction close = f.Name == "Tutorial10" ? (UnityAction)tutorial.MenuOff : () => { tutorial.MenuOff(); launcher.Resume(); };
                Btn(f.Name + "CloseButton", tutorial.ObjectToActivate.transform, close);
            }
            foreach (TutorialActivator.TutorialToLaunch which in System.Enum.GetValues(typeof(TutorialActivator.TutorialToLaunch)))
            {
                TutorialActivator zone = Zone("TutorialZone" + which).AddComponent<TutorialActivator>();
                zone._tutorialToLaunch = which;
                zone.tutorialLauncher = launcher;
            }
        }

        /// The evil gate: the potato of each area placed on it, its door opening when all five are there.
        static void EvilGate()
        {
            GameObject door = Obj("EvilGateDoor");
            ButtonActivated zone = UseZone("EvilGate");
            ClunkyEvilGate gate = zone.gameObject.AddComponent<ClunkyEvilGate>();
            gate.PositiveFeedback = Obj("GatePositiveFeedback", zone.transform).AddComponent<MMFeedbacks>();
            gate.NegativeFeedback = Obj("GateNegativeFeedback", zone.transform).AddComponent<MMFeedbacks>();
            gate.PotatoAddedFeedback = Obj("GatePotatoAddedFeedback", zone.transform).AddComponent<MMFeedbacks>();
            foreach (string area in Potatoes)
            {
                typeof(ClunkyEvilGate).GetField("Potato" + area).SetValue(gate, Obj("GatePotato" + area, zone.transform));
                typeof(ClunkyEvilGate).GetField("LuaVar" + area).SetValue(gate, "EvilGatePotato" + area);
            }
            gate.OnActivation = Actions(() => door.SetActive(false));
            zone.OnActivation.AddListener(gate.InteractWithGate);
        }

        /// A zone the hero uses with Interact (ButtonActivated), running the given actions.
        static ButtonActivated UseZone(string name, params UnityAction[] onActivation)
        {
            ButtonActivated zone = Zone(name).AddComponent<ButtonActivated>();
            zone.OnActivation = Actions(onActivation);
            zone.OnExit = new UnityEvent();
            return zone;
        }

        /// An enemy that stays peaceful (invulnerable, its touch on the hero off, its brain off) until EnterFightMode, as its conversation ends.
        static EnemyActiveAfterConversation Peaceful(GameObject enemy)
        {
            Health health = enemy.AddComponent<Health>();
            health.Invulnerable = true;
            DamageOnTouch touch = enemy.AddComponent<DamageOnTouch>();
            touch.TargetLayerMask = LayerMask.GetMask("Player");
            touch.enabled = false;
            AIBrain brain = enemy.AddComponent<AIBrain>();
            brain.BrainActive = false;
            EnemyActiveAfterConversation fight = enemy.AddComponent<EnemyActiveAfterConversation>();
            fight.EnemyHealth = health;
            fight.EnemyDamageOnTouch = touch;
            fight.EnemyBrain = brain;
            return fight;
        }

        static UnityEvent Actions(params UnityAction[] actions)
        {
            var e = new UnityEvent();
            foreach (UnityAction a in actions) e.AddListener(a);
            return e;
        }
    }
}
