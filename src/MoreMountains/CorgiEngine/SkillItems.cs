/*
 * Unlocks a skill when a Player-tagged collider touches the pickup. It reports QuestItemID for the
 * active scene through the quest-item event, deactivates itself and plays its feedback. Then,
 * depending on Skill, it sets a Dialogue System Lua flag and swaps the skill slot's Locked child
 * for the skill's icon. It also opens SkillsCanvas with the blur and the skill's panel, freezes
 * the first player and enables the ability. SkillItemsPicker reads the same QuestItemID from the
 * scene's QuestItems flags to hide pickups already taken.
 */
using Cinemachine;
using MoreMountains.Feedbacks;
using MoreMountains.Tools;
using PixelCrushers.DialogueSystem;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace MoreMountains.CorgiEngine
{
	/// <summary>
	/// A pickup that unlocks a skill for the player when touched, and shows it on the skills canvas
	/// </summary>
	[AddComponentMenu("Corgi Engine/Items/Skill Items")]
	public class SkillItems : MonoBehaviour
	{
		public int QuestItemID = 0;
		/// <summary>
		/// Must exactly match "DoubleJump", "Dive", "Dash" or "Cling". Any other value, including
		/// null, still reports, hides and plays feedback, but unlocks nothing.
		/// </summary>
		public string Skill = null;
		public MMFeedbacks PickFeedback;
		/// <summary>
		/// Skill01 is paired with DoubleJump, Skill03 with Dive, Skill04 with Dash and Skill06 with
		/// Cling. Each needs children named "Locked" and the skill's own name, because
		/// Transform.Find returns null otherwise.
		/// </summary>
		public CanvasGroup Skill01;
		public CanvasGroup Skill03;
		public CanvasGroup Skill04;
		public CanvasGroup Skill06;
		
		public MenuFade SkillsCanvas;
		
		/// <summary>
		/// Only colliders tagged Player react; anything else leaves the pickup untouched.
		/// </summary>
		private void OnTriggerEnter2D(Collider2D collider) 
		{
			if (!collider.CompareTag("Player"))
			{
				return;
			}
			
			CorgiEngineQuestItemEvent.Trigger(SceneManager.GetActiveScene().name, QuestItemID);
			// The rest of this call still runs after deactivation, but the inactive object
			// receives no further trigger events, so the pickup fires once.
			gameObject.SetActive(false);
			Effects();

			if (Skill == "DoubleJump")
			{
				
				// Stores the unlock where dialogue conditions can read it.
				DialogueLua.SetVariable("SkillDoubleJump", true);
				
				// Change on canvas
				
				Skill01.transform.Find("Locked").gameObject.SetActive(false);
				Skill01.transform.Find("SkillDoubleJump").gameObject.SetActive(true);
				
				// Bring up canvas
				
				SkillsCanvas.MenuOn();
				SkillsCanvas.transform.Find("BlurBackground").gameObject.SetActive(true);
				SkillsCanvas.transform.Find("DoubleJump").gameObject.SetActive(true);
				
				// Freeze
				
				LevelManager.Instance.Players[0].Freeze();
				// Zeroing the animator speed also halts animation, on top of Freeze; nothing here
				// undoes either.
				LevelManager.Instance.Players[0].CharacterAnimator.speed = 0.00f;
				// Assigns two jumps outright rather than adding one to the current count.
				LevelManager.Instance.Players[0].GetComponent<CharacterJump>().NumberOfJumps = 2;
			}						
			
			if (Skill == "Dive")
			{
				DialogueLua.SetVariable("SkillDive", true);
				
				// Change on canvas
				
				Skill03.transform.Find("Locked").gameObject.SetActive(false);
				Skill03.transform.Find("SkillDive").gameObject.SetActive(true);
				
				// Bring up canvas
				
				SkillsCanvas.MenuOn();
				SkillsCanvas.transform.Find("BlurBackground").gameObject.SetActive(true);
				SkillsCanvas.transform.Find("Dive").gameObject.SetActive(true);
				
				// Freeze
				
				LevelManager.Instance.Players[0].Freeze();
				LevelManager.Instance.Players[0].CharacterAnimator.speed = 0.00f;
				// Turns the ability on, just as the Dash and Cling branches do for theirs.
				LevelManager.Instance.Players[0].GetComponent<CharacterDiveDamage>().AbilityPermitted = true;
			}

			if (Skill == "Dash")
			{
				DialogueLua.SetVariable("SkillDash", true);
				
				// Change on canvas
				
				Skill04.transform.Find("Locked").gameObject.SetActive(false);
				Skill04.transform.Find("SkillDash").gameObject.SetActive(true);
				
				// Bring up canvas
				
				SkillsCanvas.MenuOn();
				SkillsCanvas.transform.Find("BlurBackground").gameObject.SetActive(true);
				SkillsCanvas.transform.Find("Dash").gameObject.SetActive(true);
				
				// Freeze
				
				LevelManager.Instance.Players[0].Freeze();
				LevelManager.Instance.Players[0].CharacterAnimator.speed = 0.00f;
				LevelManager.Instance.Players[0].GetComponent<CharacterDash>().AbilityPermitted = true;
			}

			if (Skill == "Cling")
			{
				DialogueLua.SetVariable("SkillCling", true);
				
				// Change on canvas
				
				Skill06.transform.Find("Locked").gameObject.SetActive(false);
				Skill06.transform.Find("SkillCling").gameObject.SetActive(true);
				
				// Bring up canvas
				
				SkillsCanvas.MenuOn();
				SkillsCanvas.transform.Find("BlurBackground").gameObject.SetActive(true);
				SkillsCanvas.transform.Find("Cling").gameObject.SetActive(true);
				
				// Freeze
				
				LevelManager.Instance.Players[0].Freeze();
				LevelManager.Instance.Players[0].CharacterAnimator.speed = 0.00f;
				LevelManager.Instance.Players[0].GetComponent<CharacterWallClinging>().AbilityPermitted = true;
			}
		}
		/// <summary>
		/// Plays particles, sound and feedbacks attached to the item on pick
		/// </summary>
		public void Effects()
		{
			// Skips feedback outside play mode.
			if (!Application.isPlaying)
			{
				return;
			}
			
			// we play our feedbacks
			if (PickFeedback != null)
			{
				PickFeedback.PlayFeedbacks();   
			}
		}
	}
}
