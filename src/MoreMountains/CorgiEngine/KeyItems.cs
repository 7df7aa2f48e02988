using UnityEngine;

namespace MoreMountains.CorgiEngine
{
	/// <summary>
	/// Inherit this class from an InventoryItem, it'll be automatically picked by Corgi characters when they touch it, and added to the specified inventory
	/// </summary>
	[AddComponentMenu("Corgi Engine/Items/Keys")]
	public class KeyItems : InventoryPickableItem
	{
		/// <summary>
		/// Index into this scene's Keys array in the save.
		/// </summary>
		public int KeyID = 0;
		
		/// <summary>
		/// Triggers a visual effect on the character when the UI has been picked.
		/// </summary>
		protected override void PickSuccess()
		{
			// The event carries the scene name and ID so the collected key is recorded for this
			// scene only.
			CorgiEngineKeyEvent.Trigger(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name, KeyID);
			FindObjectOfType<ItemsPickedUi>().ShowItemPicked(Item.ItemName, Item.Icon);
			Effects();
		}
		/// <summary>
		/// Plays particles, sound and feedbacks attached to the item on pick
		/// </summary>
		protected override void Effects()
		{
			// Feedbacks are played only in play mode.
			if (!Application.isPlaying)
			{
				return;
			}
			
			// we play our feedbacks
			if (PickFeedbacks != null)
			{
				PickFeedbacks.PlayFeedbacks();   
			}
		}
	}
}
