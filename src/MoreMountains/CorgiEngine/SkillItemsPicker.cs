using System.Collections;
using System.Collections.Generic;
using Cinemachine;
using UnityEngine;
using MoreMountains.Tools;


namespace MoreMountains.CorgiEngine
{
	/// <summary>
	/// A skill pickup that disappears if it has already been collected in the current scene
	/// </summary>
	[AddComponentMenu("Corgi Engine/Items/Skill Items Picker")]
	public class SkillItemsPicker : SkillItems
	{
		private void Start()
		{
			StartCoroutine(PostStart(0.15f));
			
		}
		
		private IEnumerator PostStart(float waitTime) {
			yield return new WaitForSeconds(waitTime);

			DisableIfAlreadyCollected();
		}
		
		/// <summary>
		/// Disables the skill item if it has already been collected in the current scene.
		/// </summary>
		protected virtual void DisableIfAlreadyCollected()
   	 	{
			// Uses the QuestItems array, the same one SkillItems records into.
			foreach (ClunkyHeroScene scene in ClunkyHeroSaveManager.Instance.Scenes)
			{
				if (scene.SceneName == UnityEngine.SceneManagement.SceneManager.GetActiveScene().name)
				{
					// An ID past the end counts as not collected.
					if (scene.QuestItems.Length > QuestItemID && scene.QuestItems[QuestItemID])
					{
						Disable();
					}
				}
			}
		}
		
		protected virtual void Disable()
		{
			gameObject.SetActive(false);
		}		
	}
}
