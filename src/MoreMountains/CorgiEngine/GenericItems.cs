using UnityEngine;
using MoreMountains.InventoryEngine;
using MoreMountains.Tools;
using UnityEngine.SceneManagement;
using MoreMountains.Feedbacks;

namespace MoreMountains.CorgiEngine
{
	/// <summary>
	/// Add this script to an item and it'll notify the save system when it gets picked
	/// </summary>
	[AddComponentMenu("Corgi Engine/Items/Generic Items")]
	public class GenericItems : InventoryPickableItem
    { 
		/// the ID of this item. Each generic item in a scene needs to have a unique ID
		public int GenericItemID;

        /// <summary>
        /// The save event is keyed by scene name and GenericItemID, and is sent before the UI is
        /// shown.
        /// </summary>
        protected override void PickSuccess()
        {
            CorgiEngineGenericItemEvent.Trigger(SceneManager.GetActiveScene().name, GenericItemID);
            // An ItemsPickedUi must exist in the scene.
            FindObjectOfType<ItemsPickedUi>().ShowItemPicked(Item.ItemName, Item.Icon);
            Effects();
        }

        /// <summary>
        /// Feedbacks play only in play mode, and only if PickFeedbacks is assigned.
        /// </summary>
        protected override void Effects()
        {
            if (!Application.isPlaying)
			{
				return;
			}
			PickFeedbacks?.PlayFeedbacks();
		}
    }
}
