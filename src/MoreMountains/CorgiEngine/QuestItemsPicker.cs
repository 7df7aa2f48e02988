using System.Collections;
using UnityEngine;
using MoreMountains.Tools;

namespace MoreMountains.CorgiEngine
{
	/// <summary>
	/// Inherit this class from an InventoryItem, it'll be automatically picked by Corgi characters when they touch it, and added to the specified inventory
	/// </summary>
	[AddComponentMenu("Corgi Engine/Items/Quest Items Picker")]
	public class QuestItemsPicker : QuestItems
	{
		protected override void Start()
		{
			base.Start();
			// Short wait so the save is available before checking.
			StartCoroutine(PostStart(0.15f));
			
		}
		
		private IEnumerator PostStart(float waitTime) {
			yield return new WaitForSeconds(waitTime);

			DisableIfAlreadyCollected();
		}
		
		/// <summary>
		/// Disables the quest item if it has already been collected in the current scene.
		/// </summary>
		protected virtual void DisableIfAlreadyCollected()
   	 	{
			foreach (ClunkyHeroScene scene in ClunkyHeroSaveManager.Instance.Scenes)
			{
				if (scene.SceneName == UnityEngine.SceneManagement.SceneManager.GetActiveScene().name)
				{
					// An ID past the end of the array counts as not collected.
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
