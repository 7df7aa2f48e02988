using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using MoreMountains.Tools;
using MoreMountains.Feedbacks;

namespace MoreMountains.CorgiEngine
{
	/// <summary>
	/// This class handles the Coins behavior.  Determinating when one is collected and triggering the relevant events.
	/// </summary>
	[AddComponentMenu("Corgi Engine/Items/Coins Picker")]
	public class CoinsPicker : Coins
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
		/// Disables the coin if it's already been collected (i.e. is referenced in ClunkyHeroSaveManager)
		/// </summary>
		protected virtual void DisableIfAlreadyCollected()
		{
			// Only the entry matching the active scene name counts.
			foreach (ClunkyHeroScene scene in ClunkyHeroSaveManager.Instance.Scenes)
			{
				if (scene.SceneName == SceneManager.GetActiveScene().name)
				{
					// IDs beyond the saved array length count as not yet collected.
					if (scene.Coins.Length > CoinID)
					{
						if (scene.Coins[CoinID])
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
			// Collected coins are deactivated, so they neither show nor trigger.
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
