/*
 * Inventory item asset, creatable from the Unity asset menu, that adds an integer Price defaulting
 * to 10.
 */
using UnityEngine;

namespace MoreMountains.InventoryEngine
{
	[System.Serializable]
	[CreateAssetMenu(fileName = "ClunkyBaseItem", menuName = "MoreMountains/InventoryEngine/ClunkyBaseItem", order = 0)]
	public class ClunkyBaseItem : InventoryItem
	{
      public int Price = 10;

    }
}
