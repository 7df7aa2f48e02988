/*
 * Checks menu and level UI helpers by loading a scene, pressing buttons through Host, waiting, and
 * reading selection, cursor, alpha, activity and scene state. The overwrite test first writes an
 * empty save file under DataPath, so the main menu finds a save present.
 */
using System.IO;
using MoreMountains.CorgiEngine;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Xunit;

namespace ClunkyHero.Tests
{
    /// Job 26: UI helpers and input, in the main menu and the level.
    public class UiHelperTests : GameTest
    {
        /// <summary>
        /// Name of the selected UI object, or null when nothing is selected, through the
        /// null-conditional access.
        /// </summary>
        static string Selected => EventSystem.current.currentSelectedGameObject?.name;

        [Fact]
        public void MainMenuSelectsNewGameForThePadAndKeepsASelection()
        {
            // At 0.3 s the pad selection must not yet be on New Game, and it must arrive by 0.7 s.
            Load("MainMenu", 0.3f);
            Assert.NotEqual("NewGameButton", Selected);
            Host.Run(0.4f);
            Assert.Equal("NewGameButton", Selected);
            // A cleared selection must be put back within a single step.
            EventSystem.current.SetSelectedGameObject(null);
            Host.Step();
            Assert.Equal("NewGameButton", Selected);
        }

        [Fact]
        public void OverwriteWarningIgnoresThePressThatOpenedItAndBlursTheMenu()
        {
            // Only the file's existence matters, and its content is left empty.
            string save = Path.Combine(DataPath, "ClunkyData", "ClunkyAdventureSaveData", "ClunkySave.data");
            Directory.CreateDirectory(Path.GetDirectoryName(save));
            File.WriteAllText(save, "");
            Load("MainMenu", 1f);
            Material blur = GameObject.Find("BlurBackground").GetComponent<BlurFade>().BlurryBackground;
            Assert.Equal(0f, blur.GetColor("_OverlayColor").a);

            // The first Submit opens the warning. The second, made on Yes, must leave the scene on
            // MainMenu with the blur overlay at full alpha. Only the third loads Intro.
            Host.PressButton("Submit");
            Host.Step();
            GameObject yes = GameObject.Find("StartWarningYesButton");
            EventSystem.current.SetSelectedGameObject(yes);
            Host.PressButton("Submit");
            Host.Run(1f);
            Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
            Assert.Equal(1f, blur.GetColor("_OverlayColor").a);

            Host.PressButton("Submit");
            Host.Run(1f);
            Assert.Equal("Intro", SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void CursorHidesInEachLoadedSceneWhileLocked()
        {
            // The cursor is expected to follow the lock state as each scene loads: locked hides it
            // and None shows it.
            Cursor.lockState = CursorLockMode.Locked;
            Load("MainMenu");
            Assert.False(Cursor.visible);
            Cursor.lockState = CursorLockMode.None;
            Load("Village");
            Assert.True(Cursor.visible);
        }

        [Fact]
        public void PopupMessageFadesInThenOutByItself()
        {
            Load("Village");
            GameObject message = GameObject.Find("QuestItemCollected");
            CanvasGroup group = message.GetComponent<CanvasGroup>();
            message.GetComponent<ShowAndHideMessage>().ShowAndHide();
            // Alpha is 0 at 0.45 s and 1 at 0.95 s, then back to 0 by 2.95 s with no further call.
            Host.Run(0.45f);
            Assert.Equal(0f, group.alpha);
            Host.Run(0.5f);
            Assert.Equal(1f, group.alpha);
            Host.Run(2f);
            Assert.Equal(0f, group.alpha);
        }

        [Fact]
        public void SkillsPopupClosesWithSubmitOnlyAfterItsDelay()
        {
            Load("Village");
            Touch("SkillItem");
            GameObject popup = Named("SkillsCanvasPanel");
            Assert.True(popup.activeSelf);
            // A Submit right after the popup opens is ignored, and one made a second later closes
            // it.
            Host.PressButton("Submit");
            Host.Run(1f);
            Assert.True(popup.activeSelf);
            Host.PressButton("Submit");
            Host.Run(1f);
            Assert.False(popup.activeSelf);
        }

        [Fact]
        public void TheHouseDoorHoldsTheHeroUntilItsLateEventFreesHim()
        {
            Load("Village");
            Transform hero = Hero.transform;
            Touch("HouseYard");
            Host.SetAxis("Player1_Horizontal", 1f);
            // The right axis stays pushed throughout, so any stillness comes from the door holding
            // the hero.
            Interact("HouseDoor", 0.15f);
            Assert.False(InputManager.Instance.InputDetectionActive);
            float x = hero.position.x;
            Host.Run(0.8f);
            // The position must hold to 3 decimals for 0.8 s. After another 0.5 s, the hero must
            // cover more than one unit in half a second.
            Assert.Equal(x, hero.position.x, 3);

            Host.Run(0.5f);
            x = hero.position.x;
            Host.Run(0.5f);
            Assert.True(hero.position.x > x + 1f);
        }

        [Fact]
        public void TheForegroundSavedHiddenShowsWhenTheLevelWakes()
        {
            Load("Village");
            // The Foreground object must be active right after the load.
            Assert.True(Named("Foreground").activeSelf);
        }
    }
}
