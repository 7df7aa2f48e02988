/*
 * Extends the game manager with a money counter, an enhancement slot count, a walking surface name
 * and extra pause rules. Pause works as a toggle: when time is running, it freezes time and opens
 * either the pause menu or the inventory state; when time is already stopped, it unpauses instead.
 * Pause is refused during a Dialogue System conversation, while PreventPause is set, or when a
 * menu pause is requested while the inventory is open. UnPause restores time, closes whichever
 * state was open and clears the UI selection.
 */
using UnityEngine;
using UnityEngine.Events;
using MoreMountains.Tools;
using MoreMountains.Feedbacks;
using UnityEngine.SceneManagement;
using MoreMountains.CorgiEngine;
using UnityEngine.EventSystems;


namespace MoreMountains.CorgiEngine
{
    /// <summary>
    /// Persistent GameManager Clunky Hero
    /// </summary>
    public class GameManagerClunky : GameManager
    {

        [Header("LoadSavedGameVariable")]
        [MMReadOnly]
        public bool LoadingSavedGame;

        [Header("Enhancements")]
        [MMReadOnly]
        public int ActiveEnhancementsSlots;

        /// <summary>
        /// Set to Dirt on every Awake, which replaces any value serialized in the inspector.
        /// </summary>
        public string WalkingSurface;

        [Header("Money")]
        [MMReadOnly]
        /// Current amount of money for the player at this stage
        public int Money;

        /// <summary>
        /// While this is true, Pause returns at once and neither pauses nor unpauses; UnPause can
        /// still be called directly.
        /// </summary>
        public bool PreventPause;



        /// <summary>
        /// On awake, we initialize our various stats
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            WalkingSurface = "Dirt";
        }

        public virtual void SetActiveEnhancementsSlotsNumber(int numberOfSlots)
        {
            ActiveEnhancementsSlots = numberOfSlots;
        }

        /// <summary>
        /// Returns the current number of active enhancement slots
        /// </summary>
        /// <returns></returns>
        public virtual int GetActiveEnhancements()
        {
            return ActiveEnhancementsSlots;
        }

        /// <summary>
        /// Adds money to the player's money pool
        /// </summary>
        /// <param name="moneyToAdd"></param>
        public virtual void AddMoney(int moneyToAdd)
        {
            // There is no bounds check: a negative argument lowers the total, which can drop below
            // zero, and a sum past int.MaxValue wraps because C# arithmetic is unchecked by
            // default.
            Money += moneyToAdd;
        }

        /// <summary>
        /// Sets the money count
        /// </summary>
        /// <param name="money"></param>
        public virtual void SetMoney(int money)
        {
            Money = money;
        }

        /// <summary>
        /// Returns the current amount of money
        /// </summary>
        /// <returns></returns>
        public virtual int GetMoney()
        {
            return Money;
        }


        /// <summary>
        /// Pauses the game
        /// </summary>
        public override void Pause(PauseMethods pauseMethod = PauseMethods.PauseMenu)
        {
            if (PixelCrushers.DialogueSystem.DialogueManager.isConversationActive)
            {
                return;
            }
            if (PreventPause)
            {
                return;
            }
            // These guards run before the time scale test, so a blocked call neither pauses nor
            // unpauses.
            if (pauseMethod == PauseMethods.PauseMenu && _inventoryOpen)
            {
                return;
            }
            if (Time.timeScale > 0.0f)
            {
                // Requests a time scale of 0 with no set end; it holds until UnPause sends
                // Unfreeze.
                MMTimeScaleEvent.Trigger(MMTimeScaleMethods.For, 0f, 0f, false, 0f, true);
                GameManager.Instance.Paused = true;
                if (GUIManager.Instance != null && pauseMethod == PauseMethods.PauseMenu)
                {
                    GUIManager.Instance.SetPause(true);
                    _pauseMenuOpen = true;
                    SetActiveInventoryInputManager(false);
                }
                if (pauseMethod == PauseMethods.NoPauseMenu)
                {
                    // Marks the inventory as open, so a later menu pause is ignored until UnPause
                    // clears this flag.
                    _inventoryOpen = true;
                }
            }
            else
            {
                // Time is already stopped, so this call acts as an unpause; the UnPause event is
                // raised only on this path, not when UnPause is called directly.
                UnPause(pauseMethod);
                CorgiEngineEvent.Trigger(CorgiEngineEventTypes.UnPause);
            }

            LevelManager.Instance.ToggleCharacterPause();
        }

        /// <summary>
        /// UnPauses the game
        /// </summary>
        public override void UnPause(PauseMethods pauseMethod = PauseMethods.PauseMenu)
        {
            MMTimeScaleEvent.Trigger(MoreMountains.Feedbacks.MMTimeScaleMethods.Unfreeze, 1f, 0f, false, 0f, false);
            GameManager.Instance.Paused = false;
            if (GUIManager.Instance != null && pauseMethod == PauseMethods.PauseMenu)
            {
                GUIManager.Instance.SetPause(false);
                _pauseMenuOpen = false;
                SetActiveInventoryInputManager(true);
            }
            if (_inventoryOpen)
            {
                _inventoryOpen = false;
            }
            LevelManager.Instance.ToggleCharacterPause();
            // Clears the UI selection. This needs a GameObject named exactly EventSystem that has
            // an EventSystem component, or the line throws.
            GameObject.Find("EventSystem").GetComponent<EventSystem>().SetSelectedGameObject(null);
        }


        /// <summary>
        /// Triggered when we catch a MMGameEvent
        /// </summary>
        /// <param name="gameEvent">MMGameEvent event.</param>
        public override void OnMMEvent(MMGameEvent gameEvent)
        {
            // The base handler is not called, so both inventory events, and every other game
            // event, cause no action here.
            switch (gameEvent.EventName)
            {
                case "inventoryOpens":
                    {
                        break;
                    }
                case "inventoryCloses":
                    {
                        break;
                    }
            }
        }
    }
}
