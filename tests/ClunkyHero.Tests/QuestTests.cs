/*
 * Tests for the world logic driven by the Dialogue System: language and fonts, the quest journal,
 * Lua-controlled objects such as levers, plates and gates, rewards, skills, tutorials and
 * achievements. WorldTest gives every test the same few actions: entering or leaving a trigger
 * zone, using a zone through Interact, giving items, and reading the hero's frozen state and the
 * Galaxy achievement flags. Many tests reload a level to show that Lua variables and quest states
 * survive loading while the scene objects follow them.
 */
using System.Linq;
using ClunkyHero.Example;
using GalaxyCSharp;
using MoreMountains.CorgiEngine;
using MoreMountains.InventoryEngine;
using MoreMountains.Tools;
using PixelCrushers.DialogueSystem;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace ClunkyHero.Tests
{
    /// The hero's ways into the world's zones and conversations, as the example's scenes offer them.
    public abstract class WorldTest : GameTest
    {
        /// <summary>
        /// Uses activeInHierarchy, so an object inside an inactive parent counts as hidden.
        /// </summary>
        protected static bool Shown(string name) => Named(name).activeInHierarchy;

        /// <summary>
        /// Sends a trigger enter, or a trigger exit when enter is false, between the hero and the
        /// named zone.
        /// </summary>
        protected static void Enter(string zone, bool enter = true) => Host.Trigger(Hero, Named(zone), enter);

        /// Walks into the zone, presses Interact, walks out again (a conversation then plays out).
        protected static void Use(string zone, float seconds = 0.2f)
        {
            // The exit is sent after a single step, so the conversation plays out in the time that
            // follows. Pass a longer time when the test needs the conversation's later effects.
            Enter(zone);
            Host.PressButton("Player1_Interact");
            Host.Step();
            Enter(zone, false);
            Host.Run(seconds);
        }

        /// <summary>
        /// Adds the registered item to the main inventory through AddItem, so the inventory's
        /// stacking rules apply.
        /// </summary>
        protected static void Give(string item, int quantity = 1) => Inventory.FindInventory("MainInventory").AddItem(Scenes.Items[item], quantity);

        protected static bool Frozen => Hero.GetComponent<Character>().ConditionState.CurrentState == CharacterStates.CharacterConditions.Frozen;

        protected static bool Achieved(string id)
        {
            bool unlocked = false;
            uint time = 0;
            // The Galaxy stats query fills both values through ref. Only the unlocked flag is
            // used, and the unlock time is ignored.
            GalaxyInstance.Stats().GetAchievement(id, ref unlocked, ref time);
            return unlocked;
        }

        /// <summary>
        /// Defaults to the Village scene and loads it again when called a second time, which tests
        /// use to check what persists.
        /// </summary>
        protected static void LoadLevel(string level = "Village") => Load(level);
    }

    public class LanguageTests : WorldTest
    {
        /// <summary>
        /// Reads the font of a named Text, as set by the font changer for the current language.
        /// </summary>
        static Font TextFont(string name) => Named(name).GetComponent<Text>().font;

        [Fact]
        public void ChoosingALanguageSetsItMovesFlagAndFocusAndGivesEveryTextItsFont()
        {
            Load("Disclaimer");
            Assert.Equal(1f, Named("LanguageCanvas").GetComponent<CanvasGroup>().alpha);
            Image flag = Named("Flag").GetComponent<Image>();
            Assert.Equal("ButENG", flag.sprite.name);
            // The flag sprite and the focus both start on the English button.
            Assert.Equal("ButENG", EventSystem.current.currentSelectedGameObject.name);

            Click("ButRUS");
            Assert.Equal("ru", I2.Loc.LocalizationManager.CurrentLanguageCode);
            Assert.Equal("ButRUS", flag.sprite.name);
            Host.Run(1f);
            Assert.Equal("MainMenu", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
            // the menu's texts, hidden in its panels until shown
            Text[] texts = Named("MainMenuCanvas").GetComponentsInChildren<Text>(true);
            Assert.NotEmpty(texts);
            Assert.All(texts, t => Assert.Equal("RussianFontForMordred", t.font.name));

            // the level: the journal's titles keep their Fantasie style, the conversation's texts follow at its start
            LoadLevel();
            Assert.Equal("RussianFontForFantasie", TextFont("QuestTitle").name);
            Assert.Equal("RussianFontForMordred", TextFont("CoinsText").name);
            // Before any conversation the dialogue text still has the standard Fantasie font. It
            // switches to the Russian font only when a conversation starts.
            Assert.Equal("StandardFontFantasie", TextFont("DialogueText").name);
            Use("Luna");
            Assert.Equal("RussianFontForFantasie", TextFont("DialogueText").name);
            Assert.Equal("RussianFontForMordred", TextFont("DialogueActorName").name);
        }

        [Fact]
        public void TheLanguageChosenOnTheFirstRunIsTheLanguageOfTheNext()
        {
            Load("Disclaimer");
            Click("ButRUS", 1f);
            // a new run of the program on the same data folder, in the default language
            Host.Reset();
            I2.Loc.LocalizationManager.CurrentLanguageCode = "en";
            // The new run keeps the first run's data folder, so the choice saved there is found
            // even though the language was reset to English.
            Host.SetDataPath(DataPath);
            Scenes.RegisterAll();
            Load("Disclaimer", 1f);
            Assert.Equal("MainMenu", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
            Assert.Equal("ru", I2.Loc.LocalizationManager.CurrentLanguageCode);
            // Without the true argument only active Texts are checked.
            Assert.All(Named("MainMenuCanvas").GetComponentsInChildren<Text>(), t => Assert.Equal("RussianFontForMordred", t.font.name));
        }

        [Fact]
        public void FontsKeepTheirStyleAcrossLanguages()
        {
            LoadLevel();
            ClunkyFontChanger changer = GameObject.Find("GUI").GetComponent<ClunkyFontChanger>();
            foreach (var (language, title, coins) in new[]
            {
                ("ja", "JapaneseFontForFantasie", "JapaneseFontForMordred"), ("zh_TW", "ChineseTraditionalFontForFantasie", "ChineseTraditionalFontForMordred"),
                ("de", "StandardFontFantasie", "StandardFontMordred"),
            })
            {
                DialogueManager.SetLanguage(language);
                changer.ChangeFont();
                // Each language has a Fantasie font for quest titles and a Mordred font for the
                // coins text. German uses the standard fonts.
                Assert.Equal(title, TextFont("QuestTitle").name);
                Assert.Equal(coins, TextFont("CoinsText").name);
            }
        }

        [Fact]
        public void IntroSubtitlesShowTheirTranslationInTime()
        {
            // Adds an Italian translation for the first subtitle only, leaving the second subtitle
            // without one.
            I2.Loc.LocalizationManager.AddTerm("IntroSubtitle01", "it", "Sottotitolo");
            DialogueManager.SetLanguage("it");
            Load("Intro", 0f);
            Text box = Named("Subtitles").GetComponent<Text>();
            // Sample i is taken at 0.2 × (i + 1) s, so samples 2, 6, 9 and 13 fall at 0.6, 1.4,
            // 2.0 and 2.8 s.
            string[] seen = Enumerable.Range(0, 16).Select(i => { Host.Run(0.2f); return box.text; }).ToArray();
            // 0.2 s safety delay, then the first line from 0.3 to 1.3 s and the second (no translation) from 1.5 to 2.5 s
            Assert.Equal("", seen[0]);
            Assert.Equal("Sottotitolo", seen[2]);
            Assert.Equal("", seen[6]);
            // Without a translation, the subtitle shows its term key.
            Assert.Equal("IntroSubtitle02", seen[9]);
            Assert.Equal("", seen[13]);
        }
    }

    public class QuestTests : WorldTest
    {
        /// <summary>
        /// The journal entry at index i of the quest manager on QuestsPanel.
        /// </summary>
        static ClunkyHeroQuestManager.QuestObject Panel(int i) => Named("QuestsPanel").GetComponent<ClunkyHeroQuestManager>().QuestsObjects[i];

        /// <summary>
        /// Checks an entry by the name of its frame sprite and its title text.
        /// </summary>
        static void AssertPanel(int i, string frame, string title)
        {
            Assert.Equal(frame, Panel(i).QuestImage.sprite.name);
            Assert.Equal(title, Panel(i).QuestTitle.text);
        }

        /// Opens the inventory, goes to the journal (its showing refreshes it), closes the inventory.
        static void ReadJournal()
        {
            Host.PressKey(KeyCode.I);
            Host.Run(0.5f);
            // Two steps to the right reach the third panel of the slider, the quests panel.
            Click("ArrowNext", 0.3f);
            Click("ArrowNext", 0.3f);
            Host.PressKey(KeyCode.I);
            Host.Run(0.5f);
        }

        [Fact]
        public void JournalFollowsQuestsGivenAndEndedInConversationsAndTheQuestItem()
        {
            LoadLevel();
            ReadJournal();
            // All 16 entries start locked, and each title is a single space.
            for (int i = 0; i < 16; i++) AssertPanel(i, "LockedQuest", " ");

            Use("Luna");
            ReadJournal();
            AssertPanel(5, "RegularBackground", "FindTheSkullOfLunasHusband");
            // Holding the quest item moves Luna's quest to the halfway frame without another
            // conversation.
            Give("HusbandSkull");
            ReadJournal();
            AssertPanel(5, "HalfWayFrame", "FindTheSkullOfLunasHusband");

            Use("Kmer");
            ReadJournal();
            AssertPanel(1, "SuccessFrame", "FindPdorSonOfKmer");
        }

        [Fact]
        public void AConversationEndingWhileTheJournalIsHiddenLeavesItToRefreshWhenShown()
        {
            LoadLevel();
            Use("Luna");
            Assert.DoesNotContain(Host.Log, l => l.StartsWith("[exception]"));
            Named("QuestsPanel").SetActive(true);
            // Activating the panel refreshes it, so the quest given while it was hidden appears.
            AssertPanel(5, "RegularBackground", "FindTheSkullOfLunasHusband");
        }

        [Fact]
        public void HalfwayFlagsSuccessAndTheObjectsTheyHideOrShow()
        {
            LoadLevel();
            QuestLog.SetQuestState("LightACandleForDonpiero", QuestState.Active);
            QuestLog.SetQuestState("FreeTheBird", QuestState.Active);
            Assert.True(Shown("UnlitCandle"));
            Assert.False(Shown("CandleFlame"));

            // The candle reaches the halfway flag, while freeing the bird completes its quest
            // outright.
            Use("DonpieroCandle");
            Use("BirdCage");
            ReadJournal();
            AssertPanel(4, "HalfWayFrame", "LightACandleForDonpiero");
            AssertPanel(8, "SuccessFrame", "FreeTheBird");

            LoadLevel();
            // After a reload the scene objects follow the saved state: the flame is lit and the
            // cage is gone.
            Assert.False(Shown("UnlitCandle"));
            Assert.True(Shown("CandleFlame"));
            Assert.False(Shown("BirdCage"));

            // success alone hides the candle too; a success panel ignores the halfway flag
            DialogueLua.SetVariable("QuestDonpieroHalfway", false);
            QuestLog.SetQuestState("LightACandleForDonpiero", QuestState.Success);
            LoadLevel();
            // Success alone hides both the unlit candle and the flame, even with the halfway flag
            // cleared.
            Assert.False(Shown("UnlitCandle"));
            Assert.False(Shown("CandleFlame"));
            ReadJournal();
            AssertPanel(4, "SuccessFrame", "LightACandleForDonpiero");
        }
    }

    public class LuaWorldTests : WorldTest
    {
        [Fact]
        public void LeverOpensTheExitForGoodAndPlatesHoldTheDoorWhileAllAreDown()
        {
            LoadLevel();
            Assert.True(Shown("ExitRocks"));
            Assert.False(Shown("LeverExit"));
            // The lever's effect is read after a reload, so it must be stored as world state and
            // not only in the scene.
            Use("ExitLever");
            LoadLevel();
            Assert.False(Shown("ExitRocks"));
            Assert.True(Shown("LeverExit"));

            Enter("PressurePlate1");
            Enter("PressurePlate2");
            Host.Step();
            // With two of the three plates down the door stays shown. It opens only while all
            // three are down, and it closes again when any one plate is released.
            Assert.True(Shown("PlatesDoor"));
            Enter("PressurePlate3");
            Host.Step();
            Assert.False(Shown("PlatesDoor"));
            Enter("PressurePlate2", false);
            Host.Step();
            Assert.True(Shown("PlatesDoor"));
        }

        [Fact]
        public void PassagesSwitchWhichLeverAndDoorCanBeUsed()
        {
            LoadLevel();
            ButtonActivated left = Named("LeftLever").GetComponent<ButtonActivated>(), right = Named("RightLever").GetComponent<ButtonActivated>();
            // Entering the area switch makes the right lever usable and the left one unusable.
            Enter("AreaSwitch");
            Assert.True(right.Activable);
            Assert.False(left.Activable);

            ButtonActivated door = Named("PassageDoor").GetComponent<ButtonActivated>();
            Named("OneWayPassage").transform.position = Vector3.zero;
            Hero.transform.position = new Vector3(0f, -1f, 0f);
            // The passage sits at the origin. Entering from below at y = −1 makes the door usable,
            // and entering from above at y = 1 makes it unusable. Leaving the passage makes the
            // door usable again.
            Enter("OneWayPassage");
            Assert.True(door.Activable);
            Hero.transform.position = new Vector3(0f, 1f, 0f);
            Enter("OneWayPassage");
            Assert.False(door.Activable);
            Enter("OneWayPassage", false);
            Assert.True(door.Activable);
        }

        [Fact]
        public void EvilGateKeepsThePotatoesInLuaAndOpensAtTheFifth()
        {
            LoadLevel(Scenes.GateLevel);
            Inventory main = Inventory.FindInventory("MainInventory");
            Give("Potato_PrettyForest");
            Give("Potato_FoggyLake");
            Use("EvilGate", 5f);
            Assert.True(Shown("GatePotatoPrettyForest"));
            Assert.True(Shown("GatePotatoFoggyLake"));
            Assert.False(Shown("GatePotatoWasteland"));
            // Using the gate takes the potatoes from the inventory and shows them on the gate. The
            // door stays while fewer than five are placed.
            Assert.Equal(0, main.GetQuantity("Potato_PrettyForest"));
            Assert.True(Shown("EvilGateDoor"));

            LoadLevel(Scenes.GateLevel);
            // After a reload, the placed potatoes are still shown, read back from the Lua
            // variables.
            Assert.True(Shown("GatePotatoFoggyLake"));
            Assert.False(Shown("GatePotatoDarkForest"));
            foreach (string area in new[] { "DarkForest", "StinkyDungeon", "Wasteland" }) Give("Potato_" + area);
            Use("EvilGate", 3f);
            Assert.True(Shown("EvilGateDoor"));
            Host.Run(4f);
            // With all five placed, the door is still shown three seconds after using the gate and
            // is gone four seconds later.
            Assert.False(Shown("EvilGateDoor"));
        }

        [Fact]
        public void BossFightsOnlyAfterItsConversation()
        {
            LoadLevel();
            Health boss = Named("Abomination").GetComponent<Health>();
            Assert.True(boss.Invulnerable);
            Use("Abomination");
            // Until the conversation, the boss cannot be hurt. Afterwards its touch damage and its
            // AI brain are switched on as well.
            Assert.False(boss.Invulnerable);
            Assert.True(Named("Abomination").GetComponent<DamageOnTouch>().enabled);
            Assert.True(Named("Abomination").GetComponent<AIBrain>().BrainActive);
        }

        [Fact]
        public void TutorialsPauseOnceEachAndResumeWhenClosed()
        {
            LoadLevel(Scenes.TutorialLevel);
            Assert.False(Shown("Tutorial01Panel"));
            Host.Run(2f);
            // The first tutorial appears two seconds after loading, stops time and freezes the
            // hero. Closing it resumes both.
            Assert.True(Shown("Tutorial01Panel"));
            Assert.Equal(0f, Time.timeScale);
            Assert.True(Frozen);
            Click("Tutorial01CloseButton");
            Host.Run(1f);
            Assert.Equal(1f, Time.timeScale);
            Assert.False(Frozen);
            Assert.False(Shown("Tutorial01Panel"));

            Enter("TutorialZoneSecondTutorial");
            Host.Step();
            Assert.True(Shown("Tutorial08Panel"));
            Click("Tutorial08CloseButton");
            Host.Run(1f);
            Enter("TutorialZoneSecondTutorial", false);
            Enter("TutorialZoneSecondTutorial");
            Host.Step();
            // The second tutorial shows on the first entry into its zone only. Leaving and
            // entering again leaves time running.
            Assert.False(Shown("Tutorial08Panel"));
            Assert.Equal(1f, Time.timeScale);

            LoadLevel(Scenes.TutorialLevel);
            Host.Run(3f);
            // Each tutorial's shown state persists across a reload, so the first one does not come
            // back.
            Assert.False(Shown("Tutorial01Panel"));
        }
    }

    public class RewardTests : WorldTest
    {
        [Fact]
        public void QuestRewardConversationPaysShowsTheRewardAndFreezesTheHero()
        {
            LoadLevel();
            Use("Kmer");
            Assert.Equal(100, Money);
            // The conversation hands over its payment through MoneyToAdd and clears it to 0
            // afterwards, so the payment is made once.
            Assert.Equal(0, DialogueLua.GetVariable("MoneyToAdd").asInt);
            Assert.True(Shown("RewardKmer"));
            Assert.True(Frozen);
            Click("QuestsRewardsCloseButton");
            Host.Run(1f);
            Assert.False(Frozen);
            Assert.False(Shown("QuestsRewardsCanvasPanel"));
            Assert.False(Shown("RewardKmer"));
            // paid once
            Use("Kmer");
            Assert.Equal(100, Money);
            Assert.False(Shown("QuestsRewardsCanvasPanel"));

            // the sequencer's reward shows alone, for three seconds
            Use("Priscilla", 1f);
            // The new card shows alone, and Kmer's card stays hidden.
            Assert.True(Shown("RewardPriscilla"));
            Assert.False(Shown("RewardKmer"));
            Assert.True(Shown("QuestsRewardsCanvasPanel"));
            Host.Run(3f);
            Assert.False(Shown("QuestsRewardsCanvasPanel"));
            Assert.False(DialogueManager.isConversationActive);
            // her later talks show no card
            Use("Priscilla", 1f);
            Assert.False(Shown("QuestsRewardsCanvasPanel"));
        }

        [Fact]
        public void SkillsFromConversationsUnlockAndShow()
        {
            LoadLevel();
            Use("ArmpitShotTeacher", 1f);
            // The skill card appears and the secondary weapon ability is allowed. The card is gone
            // four seconds later.
            Assert.True(Shown("ArmpitShot"));
            Assert.True(Hero.GetComponent<CharacterHandleSecondaryWeaponClunky>().AbilityPermitted);
            Host.Run(4f);
            Assert.False(Shown("SkillsCanvasPanel"));
            // the card's fade took the blur and the skill with it; a later talk shows no card
            Assert.False(Program.Visible(Named("ArmpitShot")));
            Use("ArmpitShotTeacher", 1f);
            Assert.False(Shown("SkillsCanvasPanel"));

            // regression: the blast attack's slot is Skill05 (it threw, looking for it under Skill02)
            Use("BlastAttackTeacher");
            Assert.True(DialogueLua.GetVariable("SkillBlastAttack").asBool);
            Assert.DoesNotContain(Host.Log, l => l.Contains("threw exception"));
            // Learning the blast attack unlocks slot Skill05, shows the skill there and shows its
            // card, with the hero frozen until the card is closed.
            Assert.True(Shown("SkillsCanvas/BlastAttack"));
            Assert.False(Named("Skill05").transform.Find("Locked").gameObject.activeSelf);
            Assert.True(Named("Skill05").transform.Find("SkillBlastAttack").gameObject.activeSelf);
            Assert.True(Frozen);

            Click("SkillsCanvasCloseButton");
            Host.Run(1f);
            Assert.False(Shown("SkillsCanvas/BlastAttack"));
            // the next tertiary shoot spends mana (the Lua path left the ability refused until a reload)
            Host.PressButton("Player1_TertiaryShoot");
            Host.Run(0.1f);
            // The tertiary shot is expected to fire at once, leaving 70 mana.
            Assert.Equal(70f, Hero.GetComponent<Mana>().CurrentMana);
            Use("DoubleJumpTeacher");
            Assert.Equal(2, Hero.GetComponent<CharacterJump>().NumberOfJumps);
            Load("Tower");
            // The double jump is still there after another level loads.
            Assert.Equal(2, Hero.GetComponent<CharacterJump>().NumberOfJumps);
        }

        [Fact]
        public void SkillPickupsEnableTheirAbilityAndShowItOnce()
        {
            LoadLevel();
            Character hero = Hero.GetComponent<Character>();
            foreach (string pickup in new[] { "SkillItem", "SkillDashPickup", "SkillClingPickup", "SkillDivePickup" }) Enter(pickup);
            // One pass through the four pickups grants the double jump, the dash, the wall
            // clinging and the dive damage.
            Assert.Equal(2, hero.GetComponent<CharacterJump>().NumberOfJumps);
            Assert.True(hero.GetComponent<CharacterDash>().AbilityPermitted);
            Assert.True(hero.GetComponent<CharacterWallClinging>().AbilityPermitted);
            Assert.True(hero.GetComponent<CharacterDiveDamage>().AbilityPermitted);
            Assert.True(DialogueLua.GetVariable("SkillDive").asBool);
            Assert.True(Named("Skill04").transform.Find("SkillDash").gameObject.activeSelf);
            Assert.False(Named("Skill04").transform.Find("Locked").gameObject.activeSelf);
            Assert.True(Shown("Cling"));
            // The dash pickup is hidden after its use, and the Cling card is shown with the hero
            // frozen.
            Assert.False(Shown("SkillDashPickup"));
            Assert.True(Frozen);
        }

        [Fact]
        public void AchievementsReachGalaxyAtTheirCount()
        {
            LoadLevel();
            // the secret area counts once, the half at exactly 5, the full at exactly 10
            DialogueLua.SetVariable("achievement.secretrooms", 4);
            Enter("SecretArea");
            Enter("SecretArea", false);
            Enter("SecretArea");
            // Entering, leaving and entering the same area again raises the count only once, from
            // 4 to 5.
            Assert.Equal(5, DialogueLua.GetVariable("achievement.secretrooms").asInt);
            Assert.True(Achieved("SecretAreasHalf"));
            Assert.False(Achieved("SecretAreasFull"));
            DialogueLua.SetVariable("achievement.secretrooms", 9);
            Load("Tower");
            Enter("SecretArea");
            // From 9, a secret area in the Tower raises the count to 10, which unlocks the full
            // achievement.
            Assert.True(Achieved("SecretAreasFull"));

            // the fourteenth quest reward
            DialogueLua.SetVariable("achievement.sidequests", 12);
            Use("Kmer");
            // Kmer's reward raises the count from 12 to 13, one short. Priscilla's reward makes it
            // 14.
            Assert.False(Achieved("Achievement46"));
            Click("QuestsRewardsCloseButton");
            Use("Priscilla", 4f);
            Assert.True(Achieved("Achievement46"));

            // the eighth bonus item
            Inventory main = Inventory.FindInventory("MainInventory");
            for (int i = 0; i < Scenes.BonusIds.Length; i++)
            {
                // Checked before each bonus item is used, so the achievement can only come from
                // the last one.
                Assert.False(Achieved("Achievement45"));
                Give(Scenes.BonusIds[i]);
                main.UseItem(main.InventoryContains(Scenes.BonusIds[i])[0]);
            }
            Assert.True(Achieved("Achievement45"));

            // a boss at its first kill
            Named("Abomination").GetComponent<Health>().Kill();
            // Killing the boss unlocks its achievement at once.
            Assert.True(Achieved("AbominationKilled"));
        }
    }
}
