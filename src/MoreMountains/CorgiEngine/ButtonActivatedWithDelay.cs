using System.Collections;
using System.Collections.Generic;
using MoreMountains.Tools;
using UnityEngine;

namespace MoreMountains.CorgiEngine {

    /// <summary>
    /// Use this script to trigger custom unity events when the player interacts with a button. 
    /// Make sure to setup the button prompt above in the inspector to make it visible and more friendly.
    /// </summary>
    public class ButtonActivatedWithDelay : ButtonActivated
    {
        /// <summary>
        /// Seconds of real time between the press and the zone activating; not slowed by time
        /// scale, so it still elapses while paused.
        /// </summary>
        public float enteringDelay = 0.2f;
        
        /// <summary>
        /// When the button gets pressed, triggers a test to know if we should trigger the event or not      
        /// </summary>
        public override void TriggerButtonAction()
        {
            if (!CheckNumberOfUses())
            {
                PromptError();
                return;
            }
            // Set at press time so the zone counts the character as staying while the delay runs.
            _staying = true;

            StartCoroutine(WaitForIt());
        }

        /// <summary>
        /// Waits the delay, then activates. A second press during the wait starts another
        /// coroutine, so the zone can activate twice.
        /// </summary>
        public virtual IEnumerator WaitForIt()
        {
            yield return new WaitForSecondsRealtime(enteringDelay);
            ActivateZone();
        }
    }
}
