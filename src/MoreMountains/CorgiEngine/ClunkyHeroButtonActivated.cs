/*
 * Activates the button zone immediately on press, ignoring presses while not Activable and showing
 * the error prompt once uses run out.
 */
using UnityEngine;

namespace MoreMountains.CorgiEngine
{
    public class ClunkyHeroButtonActivated : ButtonActivated
    {
        public override void TriggerButtonAction()
        {
            if (!Activable)
            {
                return;
            }
            
            if (!CheckNumberOfUses())
            {
                PromptError();
                return;
            }

            _staying = true;
            ActivateZone();

        }
    }
}
