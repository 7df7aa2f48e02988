using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using MoreMountains.Tools;
using MoreMountains.Feedbacks;

namespace MoreMountains.CorgiEngine
{
	/// <summary>
	/// This class handles the Chests behavior. Disabling the ones that have already been opened.
	/// </summary>
	[AddComponentMenu("Corgi Engine/Items/Chests Opener")]
	public class ChestsOpener : Chests
	{
		/// <summary>
		/// On Start we disable ourselves if needed
		/// </summary>
		protected void Start()
		{
			// The check is delayed so the save data is available before it is read.
			StartCoroutine(delayedStart(0.15f));
		}

		/// <summary>
		/// Disables the object if it's already been collected (i.e. is referenced in ClunkyHeroSaveManager)
		/// </summary>
		protected virtual void DisableIfAlreadyCollected()
		{
			// Only the entry matching the active scene name counts; scenes with no entry leave the
			// chest untouched.
			foreach (ClunkyHeroScene scene in ClunkyHeroSaveManager.Instance.Scenes)
			{
				if (scene.SceneName == SceneManager.GetActiveScene().name)
				{
					// IDs beyond the saved array length count as not yet opened.
					if (scene.Chests.Length > ChestID)
					{
						if (scene.Chests[ChestID])
						{
							Disable();
						}
					}
				}
			}
		}

		/// <summary>
		/// Disables the object.
		/// </summary>
		protected virtual void Disable()
		{
			// The chest stays in the scene: its collider is turned off and its child Animator
			// plays the "Death" trigger.
			gameObject.GetComponent<BoxCollider2D>().enabled = false;
			gameObject.GetComponentInChildren<Animator>().SetTrigger("Death");

        }

		/// <summary>
		/// Runs the saved-state check once, waitTime seconds after Start.
		/// </summary>
		IEnumerator delayedStart(float waitTime)
		{
			yield return new WaitForSeconds(waitTime);
			DisableIfAlreadyCollected();
		}
	}

}
