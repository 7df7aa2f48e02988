/*
 * Opens one more enhancement slot: after the owner check it shows a message, increments the
 * enabled-slot count and redraws HUD and panel slots.
 */
using UnityEngine;
using MoreMountains.InventoryEngine;
using PixelCrushers.DialogueSystem;

namespace MoreMountains.CorgiEngine
{
    [System.Serializable]
    public class InventoryEngineEnhancementUnlocker : InventoryItem
    {
        public override bool Use()
        {
            base.Use();

            if (TargetInventory.Owner == null)
            {
                return false;
            }

            // The slot message shows only once the owner check has passed.
            FindObjectOfType<ClunkyHeroInventoryInputManager>().BonusSlotUnlockedMessage();

            EnhancementInventorySystem ehis = FindObjectOfType<EnhancementInventorySystem>();
            // Raised before both Set calls so they lay out the new count, e.g. 2 enabled becomes
            // 3.
            ehis.numberOfSlotsEnabled ++;

            ehis.SetHUDSlots();
            ehis.SetPanelsSlots();

            return true;
        }
    }
}
