/*
 * Tests that game state lasts through leaving a level, saving and restarting: items taken and
 * objects opened in a level, beaten enemies, the hero's stats and inventory, the options and the
 * stats panel. SaveSteps gives GameTest a count lookup in the inventory named "MainInventory". Its
 * Leave steps the host until a named scene is active. Its Restart resets the host and loads a
 * scene on the same data folder, so only what was written out carries over. Tests put a Leave or a
 * Restart between the actions and the checks, so each check reads state that was loaded back, not
 * state still in memory.
 */
using System.Linq;
using ClunkyHero.Example;
using MoreMountains.CorgiEngine;
using MoreMountains.InventoryEngine;
using MoreMountains.Tools;
using PixelCrushers.DialogueSystem;
using UnityEngine;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace ClunkyHero.Tests
{
    /// Shared steps of the save tests: the hero, touching and clicking by name, the inventory, a restart of the program.
    public abstract class SaveSteps : GameTest
    {
        /// <summary>
        /// Finds the inventory by name on every call, so after a scene change or a restart it reads
        /// whichever "MainInventory" is present at that moment.
        /// </summary>
        protected static int Count(string itemId) => Inventory.FindInventory("MainInventory").GetQuantity(itemId);

        /// Leaves through an exit (or a map launcher) and runs until the next scene has settled.
        protected static void Leave(System.Action go, string arrival)
        {
            go();
            // Waits at most 300 steps for the scene name to match; if the limit is reached, the
            // Assert below fails and names the scene that was reached instead of looping forever.
            for (int i = 0; i < 300 && SceneManager.GetActiveScene().name != arrival; i++) Host.Step();
            Assert.Equal(arrival, SceneManager.GetActiveScene().name);
            // One more second of running lets the new scene finish starting before the caller
            // checks anything in it.
            Host.Run(1f);
        }

        /// A new run of the program on the same data folder.
        protected void Restart(string scene)
        {
            Host.Reset();
            // t0 is static, so it is set back to 0 here as part of the fresh run rather than kept
            // from the run before the reset.
            ClunkyTimePlayed.t0 = 0f;
            // The same DataPath as before the reset lets the new run find the files the previous
            // run saved; the scenes are then registered again before the scene is loaded.
            Host.SetDataPath(DataPath);
            Scenes.RegisterAll();
            Load(scene, 1f);
        }
    }

    /// <summary>
    /// Level state and saved games, checked after the hero leaves and comes back, or after a
    /// restart through Continue.
    /// </summary>
    public class SaveTests : SaveSteps
    {
        [Fact]
        public void ALevelIsAsItWasLeftWhenComingBack()
        {
            Load("Village");
            // One of each kind of level object is picked up, opened, unlocked or killed, so each
            // kind of saved flag is set once before leaving.
            Touch("Coin");
            Touch("Key");
            Touch("GenericItem");
            Touch("QuestItem");
            Touch("SkillItem");
            Click("SkillsCanvasCloseButton");
            Interact("Chest");
            Interact("DoorLock");
            Named("OneTimeEnemy").GetComponent<Health>().Kill();
            Named("Boss").GetComponent<Health>().Kill();
            Assert.Equal(0, Count("HolyMatch"));

            // Money and potion counts are read right after arriving in Tower, so they are checked
            // once across the scene change and again after the way back.
            Leave(() => Touch("LevelExit"), "Tower");
            Assert.Equal(5, Money);
            Assert.Equal(1, Count("ManaPotion"));
            Assert.Equal(1, Count("MotherPendant"));
            Leave(() => Touch("LevelEntrance"), "Village");

            // Each object taken or opened must come back inactive; its name is passed as the
            // assertion message, so a failure names the object.
            foreach (string taken in new[] { "Coin", "Key", "GenericItem", "QuestItem", "SkillItem", "DoorBlocker", "BossArenaWall" })
                Assert.False(Named(taken).activeSelf, taken);
            // BossReward is checked the other way round: it must be active after the return.
            Assert.True(Named("BossReward").activeSelf);
            Assert.False(Named("Chest").GetComponent<BoxCollider2D>().enabled);
            Assert.False(Named("OneTimeEnemy").GetComponent<BoxCollider2D>().enabled);
            Assert.False(Named("Boss").GetComponent<AIBrain>().BrainActive);
            Assert.Equal(2, Hero.GetComponent<CharacterJump>().NumberOfJumps);
            Assert.Equal(5, Money);
            Assert.Equal(1, Count("ManaPotion"));
            ClunkyHeroSaveManager save = Object.FindObjectOfType<ClunkyHeroSaveManager>();
            // The save manager's coin, key and chest counters each read 1, matching the one coin,
            // one key and one chest handled in the level.
            Assert.Equal(new[] { 1f, 1f, 1f }, new[] { save.CurrentCoins, save.CurrentKeys, save.CurrentChests });
        }

        [Fact]
        public void ABeatenBossStaysBeatenInALevelWithNothingElseToSwitch()
        {
            // The handler stays subscribed for the rest of the test and runs on every scene load.
            // It empties the boss handler's list of objects kept active while the boss lives. It
            // is added before the first Load, so the Village already has an empty list.
            SceneManager.sceneLoaded += (scene, mode) =>
            {
                SceneBossHandler boss = Object.FindObjectOfType<SceneBossHandler>();
                if (boss != null) boss.GameObjectsActiveIfBossAlive = new GameObject[0];
            };
            Load("Village");
            Named("Boss").GetComponent<Health>().Kill();
            Leave(() => Touch("LevelExit"), "Tower");
            Leave(() => Touch("LevelEntrance"), "Village");
            // The brain being off after the round trip shows the beaten state is kept even when
            // there are no objects to switch.
            Assert.False(Named("Boss").GetComponent<AIBrain>().BrainActive);
        }

        [Fact]
        public void ASavedGameComesBackWholeThroughContinue()
        {
            Load("Village");
            GameObject hero = Hero;
            Touch("GenericItem");
            Touch("Coin");
            // 61.7 is set here and 61 is expected after loading, so the value does not come back
            // exactly as set.
            hero.GetComponent<Health>().CurrentHealth = 61.7f;
            hero.GetComponent<Mana>().MaximumMana = 120;
            hero.GetComponent<Mana>().CurrentMana = 80;
            hero.transform.position = new Vector3(12f, 3f, 0f);
            hero.GetComponent<SwitchWeapon>().SwitchRufusWeapon("WeaponHoe");
            EnhancementInventorySystem bonus = Object.FindObjectOfType<EnhancementInventorySystem>();
            bonus.numberOfSlotsEnabled = 1;
            bonus.SoapUnlocked = true;
            bonus.slot1Item = "RottenSoap";
            DialogueLua.SetVariable("SkillDash", true);
            ClunkyTimePlayed.SetTimePlayed(1000f);
            // The save comes from the pause menu's SaveButton; the 0.2 of running gives the menu
            // time to open before the click.
            Host.PressButton("Player1_Pause");
            Host.Run(0.2f);
            Click("SaveButton");

            Restart("MainMenu");
            // ContinueButton being active after the restart shows that the main menu found the
            // saved game.
            Assert.True(Named("ContinueButton").activeSelf);
            Click("ContinueButton", 1f);
            Host.Run(1f);

            Assert.Equal("Village", SceneManager.GetActiveScene().name);
            hero = Hero;
            Assert.Equal(61f, hero.GetComponent<Health>().CurrentHealth);
            Assert.Equal(80f, hero.GetComponent<Mana>().CurrentMana);
            Assert.Equal(120, hero.GetComponent<Mana>().MaximumMana);
            Assert.Equal(new Vector3(12f, 3f, 0f), hero.transform.position);
            Assert.Equal("WeaponHoe", hero.GetComponent<SwitchWeapon>().weaponName);
            Assert.Equal(5, Money);
            Assert.Equal(1, Count("ManaPotion"));
            bonus = Object.FindObjectOfType<EnhancementInventorySystem>();
            Assert.Equal(("RottenSoap", 1, true), (bonus.slot1Item, bonus.numberOfSlotsEnabled, bonus.SoapUnlocked));
            // The SkillDash variable, set in the dialogue Lua before saving, must permit the dash
            // ability after loading.
            Assert.True(hero.GetComponent<CharacterDash>().AbilityPermitted);
            Assert.False(Named("Coin").activeSelf);
            // Time played was 1000 when saved; the range up to 1010 allows for the seconds run
            // between saving and this check.
            Assert.InRange(ClunkyTimePlayed.GetTimePlayed(), 1000f, 1010f);
        }

        [Fact]
        public void TravelByTheMoleMapSavesTheLevelBeingLeft()
        {
            Load("Village");
            Touch("Coin");
            Touch("GenericItem");
            // Travel here goes through the map launchers instead of LevelExit; the Coin still
            // missing on the way back shows the Village was saved when it was left this way too.
            Leave(() => Named("PrettyForestLauncher").GetComponent<GoToLevelThroughMap>().ChangeLevelThroughMap(), "PrettyForest_02");
            Assert.Equal(1, Count("ManaPotion"));
            Leave(() => Named("VillageLauncher").GetComponent<GoToLevelThroughMap>().ChangeLevelThroughMap(), "Village");
            Assert.False(Named("Coin").activeSelf);
            Assert.Equal(1, Count("ManaPotion"));
        }
    }

    /// <summary>
    /// Options and the stats panel, checked after one or more restarts.
    /// </summary>
    public class OptionsTests : SaveSteps
    {
        [Fact]
        public void OptionsComeBackAfterARestartAndQualityDrivesTheBloom()
        {
            Load("MainMenu");
            Click("OptionsButton");
            ClunkyOptions options = Object.FindObjectOfType<ClunkyOptions>();
            // Values are set on the controls directly; leaving through OptionsBackButton is what
            // the test relies on to store them.
            options.qualityDropdown.value = 0;
            options.resolutionDropdown.value = 1;
            options.fullscreenToggle.isOn = false;
            options.vSyncToggle.isOn = false;
            options.sliderMusic.value = -20f;
            options.sliderSFX.value = -10f;
            options.sliderDialogue.value = -5f;
            Click("OptionsBackButton");

            Restart("MainMenu");
            Click("OptionsButton");
            options = Object.FindObjectOfType<ClunkyOptions>();
            // Resolution index 1 comes back as a screen width of 1366, with fullscreen off and a
            // vSync count of 0.
            Assert.Equal((0, 1, 1366, false, 0), (QualitySettings.GetQualityLevel(), options.resolutionDropdown.value, Screen.width, Screen.fullScreen, QualitySettings.vSyncCount));
            Assert.False(options.fullscreenToggle.isOn);
            // Music and dialogue volumes are read from the mixer, and SFX from its slider.
            Scenes.Mixer.GetFloat("volumeMusic", out float music);
            Scenes.Mixer.GetFloat("volumeDialogue", out float dialogue);
            Assert.Equal((-20f, -10f, -5f), (music, options.sliderSFX.value, dialogue));

            Load("Village");
            // Single throws unless the profile holds exactly one Bloom. With quality 0 Bloom is
            // off, and one step after the quality is set to 2 it is on.
            Bloom bloom = Object.FindObjectOfType<PostProcessVolume>().profile.settings.OfType<Bloom>().Single();
            Assert.False(bloom.enabled.value);
            Object.FindObjectOfType<ClunkyOptions>().qualityDropdown.value = 2;
            Host.Step();
            Assert.True(bloom.enabled.value);
        }

        [Fact]
        public void TheStatsPanelShowsThePlayedGameAfterTheOptionsAreSaved()
        {
            Load("Village");
            // 3725 seconds is 1 h 2 min 5 s. The text is only checked to start with "01h:02m:0",
            // which leaves room for the seconds that pass before the check.
            ClunkyTimePlayed.SetTimePlayed(3725f);
            DialogueLua.SetVariable("percentage.completion", 42);
            DialogueLua.SetVariable("achievement.sidequests", 3);
            Touch("SecretArea");
            Leave(() => Touch("LevelExit"), "Tower");

            // The options are opened and closed in one run, and the stats are read in the next
            // run, so the panel is shown after the options were saved.
            Restart("MainMenu");
            Click("OptionsButton");
            Click("OptionsBackButton");
            Restart("MainMenu");
            Click("StatsButton", 1f);
            Assert.StartsWith("01h:02m:0", Named("TimePlayedData").GetComponent<Text>().text);
            Assert.Equal("42%", Named("GameCompletionData").GetComponent<Text>().text);
            // 3 side quests of 14, and one secret area touched of 26.
            Assert.Equal("3/14", Named("SideQuestsCompletedData").GetComponent<Text>().text);
            Assert.Equal("1/26", Named("SecretRoomsDiscoveredData").GetComponent<Text>().text);
        }
    }
}
