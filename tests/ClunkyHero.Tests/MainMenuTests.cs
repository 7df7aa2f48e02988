/*
 * Tests the main menu's new game, continue and first-run language paths against data saved under
 * the test data folder. PlayedBefore leaves the traces of a game already in progress, and
 * AssertNewGameStarted checks that a new game removed all of them and opened the intro.
 */
using System.IO;
using MoreMountains.CorgiEngine;
using MoreMountains.Tools;
using PixelCrushers.DialogueSystem;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace ClunkyHero.Tests
{
    public class MainMenuTests : SaveSteps
    {
        /// <summary>
        /// The folder that holds the saved progress file. Its absence is how the tests tell that a
        /// new game erased the progress.
        /// </summary>
        string ProgressFolder => Path.Combine(DataPath, "ClunkyData", "ClunkyAdventureProgressData");

        /// Progress, money, play time and a dialogue variable as a game under way leaves them.
        void PlayedBefore()
        {
            MMSaveLoadManager.Save(new ClunkyProgress(), "ClunkyProgress.data", "ClunkyAdventureProgressData");
            Game.Money = 30;
            ClunkyTimePlayed.SetTimePlayed(500f);
            DialogueLua.SetVariable("SkillDash", true);
        }

        void AssertNewGameStarted()
        {
            Assert.Equal("Intro", SceneManager.GetActiveScene().name);
            Assert.Equal(0, Money);
            // The play time is reset rather than left at 500. The small range allows for the time
            // the new game has already run.
            Assert.InRange(ClunkyTimePlayed.GetTimePlayed(), 0f, 2f);
            Assert.False(Directory.Exists(ProgressFolder));
            Assert.False(DialogueLua.GetVariable("SkillDash").AsBool);
        }

        [Fact]
        public void WithoutASaveContinueIsHiddenAndNewGameStartsAfresh()
        {
            Load("MainMenu");
            Assert.False(Named("ContinueButton").activeSelf);
            // The save is written after the menu has loaded, so the Continue button checked above
            // stays hidden and only the reset is under test.
            PlayedBefore();
            Click("NewGameButton", 1f);
            AssertNewGameStarted();
        }

        [Fact]
        public void OverASaveNewGameAsksFirst()
        {
            Load("Village");
            Host.PressButton("Player1_Pause");
            Host.Run(0.2f);
            // The save goes through the pause menu of a running level, so the menu reached
            // afterwards finds a save and shows Continue.
            Click("SaveButton");
            Click("PauseMainMenuButton", 0.5f);
            Assert.True(Named("ContinueButton").activeSelf);
            PlayedBefore();

            Click("NewGameButton", 1f);
            Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
            Assert.True(Named("StartWarningPanel").activeSelf);
            Assert.False(Named("MainMenuButtonsPanel").activeSelf);
            Click("StartWarningNoButton", 1f);
            Assert.False(Named("StartWarningPanel").activeSelf);
            Assert.True(Named("MainMenuButtonsPanel").activeSelf);
            // Declining the warning keeps the game as it was, including the money of 30 set by
            // PlayedBefore.
            Assert.Equal(30, Money);

            Click("NewGameButton", 1f);
            Click("StartWarningYesButton", 1f);
            AssertNewGameStarted();
        }

        [Fact]
        public void OnceALanguageIsChosenTheNextStartGoesStraightToTheMenuWithTheScreenAsItWas()
        {
            Load("Disclaimer");
            Click("ButENG", 1f);
            Restart("Disclaimer");
            Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
            Load("Village");
            // After a language has been chosen, the level starts at a width of 1920, fullscreen,
            // with one vertical sync per frame.
            Assert.Equal((1920, true, 1), (Screen.width, Screen.fullScreen, QualitySettings.vSyncCount));
        }
    }
}
