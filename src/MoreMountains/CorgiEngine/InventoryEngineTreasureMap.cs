/*
 * Shows a treasure map screen chosen by UI_ToShow through the inventory input manager, after base
 * use and an owner check.
 */
using UnityEngine;
using MoreMountains.InventoryEngine;
using MoreMountains.Tools;
using PixelCrushers.DialogueSystem;

namespace MoreMountains.CorgiEngine
{
    [System.Serializable]
    [CreateAssetMenu(fileName = "InventoryEngineTreasureMap", menuName = "MoreMountains/CorgiEngine/InventoryEngineTreasureMap", order = 2)]
    public class InventoryEngineTreasureMap : InventoryItem
    {
        /// <summary>
        /// Identifier passed unchanged to ShowTreasureMap to pick what is displayed.
        /// </summary>
        public string UI_ToShow;

        public override bool Use()
        {
            base.Use();
            if (TargetInventory.Owner == null)
            {
                return false;
            }
            else
            {
                FindObjectOfType<ClunkyHeroInventoryInputManager>().ShowTreasureMap(UI_ToShow);
            }

            return true;
        }
    }
}
