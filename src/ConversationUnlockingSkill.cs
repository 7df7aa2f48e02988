/*
 * While enabled, exposes ShowSkillUI to Dialogue System Lua so a conversation can unlock a skill
 * by name. A matching name records the unlock in a Dialogue variable and swaps the slot's locked
 * marker for the skill icon. It also permits the first player's matching weapon ability, opens the
 * skills canvas with its backdrop and skill panel, and freezes the player. The canvas feedback
 * plays on every call.
 */
using UnityEngine;
using MoreMountains.Tools;
using MoreMountains.Feedbacks;
using MoreMountains.CorgiEngine;
using MoreMountains.InventoryEngine;
using PixelCrushers.DialogueSystem;


public class ConversationUnlockingSkill : MonoBehaviour

    
	{

        void OnEnable()
		{
			// The method is found by reflection from its name, so it must stay public with this
			// exact name and signature.
			Lua.RegisterFunction( "ShowSkillUI", this, GetType().GetMethod( "ShowSkillUI" ) );
		}

		void OnDisable()
		{
			// Unregistering on disable stops Lua from calling into a disabled or destroyed
			// component.
			Lua.UnregisterFunction( "ShowSkillUI" );
		}



        public void ShowSkillUI(string Skill)
	{
		// GameObject.Find only sees active objects, so if either canvas is missing or inactive,
		// the call throws before anything is unlocked. The skill slots are taken from the panels
		// slider, since the skills panel is inactive whenever it is not shown.
		MenuFade SkillUI = GameObject.Find("SkillsCanvas").GetComponent<MenuFade>();
		CanvasGroup Skill02 = FindObjectOfType<PanelsSlider>().Skill02;
		CanvasGroup Skill05 = FindObjectOfType<PanelsSlider>().Skill05;
		MMFeedbacks Feedback = GameObject.Find("SkillsCanvasFeedback").GetComponent<MMFeedbacks>();
        // Any other name unlocks nothing, yet the feedback below still plays.
        if (Skill == "ArmpitShot")
            {
				DialogueLua.SetVariable("SkillArmpitShot", true);
				Skill02.transform.Find("Locked").gameObject.SetActive(false);
				Skill02.transform.Find("SkillArmpitShot").gameObject.SetActive(true);
				LevelManager.Instance.Players[0].GetComponent<CharacterHandleSecondaryWeaponClunky>().AbilityPermitted = true;
				SkillUI.MenuOn();
				SkillUI.transform.Find("BlurBackground").gameObject.SetActive(true);
				SkillUI.transform.Find("ArmpitShot").gameObject.SetActive(true);
				LevelManager.Instance.Players[0].Freeze();
				// Setting the animator speed to zero holds the current pose while the menu is up.
				LevelManager.Instance.Players[0].CharacterAnimator.speed = 0f;
            }
        if (Skill == "BlastAttack")
            {
				DialogueLua.SetVariable("SkillBlastAttack", true);
				Skill05.transform.Find("Locked").gameObject.SetActive(false);
				Skill05.transform.Find("SkillBlastAttack").gameObject.SetActive(true);
				LevelManager.Instance.Players[0].GetComponent<CharacterHandleTertiaryWeaponClunky>().AbilityPermitted = true;
				SkillUI.MenuOn();
				SkillUI.transform.Find("BlurBackground").gameObject.SetActive(true);
				SkillUI.transform.Find("BlastAttack").gameObject.SetActive(true);
				LevelManager.Instance.Players[0].Freeze();
				LevelManager.Instance.Players[0].CharacterAnimator.speed = 0f;
            }
		Feedback.PlayFeedbacks();
	}

}
