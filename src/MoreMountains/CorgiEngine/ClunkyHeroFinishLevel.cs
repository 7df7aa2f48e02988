using MoreMountains.Tools;
using UnityEngine;

namespace MoreMountains.CorgiEngine
{   
    /// <summary>
    /// A class used to go to the specified target next level with a delay
    /// </summary>
    public class ClunkyHeroFinishLevel : GoToLevelEntryPointWithDelay
    {
        /// <summary>
        /// Signals the level completion, saves the game, and goes to the specified level after a delay
        /// </summary>
        public override void GoToNextLevel()
        {
            // Completion is signalled and the save requested before the level switch is scheduled,
            // so listeners record progress for the level being left.
            CorgiEngineEvent.Trigger(CorgiEngineEventTypes.LevelComplete);
            MMGameEvent.Trigger("Save");
            LevelManager.Instance.SetNextLevel(LevelName);
            // The actual load happens after the coroutine's delay, not here.
            StartCoroutine(WaitForIt());
        }
    }
}
