using UnityEngine;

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
            if (index < 0 || index >= inventoryDisplay.SlotContainer.Count || inventoryDisplay.SlotContainer[index] == null) { return; }
            InventorySlot slot = inventoryDisplay.SlotContainer[index];
            slot.Select();
            transform.position = slot.transform.position;
        }
    }
}
