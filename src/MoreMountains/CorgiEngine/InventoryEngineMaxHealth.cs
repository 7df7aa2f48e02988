/*
 * Raises the owner's maximum health by MaxHealthBonus and refreshes the HUD bars to the new
 * maximum.
 */
using UnityEngine;
using MoreMountains.InventoryEngine;
using MoreMountains.Tools;

namespace MoreMountains.CorgiEngine
{
	[System.Serializable]
	[CreateAssetMenu(fileName = "InventoryEngineMaxHealth", menuName = "MoreMountains/CorgiEngine/InventoryEngineMaxHealth", order = 1)]
	public class InventoryEngineMaxHealth : InventoryItem
	{
		[Header("Max Health")]
		[MMInformation("Here you need specify the amount of health gained when using this item.", MoreMountains.Tools.MMInformationAttribute.InformationType.Info, false)]
		public int MaxHealthBonus;
	    
	    public override bool Use()
	    {
	        base.Use();

			if (TargetInventory.Owner == null)
			{
				return false;
			}

			Health health = TargetInventory.Owner.GetComponent<Health>();
			HudBarsMaxAdapter hudBars = FindObjectOfType<HudBarsMaxAdapter>();

			if (health != null)
			{
				// Only the cap changes, e.g. 100 plus a bonus of 25 gives 125; current health is
				// left as is, and an owner without Health still returns true.
				health.MaximumHealth += MaxHealthBonus;
				hudBars.SetHudBars();
			}

	        return true;
	    }
	}
}
