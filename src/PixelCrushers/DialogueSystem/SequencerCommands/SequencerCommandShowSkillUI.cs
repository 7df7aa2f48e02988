/*
 * Sequencer command that shows the skills menu, unlocks the skill named by its first parameter,
 * and hides the menu again after four seconds. Unity runs an IEnumerator Start as a coroutine, so
 * the wait happens across frames.
 */
using UnityEngine;
using PixelCrushers.DialogueSystem;
using MoreMountains.CorgiEngine;
using MoreMountains.Tools;
using MoreMountains.Feedbacks;

namespace PixelCrushers.DialogueSystem.SequencerCommands
{
    public class SequencerCommandShowSkillUI : SequencerCommand
    {
        public System.Collections.IEnumerator Start()
        {
            //Open Up Skills UI
            MenuFade SkillsCanvas = GameObject.Find("SkillsCanvas").GetComponent<MenuFade>();
            MMFeedbacks SkillsCanvasFeedbacks = GameObject.Find("SkillsCanvasFeedback").GetComponent<MMFeedbacks>();
            CharacterHandleSecondaryWeaponClunky armpitShot = LevelManager.Instance.Players[0].GetComponent<CharacterHandleSecondaryWeaponClunky>();
            CharacterHandleTertiaryWeaponClunky blastAttack = LevelManager.Instance.Players[0].GetComponent<CharacterHandleTertiaryWeaponClunky>();           
            SkillsCanvas.transform.Find("BlurBackground").gameObject.SetActive(true);
            SkillsCanvas.MenuOn();
            SkillsCanvasFeedbacks.PlayFeedbacks();
            // Only the exact strings ArmpitShot or BlastAttack unlock anything; any other
            // parameter still shows and hides the menu with no skill granted.
            if (this.GetParameter(0) == "ArmpitShot")
            {
                // The unlock is stored both as a Lua variable in dialogue data and as the ability
                // flag on the player's component.
                DialogueLua.SetVariable("SkillArmpitShot", true);
                SkillsCanvas.transform.Find("ArmpitShot").gameObject.SetActive(true);
                armpitShot.AbilityPermitted = true;

            }
            if (this.GetParameter(0) == "BlastAttack")
            {
                DialogueLua.SetVariable("SkillBlastAttack", true);
                SkillsCanvas.transform.Find("BlastAttack").gameObject.SetActive(true);
                blastAttack.AbilityPermitted = true;
            }

                yield return new WaitForSeconds(4);
            // Stop runs only after the menu is hidden, so the command ends once the four seconds
            // have passed.
            SkillsCanvas.MenuOff();
            Stop();

        }

    }
}
