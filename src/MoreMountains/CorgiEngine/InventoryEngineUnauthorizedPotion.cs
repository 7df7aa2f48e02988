/*
 * Starts the potion's temporary effect on the shared effects component, returning false only when
 * the inventory has no owner.
 */
using UnityEngine;
using MoreMountains.InventoryEngine;
using MoreMountains.Feedbacks;
using MoreMountains.Tools;

namespace MoreMountains.CorgiEngine
{
	[System.Serializable]
	[CreateAssetMenu(fileName = "InventoryEngineUnauthorizedPotion", menuName = "MoreMountains/CorgiEngine/InventoryEngineUnauthorizedPotion", order = 2)]
	public class InventoryEngineUnauthorizedPotion : InventoryItem
	{
		private ClunkyTemporaryItemsEffects ctie;

	    public override bool Use()
	    {
			base.Use();
			if (TargetInventory.Owner == null)
			{
				return false;
			}
			// The object is found by name on each use, so it must be in the scene or GetComponent
			// fails.
			ctie = GameObject.Find("ClunkyHero_GameManagers").GetComponent<ClunkyTemporaryItemsEffects>();
			ctie.StartPotionEffect();
			return true;
		}
	}
}
