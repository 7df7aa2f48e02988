using System.Collections;
using UnityEngine;
using MoreMountains.Tools;

namespace MoreMountains.CorgiEngine
{
	/// <summary>
	/// Inherit this class from an InventoryItem, it'll be automatically picked by Corgi characters when they touch it, and added to the specified inventory
	/// </summary>
	[AddComponentMenu("Corgi Engine/Items/Keys Picker")]
	public class KeyItemsPicker : KeyItems
	{
		protected override void Start()
		{
			base.Start();
			// Waits briefly after start so the save data is loaded before checking it.
			StartCoroutine(PostStart(0.15f));
			
		}
		
		private IEnumerator PostStart(float waitTime) {
			yield return new WaitForSeconds(waitTime);

			DisableIfAlreadyCollected();
		}
		
		/// <summary>
		/// Disables the key if it has already been collected in the current scene.
		/// </summary>
		protected virtual void DisableIfAlreadyCollected()
   	 	{
			foreach (ClunkyHeroScene scene in ClunkyHeroSaveManager.Instance.Scenes)
			{
				if (scene.SceneName == UnityEngine.SceneManagement.SceneManager.GetActiveScene().name)
				{
					// An ID past the saved array counts as not collected, so the key stays.
					if (scene.Keys.Length > KeyID && scene.Keys[KeyID])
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
