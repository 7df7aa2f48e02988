using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using MoreMountains.Tools;
using MoreMountains.Feedbacks;

namespace MoreMountains.CorgiEngine
{
	/// <summary>
	/// This class handles the Doors behavior. Opening again the ones that have already been used.
	/// </summary>
	[AddComponentMenu("Corgi Engine/Items/Doors Opener")]
	public class DoorsOpener : Doors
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
		/// Disables the DOOR if it's already been used (i.e. is referenced in ClunkyHeroSaveManager)
		/// </summary>
		protected virtual void DisableIfAlreadyCollected()
		{
			foreach (ClunkyHeroScene scene in ClunkyHeroSaveManager.Instance.Scenes)
			{
				if (scene.SceneName == SceneManager.GetActiveScene().name)
				{
					// IDs beyond the saved array length count as never used.
					if (scene.Doors.Length > DoorID)
					{
						if (scene.Doors[DoorID])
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
			// A used door is opened again by replaying its mechanism; only the first found of key
			// zone, gate or platform is used, in that order.
			KeyOperatedZone keyoperated = gameObject.GetComponentInChildren<KeyOperatedZone>();
			ClunkyEvilGate clunkyevilgate = gameObject.GetComponentInChildren<ClunkyEvilGate>();
			MovingPlatform movingplatform = gameObject.GetComponent<MovingPlatform>();
			if (keyoperated != null)
            {
				// The key action is replayed without spending a key.
				keyoperated.KeyAction.Invoke();
			}
			else if (clunkyevilgate != null)
            {
				clunkyevilgate.OnActivation.Invoke();
            }
			else if (movingplatform != null)
            {
				// Moving platforms are only allowed to move; no key or gate is involved.
				movingplatform.AuthorizeMovement();
            }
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
