using UnityEngine;
using MoreMountains.Tools;

namespace MoreMountains.CorgiEngine
{
	/// <summary>
	/// Inherit this class from an InventoryItem, it'll be automatically picked by Corgi characters when they touch it, and added to the specified inventory
	/// </summary>
	[AddComponentMenu("Corgi Engine/Items/Quest Items")]
	public class QuestItems : InventoryPickableItem
	{
		/// <summary>
		/// Index into this scene's QuestItems array.
		/// </summary>
		public int QuestItemID = 0;
		
		/// <summary>
		/// Triggers a visual effect on the character when the UI has been picked.
		/// </summary>
		protected override void PickSuccess()
		{
			CorgiEngineQuestItemEvent.Trigger(UnityEngine.SceneManagement.SceneManager.GetActiveScene().name, QuestItemID);
			FindObjectOfType<ItemsPickedUi>().ShowItemPicked(Item.ItemName, Item.Icon);

			// Needs an object named QuestItemCollected with a ShowAndHideMessage.
			GameObject.Find("QuestItemCollected").GetComponent<ShowAndHideMessage>().ShowAndHide();
			Effects();
		}
		/// <summary>
		/// Plays particles, sound and feedbacks attached to the item on pick
		/// </summary>
		protected override void Effects()
		{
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
