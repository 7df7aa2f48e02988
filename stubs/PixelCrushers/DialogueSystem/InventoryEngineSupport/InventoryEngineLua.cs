// Stand-in for the Dialogue System's Inventory Engine support, not that library.
// Put on the Dialogue Manager: the scripts ask it mmGetQuantity("Inventory", "ItemID").
using MoreMountains.InventoryEngine;
using UnityEngine;

namespace PixelCrushers.DialogueSystem.InventoryEngineSupport
{
    public class InventoryEngineLua : MonoBehaviour
    {
        public double mmGetQuantity(string inventoryName, string itemName)
        {
            var inventory = Inventory.FindInventory(inventoryName);
            if (inventory == null)
            {
                Debug.LogWarning("Dialogue System: Can't find inventory '" + inventoryName + "'.");
                return 0;
            }
            return inventory.GetQuantity(itemName);
        }
    }
}
