// Stand-in for the Inventory Engine (MoreMountains.InventoryEngine), not that library: a pickup in the world.
// The game's Corgi-side pickups name it from MoreMountains.CorgiEngine without importing the inventory namespace,
// so the same class is also reachable there.
using UnityEngine;
using MoreMountains.Feedbacks;

namespace MoreMountains.InventoryEngine
{
    public class InventoryPickableItem : MonoBehaviour
    {
        public InventoryItem Item;
        public int Quantity = 1;
        public MMFeedbacks PickFeedbacks;

        protected virtual void Start()
        {
            if (Item == null) Debug.LogWarning(name + ": pickable item without an Item");
        }

        protected virtual void OnTriggerEnter2D(Collider2D collider)
        {
            if (collider == null || !collider.CompareTag("Player")) return;
            Pick();
        }

        // Goes into the item's target inventory; stays in the world when that inventory has no room.
        public virtual void Pick()
        {
            if (Item == null) return;
            Inventory targetInventory = Item.TargetInventory;
            if (targetInventory == null)
            {
                Debug.LogWarning(name + ": no inventory named " + Item.TargetInventoryName);
                return;
            }
            if (!targetInventory.AddItem(Item, Quantity)) return;
            MMInventoryEvent.Trigger(MMInventoryEventType.Pick, null, Item.TargetInventoryName, Item, Quantity, 0);
            PickSuccess();
            gameObject.SetActive(false);
        }

        protected virtual void PickSuccess() { Effects(); }

        protected virtual void Effects()
        {
            if (PickFeedbacks != null) PickFeedbacks.PlayFeedbacks();
        }
    }
}

namespace MoreMountains.CorgiEngine
{
    public class InventoryPickableItem : MoreMountains.InventoryEngine.InventoryPickableItem { }
}
