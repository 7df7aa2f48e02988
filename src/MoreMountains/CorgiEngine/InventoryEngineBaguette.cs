/*
 * Starts the baguette's temporary effect on the effects component of the object named
 * ClunkyHero_GameManagers, after base use and an owner check.
 */
using UnityEngine;
using MoreMountains.InventoryEngine;
using MoreMountains.Feedbacks;
using MoreMountains.Tools;

namespace MoreMountains.CorgiEngine
{
	[System.Serializable]
	[CreateAssetMenu(fileName = "InventoryEngineBaguette", menuName = "MoreMountains/CorgiEngine/InventoryEngineBaguette", order = 2)]
	public class InventoryEngineBaguette : InventoryItem
	{
		private ClunkyTemporaryItemsEffects ctie;

	    public override bool Use()
	    {
			base.Use();
			// base.Use has already run by this point, even when this returns false.
			if (TargetInventory.Owner == null)
			{
				return false;
			}
			ctie = GameObject.Find("ClunkyHero_GameManagers").GetComponent<ClunkyTemporaryItemsEffects>();
			ctie.StartBaguetteEffect();
			return true;
		}
	}
}
