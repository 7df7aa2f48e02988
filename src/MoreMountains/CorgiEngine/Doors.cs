using UnityEngine;
using MoreMountains.Tools;
using UnityEngine.SceneManagement;
using MoreMountains.Feedbacks;
using MoreMountains.InventoryEngine;

namespace MoreMountains.CorgiEngine
{
	/// <summary>
	/// Add this script to a door and it'll notify the save system when it gets opened
	/// </summary>
	[AddComponentMenu("Corgi Engine/Items/Doors")]
	public class Doors : MonoBehaviour
    {
		/// the ID of this door. Each door in a scene needs to have a unique ID
		public int DoorID;

        /// <summary>
        /// Call when the door opens; the event is keyed by scene name and DoorID, so IDs must be
        /// unique per scene.
        /// </summary>
        public void Opened()
        {
            CorgiEngineDoorEvent.Trigger(SceneManager.GetActiveScene().name, DoorID);
        }

		/// <summary>
		/// Se supone que este método borra un lanzable especifico
		/// </summary>
		public void RemoveHolyMatch()
        {
			// The inventory is matched by the GameObject name "MainInventory"; if several match,
			// the last one found is used.
			Inventory[] allInventories = FindObjectsOfType<Inventory>();
			Inventory targetInventory = null;
			
			foreach (Inventory inventory in allInventories)
            {
				if (inventory.gameObject.name == "MainInventory")
                {
					targetInventory = inventory;
                }
            }

			if (targetInventory != null)
            {
				// i tracks the slot index of the item being looked at, since DestroyItem takes an
				// index.
				int i = 0;

				foreach (InventoryItem item in targetInventory.Content)
				{
					if (item != null)
                    {
						// The item is matched by ItemID "HolyMatch"; every matching slot is
						// destroyed.
						if (item.ItemID == "HolyMatch")
                        {
							targetInventory.DestroyItem(i);
							// A ContentChanged event is raised so inventory displays refresh.
							MMInventoryEvent.Trigger(MMInventoryEventType.ContentChanged, null, targetInventory.name, null, 0, 0);
							};
                    }
					i++;
				}
            }
			
        }

		/// <summary>
		/// Se supone que este método borra una llave especifica
		/// </summary>
		public void RemoveSilverKeyPrettyForest02()
		{
			// The inventory is matched by the GameObject name "MainInventory"; if several match,
			// the last one found is used.
			Inventory[] allInventories = FindObjectsOfType<Inventory>();
			Inventory targetInventory = null;

			foreach (Inventory inventory in allInventories)
			{
				if (inventory.gameObject.name == "MainInventory")
				{
					targetInventory = inventory;
				}
			}

			if (targetInventory != null)
			{
				int i = 0;

				foreach (InventoryItem item in targetInventory.Content)
				{
					if (item != null)
					{
						// The item is matched by ItemID "SilverKey_PrettyForest02"; every matching
						// slot is destroyed.
						if (item.ItemID == "SilverKey_PrettyForest02")
						{
							targetInventory.DestroyItem(i);
							// A ContentChanged event is raised so inventory displays refresh.
							MMInventoryEvent.Trigger(MMInventoryEventType.ContentChanged, null, targetInventory.name, null, 0, 0);
						};
					}
					i++;
				}
			}

		}
	}
}
