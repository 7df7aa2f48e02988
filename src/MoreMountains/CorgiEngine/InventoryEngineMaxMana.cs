/*
 * Raises the owner's maximum mana by MaxManaBonus and refreshes the HUD bars, returning false only
 * when the inventory has no owner.
 */
using UnityEngine;
using MoreMountains.InventoryEngine;
using MoreMountains.Tools;

namespace MoreMountains.CorgiEngine
{
	[System.Serializable]
	[CreateAssetMenu(fileName = "InventoryEngineMaxMana", menuName = "MoreMountains/CorgiEngine/InventoryEngineMaxMana", order = 1)]
	public class InventoryEngineMaxMana : InventoryItem
	{
		[Header("Max Mana")]
		[MMInformation("Here you need specify the amount of mana gained when using this item.", MoreMountains.Tools.MMInformationAttribute.InformationType.Info, false)]
		public int MaxManaBonus;

		public override bool Use()
		{
			base.Use();

			if (TargetInventory.Owner == null)
			{
				return false;
			}

			Mana mana = TargetInventory.Owner.GetComponent<Mana>();
			HudBarsMaxAdapter hudBars = FindObjectOfType<HudBarsMaxAdapter>();

			if (mana != null)
			{
				// Only the cap grows, e.g. 80 with a bonus of 20 becomes 100; current mana is not
				// touched here.
				mana.MaximumMana += MaxManaBonus;
				hudBars.SetHudBars();
			}

			return true;
		}
	}
}
