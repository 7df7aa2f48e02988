using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using MoreMountains.Tools;
using MoreMountains.Feedbacks;

namespace MoreMountains.CorgiEngine
{
	/// <summary>
	/// This class handles the Generic Items behavior. Disabling the ones that have already been collected.
	/// </summary>
	[AddComponentMenu("Corgi Engine/Items/Generic Items Picker")]
	public class GenericItemsPicker : GenericItems
	{
		/// <summary>
		/// On Start we disable ourselves if needed
		/// </summary>
		protected override void Start()
		{
			// The base Start runs first, then the delayed saved-state check.
			base.Start();
			StartCoroutine(delayedStart(0.15f));
		}

		/// <summary>
		/// Disables the Generic Item if it's already been collected (i.e. is referenced in ClunkyHeroSaveManager)
		/// </summary>
		protected virtual void DisableIfAlreadyCollected()
		{
			foreach (ClunkyHeroScene scene in ClunkyHeroSaveManager.Instance.Scenes)
			{
				if (scene.SceneName == SceneManager.GetActiveScene().name)
				{
					// IDs beyond the saved array length count as not yet collected.
					if (scene.GenericItems.Length > GenericItemID)
					{
						if (scene.GenericItems[GenericItemID])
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
			// Collected items are deactivated so they cannot be picked again.
			gameObject.SetActive(false);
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
