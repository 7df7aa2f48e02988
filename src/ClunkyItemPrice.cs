/*
 * Serializable pairing of an inventory item with an integer price.
 */
using MoreMountains.InventoryEngine;
using UnityEngine;

[System.Serializable]
public class ClunkyItemPrice
{
	public InventoryItem Item;
	public int Price;
}
