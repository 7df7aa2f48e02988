using System.IO;
using MoreMountains.CorgiEngine;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Xunit;

namespace ClunkyHero.Tests
{
    /// Job 26: UI helpers and input, in the main menu and the level.
    public class UiHelperTests : GameTest
    {
        static string Selected => EventSystem.current.currentSelectedGameObject?.name;

        [Fact]
        public void MainMenuSelectsNewGameForThePadAndKeepsASelection()
        {
            Load("MainMenu", 0.3f);
            Assert.NotEqual("NewGameButton", Selected);
            Host.Run(0.4f);
            Assert.Equal("NewGameButton", Selected);
            EventSystem.current.SetSelectedGameObject(null);
            Host.Step();
            Assert.Equal("NewGameButton", Selected);
        }

        [Fact]
        public void OverwriteWarningIgnoresThePressThatOpenedItAndBlursTheMenu()
        {
            string save = Path.Combine(DataPath, "ClunkyData", "ClunkyAdventureSaveData", "ClunkySave.data");
            Directory.CreateDirectory(Path.GetDirectoryName(save));
            File.WriteAllText(save, "");
            Load("MainMenu", 1f);
            Material blur = GameObject.Find("BlurBackground").GetComponent<BlurFade>().BlurryBackground;
            Assert.Equal(0f, blur.GetColor("_OverlayColor").a);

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
            Host.Run(0.45f);
            Assert.Equal(0f, group.alpha);
            Host.Run(0.5f);
            Assert.Equal(1f, group.alpha);
            Host.Run(2f);
            Assert.Equal(0f, group.alpha);
        }

        [Fact]
        public void PadButtonTakesInputOnlyAfterItsDelayEvenWhilePaused()
        {
            Load("Village");
            Time.timeScale = 0f;
            var pad = new GameObject("PadButton");
            KeyMMTouchButton button = pad.AddComponent<KeyMMTouchButton>();
            int pressed = 0;
            button.ButtonPressedFirstTime.AddListener(() => pressed++);
            pad.AddComponent<DelayInteractable>();
            Host.PressButton("Submit");
            Host.Run(0.3f);
            Assert.Equal(0, pressed);
            Host.Run(0.3f);
            Host.PressButton("Submit");
            Host.Run(0.1f);
            Assert.Equal(1, pressed);
        }

        [Fact]
        public void ConversationLocksThenFreesTheHerosInput()
        {
            Load("Village");
            Transform hero = Hero.transform;
            ClunkyHeroDisableInputDetection input = new GameObject("ConversationEvents").AddComponent<ClunkyHeroDisableInputDetection>();
            Host.SetAxis("Player1_Horizontal", 1f);
            input.DisableInputDetection();
            Host.Run(0.15f);
            Assert.False(InputManager.Instance.InputDetectionActive);
            float x = hero.position.x;
            Host.Run(0.5f);
            Assert.Equal(x, hero.position.x, 3);

            input.EnableInputDetection();
            Host.Run(0.25f);
            x = hero.position.x;
            Host.Run(0.5f);
            Assert.True(hero.position.x > x + 1f);
        }

        [Fact]
        public void DelayedEventsAndAwakeActivationRun()
        {
            ClunkyHeroLateEvent late = new GameObject("LateEvent").AddComponent<ClunkyHeroLateEvent>();
            late.EventToStart = new UnityEvent();
            int started = 0;
            late.EventToStart.AddListener(() => started++);
            late.StartTheEvent();
            late.StartTheEvent();
            Host.Run(0.4f);
            Assert.Equal(0, started);
            Host.Run(0.2f);
            Assert.Equal(2, started);

            var hidden = new GameObject("Hidden");
            hidden.SetActive(false);
            Object.Instantiate(Host.Prefab("Enabler", g => g.AddComponent<EnableObjectOnAwake>().ObjectToActivate = hidden));
            Assert.True(hidden.activeSelf);
        }
    }
}
