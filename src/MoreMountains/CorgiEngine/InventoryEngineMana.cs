/*
 * Restores ManaBonus mana to the inventory owner, refusing when the owner is missing or already at
 * full mana.
 */
using UnityEngine;
using MoreMountains.InventoryEngine;
using MoreMountains.Tools;

namespace MoreMountains.CorgiEngine
{
	[System.Serializable]
	[CreateAssetMenu(fileName = "InventoryEngineMana", menuName = "MoreMountains/CorgiEngine/InventoryEngineMana", order = 1)]
	public class InventoryEngineMana : InventoryItem
	{
		[Header("Mana")]
		[MMInformation("Here you need specify the amount of mana gained when using this item.", MoreMountains.Tools.MMInformationAttribute.InformationType.Info, false)]
		public int ManaBonus;

		public override bool Use()
		{
			// The owner and its Mana are checked below; neither is read here while missing.
			Mana mana = TargetInventory.Owner == null ? null : TargetInventory.Owner.GetComponent<Mana>();
			// Full mana, e.g. 50 of 50, reports the use as failed; an owner without a Mana
			// component passes through and returns true with no effect.
			if (mana != null && mana.CurrentMana == mana.MaximumMana)
			{
				return false;
			}

			if (TargetInventory.Owner == null)
			{
				return false;
			}
			if (mana != null)
			{
				mana.GetMana(ManaBonus, TargetInventory.gameObject);
			}

			return true;
		}
	}
}
