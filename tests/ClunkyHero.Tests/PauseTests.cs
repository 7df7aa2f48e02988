/*
 * Shared steps for the flow tests, followed by the tests for pausing, the game over menu and a
 * lost controller in the Village scene. The tests check the pause state through the time scale,
 * the pause screen's objects, the hero's condition and the host's log. They also check the cases
 * where pausing is refused: during a conversation, with the inventory open, and over the game over
 * menu.
 */
using MoreMountains.CorgiEngine;
using MoreMountains.InventoryEngine;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

namespace ClunkyHero.Tests
{
    /// Shared steps of the pause, scene flow, AI, camera and audio tests.
    public abstract class FlowTest : GameTest
    {
        /// <summary>
        /// Hides GameTest's Hero and returns the Character component of the object tagged Player,
        /// found again on each access.
        /// </summary>
        protected static new Character Hero => GameObject.FindWithTag("Player").GetComponent<Character>();

        protected static void Press(string input, float seconds = 0.1f)
        {
            Host.PressButton(input);
            Host.Run(seconds);
        }

        /// <summary>
        /// Moves an object to (x, y) on the z = 0 plane.
        /// </summary>
        protected static void Place(GameObject g, float x, float y) => g.transform.position = new Vector3(x, y, 0f);

        /// <summary>
        /// Compares only x and y, with a tolerance of 0.001, and puts the actual position in the
        /// failure message.
        /// </summary>
        protected static void Near(float x, float y, Vector3 actual)
            => Assert.True(Mathf.Abs(actual.x - x) < 1e-3f && Mathf.Abs(actual.y - y) < 1e-3f, "at " + actual);
    }

    public class PauseTests : FlowTest
    {
        static bool PauseShown => Named("PauseScreen").activeSelf;

        [Fact]
        public void PauseButtonStopsTheGameAndResumeGoesOn()
        {
            Load("Village");
            Press("Player1_Pause", 0.5f);

            Assert.Equal(0f, Time.timeScale);
            Assert.True(PauseShown);
            Assert.True(Named("PauseBlur").activeSelf);
            // Navigation events are on while paused, so the pause menu can be used with keys or a
            // pad.
            Assert.True(EventSystem.current.sendNavigationEvents);
            Assert.Equal(CharacterStates.CharacterConditions.Paused, Hero.ConditionState.CurrentState);
            Assert.Equal(1f, Named("PauseFader").GetComponent<CanvasGroup>().alpha);
            Assert.Contains(Host.Log, l => l.Contains("Pause!"));

            // ResumeButton is selected first, so the test can check below that resuming clears the
            // selection.
            EventSystem.current.SetSelectedGameObject(Named("ResumeButton"));
            Click("ResumeButton", 0.5f);
            Assert.Equal(1f, Time.timeScale);
            Assert.False(PauseShown);
            Assert.False(Named("PauseBlur").activeSelf);
            Assert.Equal(CharacterStates.CharacterConditions.Normal, Hero.ConditionState.CurrentState);
            Assert.Equal(0f, Named("PauseFader").GetComponent<CanvasGroup>().alpha);
            Assert.Null(EventSystem.current.currentSelectedGameObject);
            Assert.Contains(Host.Log, l => l.Contains("Unpause!"));

            // the pause button toggles: a second press resumes
            Press("Player1_Pause");
            Press("Player1_Pause");
            Assert.Equal(1f, Time.timeScale);
            Assert.False(PauseShown);
        }

        [Fact]
        public void PauseIsRefusedInAConversationAndWithTheInventoryOpen()
        {
            Load("Village");
            Host.Trigger(Hero.gameObject, Named("SkinnyTrollTalk"));
            Assert.True(PixelCrushers.DialogueSystem.DialogueManager.isConversationActive);
            // Game.Pause is called directly while a conversation is active, and the time scale
            // must stay at 1.
            Game.Pause();
            Assert.Equal(1f, Time.timeScale);
            Assert.False(PauseShown);
            Host.Run(0.5f);

            Host.PressKey(KeyCode.I);
            Host.Run(0.5f);
            Assert.True(Object.FindObjectOfType<ClunkyHeroInventoryInputManager>().InventoryOpen);
            Press("Player1_Pause");
            Assert.False(PauseShown);
            Host.PressKey(KeyCode.I);
            Host.Run(0.5f);
            Press("Player1_Pause");
            // Once the inventory is closed again, the same pause button press does pause the game.
            Assert.True(PauseShown);
            Assert.Equal(0f, Time.timeScale);
        }

        [Fact]
        public void DeathTakesTheLastLifeAndShowsTheGameOverMenu()
        {
            Load("Village");
            var effects = Object.FindObjectOfType<ClunkyTemporaryItemsEffects>();
            effects.fartsEnabled = effects.shroomEnabled = true;
            var hud = Object.FindObjectOfType<TemporaryEffectsSwitcher>();
            hud.BloodyKnifeOn();
            Hero.GetComponent<CharacterDamagingShield>().AbilityPermitted = true;

            Hero.GetComponent<Health>().Kill();
            // After one second the last life is gone but the game over panel is not yet shown. It
            // is expected after 1.5 s more, fully faded in.
            Host.Run(1f);
            Assert.Equal(0, Game.CurrentLives);
            Assert.False(Named("GameOverPanel").activeSelf);
            Host.Run(1.5f);
            Assert.True(Named("GameOverPanel").activeSelf);
            Assert.Equal(1f, Named("GameOverPanel").GetComponent<CanvasGroup>().alpha);
            Assert.False(hud.BloodyKnifeUI.activeSelf);
            // Death turns off the temporary effects, the knife HUD icon and the damaging shield
            // that were switched on above.
            Assert.False(effects.fartsEnabled || effects.shroomEnabled);
            Assert.False(Named("DamagingShield").activeSelf);

            // neither the pause nor the inventory opens over the game over menu
            Press("Player1_Pause");
            Assert.False(PauseShown);
            Host.PressKey(KeyCode.I);
            Host.Run(0.3f);
            Assert.False(Object.FindObjectOfType<ClunkyHeroInventoryInputManager>().InventoryOpen);
        }

        [Fact]
        public void ANewGameFromTheGameOverOrThePauseMenuCanBePaused()
        {
            Load("Village");
            Hero.GetComponent<Health>().Kill();
            Host.Run(2.5f);
            Click("GameOverMainMenuButton", 1f);
            Click("NewGameButton", 1f);
            Press("Player1_Pause", 0.5f);
            // The test expects the Village scene to be active here, and the next press to show the
            // pause screen.
            Assert.Equal("Village", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
            Press("Player1_Pause");
            Assert.True(PauseShown);

            Click("PauseMainMenuButton", 1f);
            // Leaving through the pause menu restores the time scale to 1 before the new game
            // starts.
            Assert.Equal(1f, Time.timeScale);
            Click("NewGameButton", 1f);
            Assert.Equal("Intro", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void ALostPadPausesTheGame()
        {
            Load("Village");
            Host.SetJoystickNames("Pad");
            Host.Run(2.5f);
            Assert.False(PauseShown);

            // The list of joystick names changes after a pad was connected, and within 2.5 s the
            // game is expected to pause with the time scale at 0.
            Host.SetJoystickNames("Pad", "");
            Host.Run(2.5f);
            Assert.True(PauseShown);
            Assert.Equal(0f, Time.timeScale);
        }
    }
}
