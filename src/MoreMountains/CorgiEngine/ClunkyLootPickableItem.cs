/*
 * Picking the item shows its name and icon in the picked-items UI, then plays effects.
 */
using UnityEngine;
using MoreMountains.InventoryEngine;

namespace MoreMountains.CorgiEngine
{
	public class ClunkyLootPickableItem : InventoryPickableItem
	{
		protected override void PickSuccess()
		{
			FindObjectOfType<ItemsPickedUi>().ShowItemPicked(Item.ItemName, Item.Icon);
			Effects();
	    }
	}
}
