using UnityEngine;
using UnityEngine.EventSystems;

namespace MoreMountains.InventoryEngine
{
    /// <summary>
    /// The cursor over the selected inventory slot. SelectSlotInInventory selects a slot by index;
    /// an index outside the display (such as -1 for "no free slot") leaves the selection as it is.
    /// </summary>
    public class ClunkyHeroInventorySelectionMarker : MonoBehaviour
    {
        public virtual void SelectSlotInInventory(InventoryDisplay inventoryDisplay, int index)
        {
            if (inventoryDisplay == null) { return; }
            if (inventoryDisplay.SlotContainer.Count == 0) { inventoryDisplay.SetupInventoryDisplay(); }
            if (index < 0 || index >= inventoryDisplay.SlotContainer.Count || inventoryDisplay.SlotContainer[index] == null) { return; }
            InventorySlot slot = inventoryDisplay.SlotContainer[index];
            slot.Select();
            transform.position = slot.transform.position;
        }

        /// <summary>
        /// Follows the selection when it moves to another slot.
        /// </summary>
        protected virtual void LateUpdate()
        {
            GameObject selected = EventSystem.current != null ? EventSystem.current.currentSelectedGameObject : null;
            if (selected != null && selected.GetComponent<InventorySlot>() != null)
            {
                transform.position = selected.transform.position;
            }
        }
    }
}
