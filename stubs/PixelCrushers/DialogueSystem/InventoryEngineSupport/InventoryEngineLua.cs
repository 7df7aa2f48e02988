// Stand-in for the Dialogue System's Inventory Engine support, not that library.
// Put on the Dialogue Manager: while enabled, Lua can call mmGetQuantity("Inventory", "ItemID").
using MoreMountains.InventoryEngine;
using UnityEngine;

namespace PixelCrushers.DialogueSystem.InventoryEngineSupport
{
    public class InventoryEngineLua : MonoBehaviour
    {
        private static InventoryEngineLua _registered;

        protected virtual void OnEnable()
        {
            _registered = this;
            Lua.RegisterFunction("mmGetQuantity", this, typeof(InventoryEngineLua).GetMethod(nameof(mmGetQuantity)));
        }

        protected virtual void OnDisable()
        {
            if (_registered != this) return;
            _registered = null;
            Lua.UnregisterFunction("mmGetQuantity");
            foreach (var other in FindObjectsOfType<InventoryEngineLua>())
            {
                if (other != this && other.isActiveAndEnabled)
                {
                    other.OnEnable();
                    return;
                }
            }
        }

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
