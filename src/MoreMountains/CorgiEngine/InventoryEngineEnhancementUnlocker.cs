using UnityEngine;
using MoreMountains.InventoryEngine;
using PixelCrushers.DialogueSystem;

namespace MoreMountains.CorgiEngine
{
    [System.Serializable]
    public class InventoryEngineEnhancementUnlocker : InventoryItem
    {
        /// <summary>
        /// Adds one enabled bonus slot and refreshes the HUD and panels.
        /// </summary>
        public override bool Use()
        {
            base.Use();

            // The slot message shows before the owner check, so it appears even when Use fails.
            FindObjectOfType<ClunkyHeroInventoryInputManager>().BonusSlotUnlockedMessage();

            if (TargetInventory.Owner == null)
            {
                return false;
            }

            EnhancementInventorySystem ehis = FindObjectOfType<EnhancementInventorySystem>();
            ehis.numberOfSlotsEnabled ++;

            ehis.SetHUDSlots();
            ehis.SetPanelsSlots();

            return true;
        }
    }
}
