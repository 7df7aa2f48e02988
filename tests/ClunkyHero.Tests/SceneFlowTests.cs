/*
 * Tests the moves between scenes: the language screen into the main menu, the intro into the first
 * level, the last level through the credits back to the menu and then quit, and a house interior
 * loaded as an extra scene beside the Village. Input is driven through the host, and the current
 * scene is read through Active.
 */
using ClunkyHero.Example;
using MoreMountains.CorgiEngine;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace ClunkyHero.Tests
{
    public class SceneFlowTests : FlowTest
    {
        static string Active => SceneManager.GetActiveScene().name;

        [Fact]
        public void TheLanguageScreenShowsThePreloadedMenuOnlyWhenALanguageIsChosen()
        {
            Load("Disclaimer", 2f);
            Assert.Equal("Disclaimer", Active);
            // MainMenu is not loaded while the language screen shows, and it is active straight
            // after the click, with no steps in between.
            Assert.False(SceneManager.GetSceneByName("MainMenu").isLoaded);
            Click("ButENG");
            Assert.Equal("MainMenu", Active);
        }

        [Fact]
        public void TheIntroLeadsToTheFirstLevelWhenTheVideoEndsOrIsSkipped()
        {
            // At 2.5 s the intro is still playing; 0.6 s more leads to the Village. The pause
            // button and Escape each skip it at once.
            Load("Intro", 2.5f);
            Assert.Equal("Intro", Active);
            Host.Run(0.6f);
            Assert.Equal("Village", Active);

            Load("Intro");
            Press("Player1_Pause");
            Assert.Equal("Village", Active);

            Load("Intro");
            Host.PressKey(KeyCode.Escape);
            Host.Step();
            Assert.Equal("Village", Active);
        }

        [Fact]
        public void TheLastLevelsExitLeadsToTheCreditsThenTheMainMenuAndQuitEndsTheProgram()
        {
            Load(Scenes.Levels[Scenes.Levels.Length - 1]);
            Touch("LevelExit");
            for (int i = 0; i < 600 && Active != "Credits"; i++) Host.Step();
            Assert.Equal("Credits", Active);
            // 84.5 s in steps of 0.25 still shows the credits, and one more second reaches
            // MainMenu, so the switch falls between 84.5 and 85.5 s.
            Host.Run(84.5f, 0.25f);
            Assert.Equal("Credits", Active);
            Host.Run(1f, 0.25f);
            Assert.Equal("MainMenu", Active);

            Host.Run(0.5f);
            Click("QuitButton");
            Assert.True(Host.QuitRequested);
        }

        [Fact]
        public void TheHousesInteriorIsLoadedNearItShownThroughItsDoorAndRemovedOnLeaving()
        {
            Load("Village");
            Touch("HouseYard");
            Assert.Equal("Village", Active);
            GameObject interior = Named("HouseInterior");
            Assert.False(interior.activeSelf);

            Interact("HouseDoor", 1.3f);
            Assert.True(interior.activeSelf);
            Touch("HouseYard", false);
            Assert.Null(Named("HouseInterior"));
            // the scene itself stays loaded, so coming back loads no second interior
            Touch("HouseYard");
            // The house scene stays loaded after the interior object is gone.
            Assert.True(SceneManager.GetSceneByName(Scenes.HouseScene).isLoaded);
            Assert.Null(Named("HouseInterior"));
        }
    }
}
