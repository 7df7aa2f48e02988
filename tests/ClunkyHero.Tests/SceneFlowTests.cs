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
            Assert.False(SceneManager.GetSceneByName("MainMenu").isLoaded);
            Click("ButENG");
            Assert.Equal("MainMenu", Active);
        }

        [Fact]
        public void TheIntroLeadsToTheFirstLevelWhenTheVideoEndsOrIsSkipped()
        {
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
            Host.Run(84.5f, 0.25f);
            Assert.Equal("Credits", Active);
            Host.Run(1f, 0.25f);
            Assert.Equal("MainMenu", Active);

            Host.Run(0.5f);
            Click("QuitButton");
            Assert.True(Host.QuitRequested);
        }

        [Fact]
        public void AnAdditiveSceneIsLoadedOnceAndItsObjectsComeAndGo()
        {
            Host.RegisterScene("Annex", () => new GameObject("AnnexRoot"));
            Load("Village");
            var preload = new GameObject("Preloader").AddComponent<ClunkyPreLoadScene>();
            preload.LoadAdditiveScene("Annex");
            preload.LoadAdditiveScene("Annex");
            Host.Step();
            Assert.Equal("Village", Active);
            Assert.Single(SceneManager.GetSceneByName("Annex").GetRootGameObjects());
            Assert.NotNull(GameObject.Find("Rufus"));

            preload.RemoveAdditiveScene("AnnexRoot");
            Host.Step();
            Assert.Null(GameObject.Find("AnnexRoot"));
            Assert.True(SceneManager.GetSceneByName("Annex").isLoaded);
        }
    }
}
