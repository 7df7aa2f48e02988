using UnityEngine;
using System.Collections;
using MoreMountains.CorgiEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using MoreMountains.Feedbacks;
using MoreMountains.Tools;



namespace MoreMountains.CorgiEngine
{
    /// <summary>
    /// Add this class to a Canvas object (by default MMGUI) and it'll handle displaying in-game GUI elements (heart, ammo, etc)
    /// </summary>
    public class GUIManagerClunkyHero : GUIManager
    {
        /// the Text object used to display the amount of coins on screen
        public Text CoinsText;

        protected int CoinsCount;
        public string CoinsID;
        /// the pause screen blur
        public GameObject PauseBlur;
        /// the format of the text object that'll display the current amount of coins
        public string CoinsPattern = "0";

        /// <summary>
        /// On start we initialize our various elements
        /// </summary>
        protected override void Start()
        {
            base.Start();
            // HUD bars are not refreshed in the MainMenu, Intro and Disclaimer scenes.
            if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "MainMenu" || UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "Intro" || UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "Disclaimer")
            {
                return;
            }
            StartCoroutine(LateRefreshHUDbars());
        }
        /// <summary>
        /// On update, we refresh our coins text
        /// </summary>
        protected virtual void Update()
        {
            // This runs every frame and searches for the GameManagerClunky each time.
            RefreshCoins();
        }

        /// <summary>
        /// Sets the pause active or not
        /// </summary>
        /// <param name="state">If set to <c>true</c> state.</param>
        public override void SetPause(bool state)
        {
            if (PauseScreen != null)
            {
                PauseScreen.SetActive(state);
                // UI navigation is turned on only while paused and turned off again on resume. The
                // blur branch sets the same flag.
                EventSystem.current.sendNavigationEvents = state;
            }
            if (PauseBlur != null)
            {
                PauseBlur.SetActive(state);
                EventSystem.current.sendNavigationEvents = state;
            }
        }
        
        /// <summary>
        /// activates or deactivates the HUD
        /// </summary>
        /// <param name="state">If set to <c>true</c> state.</param>
        public override void SetHUDActive(bool state)
        {
            // Only the coin text is toggled here.
            if (CoinsText != null)		// if we have coins
            {
                CoinsText.enabled = state;  // we show or hide them
            }
        }

        
        /// <summary>
        /// Refreshes various HUD collectible elements
        /// </summary>
        public virtual void RefreshCoins()
        { 
            if (CoinsText != null)
            {
                GameManagerClunky gameManager = FindObjectOfType<GameManagerClunky>();
                if (gameManager != null)
                {
                    // The raw Money value is shown as it is.
                    CoinsText.text = "" + gameManager.Money;
                }
            }
        }

        /// <summary>
        /// refreshes the hud bars 0.1 seconds after the object starts.
        /// </summary>
        /// <returns></returns>
        IEnumerator LateRefreshHUDbars()
        {
            // This is scaled time, so while the time scale is 0 the refresh waits until time runs
            // again.
            yield return new WaitForSeconds(0.1f);
            // A HudBarsMaxAdapter must exist in the scene by then.
            FindObjectOfType<HudBarsMaxAdapter>().SetHudBars();
        }
    }
}
