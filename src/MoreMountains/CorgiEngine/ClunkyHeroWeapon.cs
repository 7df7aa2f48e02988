/*
 * Equips the weapon this item names and puts the previously equipped weapon back into the
 * inventory, so using a weapon item swaps it with the current one.
 */
using UnityEngine;
using MoreMountains.InventoryEngine;

namespace MoreMountains.CorgiEngine
{
	[System.Serializable]
	public class ClunkyHeroWeapon : InventoryItem
	{
		/// <summary>
		/// Name last read from the weapon switcher, also used as the asset name loaded from
		/// Resources under Items.
		/// </summary>
		private string currentWeapon;
		private InventoryItem GetWeaponItem()
	    {
			SwitchWeapon weaponSwitcher = FindObjectOfType<SwitchWeapon>();
			// Without a weapon switcher there is no equipped weapon to give back.
			if (weaponSwitcher == null) return null;
			currentWeapon = weaponSwitcher.weaponName;
			return Resources.Load<ClunkyHeroWeapon>("Items/" + currentWeapon);
	    }

		public override bool Use()
	    {
			if (TargetInventory.Owner == null)
	        {
				return false;
	        }

			SwitchWeapon weaponSwitcher = FindObjectOfType<SwitchWeapon>();
			ClunkyHeroInventoryInputManager clunkyHeroInventoryInputManager = FindObjectOfType<ClunkyHeroInventoryInputManager>();
			// Runs before SetWeaponName below so it loads the outgoing weapon, not this one; null
			// without a switcher or matching asset.
			InventoryItem weaponItem = GetWeaponItem();

			if (weaponSwitcher != null)
	        {
				weaponSwitcher.SwitchRufusWeapon(ItemID);
				weaponSwitcher.SetWeaponName(ItemID);
			}

			WeaponDisplay weaponDisplay = FindObjectOfType<WeaponDisplay>();
			if (weaponDisplay != null)
	        {
				weaponDisplay.SetWeaponImage(ItemID);

				clunkyHeroInventoryInputManager.CurrentlySelectedInventorySlot.ParentInventoryDisplay.TargetInventory.AddItem(weaponItem, 1);
			}				
			return true;
	    }
	}
}
