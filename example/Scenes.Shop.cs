// The village's shop and storage chest (Vendor, Storage, ClunkyPriceList), each opened by Interact in its
// ButtonActivated zone, and the inventory screen's buttons for moving with the mouse and splitting a stack.
using MoreMountains.CorgiEngine;
using MoreMountains.InventoryEngine;
using UnityEngine;
using UnityEngine.UI;

namespace ClunkyHero.Example
{
    public static partial class Scenes
    {
        /// <summary>
        /// Sizes of the Content arrays made by Stock, which fills slots from index 0, so a stock
        /// list longer than its size would overrun the array; VendorStock's six entries fit in ten.
        /// </summary>
        public const int VendorInventorySize = 10, StorageInventorySize = 10;

        /// The shop's stock (ItemID, quantity) and the list prices (ItemID, price): what the shop sells and buys.
        static readonly (string, int)[] VendorStock =
            { ("ManaPotion", 5), ("FartingCider", 3), ("MaxHealthUp", 1), ("MaxManaUp", 1), ("BonusSlotUnlocker", 1), ("HeavyMetalTalisman", 1) };
        /// <summary>
        /// Each ItemID here, as in VendorStock, is looked up in Items, so every name must be a
        /// registered item.
        /// </summary>
        static readonly (string, int)[] Prices =
        {
            ("ManaPotion", 10), ("FartingCider", 15), ("PsyloShroom", 15), ("SaltyPretzel", 15), ("MaxHealthUp", 60), ("MaxManaUp", 60),
            ("BonusSlotUnlocker", 100), ("HeavyMetalTalisman", 80), ("WeaponHoe", 40), ("WeaponStaff", 60),
        };

        /// <summary>
        /// Every level gets the inventory screen's buttons and a hidden vendor UI; only FirstLevel
        /// also gets the price list, the shop and the storage chest, both trading with main.
        /// </summary>
        static void ShopLevel(string level, Character hero, ClunkyInventory main)
        {
            // Both must already be in the scene, since their fields are used unchecked below.
            ClunkyHeroInventoryInputManager input = Object.FindObjectOfType<ClunkyHeroInventoryInputManager>();
            ClunkyHeroInventoryDetails details = Object.FindObjectOfType<ClunkyHeroInventoryDetails>();
            // buttons a pointer click does not select (navigation none), so the slot stays selected
            foreach (Selectable s in new Selectable[] { input.confirmButton, input.increaseButton.GetComponent<Button>(),
                input.decreaseButton.GetComponent<Button>(), Btn("MoveButton", details.transform, input.MoveWithMouse),
                Btn("SplitButton", details.transform, () => input.OpenInfoPanel("split")) })
                s.navigation = new Navigation { mode = Navigation.Mode.None };
            details.vendorUI.SetActive(false);
            // Other levels stop here, with no shop or storage.
            if (level != FirstLevel) return;

            // Entries keep Prices' order; for example ("ManaPotion", 10) becomes an entry whose
            // Item is Items["ManaPotion"] and whose Price is 10.
            Obj("PriceList").AddComponent<ClunkyPriceList>().priceList = new System.Collections.Generic.List<ClunkyItemPrice>(
                System.Array.ConvertAll(Prices, p => new ClunkyItemPrice { Item = Items[p.Item1], Price = p.Item2 }));

            ButtonActivated shop = UseZone("Shop");
            Vendor vendor = shop.gameObject.AddComponent<Vendor>();
            // Interact in the Shop zone fires OnActivation, which opens the vendor.
            shop.OnActivation.AddListener(vendor.OpenVendor);
            // The six stock entries fill slots 0 to 5, and slots 6 to 9 stay null.
            vendor.vendorInventory = Stock("VendorInventory", VendorInventorySize, hero, VendorStock);
            vendor.mainInventory = main;
            vendor.vendorInventoryDisplay = FindAny("VendorInventoryDisplay").GetComponent<VendorDisplay>();
            // Parented under the vendor's display.
            vendor.vendorTitle = Txt("VendorTitle", vendor.vendorInventoryDisplay.transform); // shown with the shop's display

            ButtonActivated chest = UseZone("StorageChest");
            Storage storage = chest.gameObject.AddComponent<Storage>();
            chest.OnActivation.AddListener(storage.OpenStorage);
            // No content, so all ten slots start null.
            storage.storageInventory = Stock("StorageInventory", StorageInventorySize, hero);
            storage.mainInventory = main;
            storage.storageDisplay = FindAny("StorageInventoryDisplay").GetComponent<InventoryDisplay>();
            // Storage shows the player's side in the inventory screen's own display.
            storage.mainInventoryDisplay = input.TargetInventoryDisplay;
        }

        /// <summary>
        /// Owner is the hero's object, not the inventory's.
        /// </summary>
        static ClunkyInventory Stock(string name, int size, Character owner, params (string, int)[] content)
        {
            ClunkyInventory inventory = Obj(name).AddComponent<ClunkyInventory>();
            inventory.Content = new InventoryItem[size];
            inventory.Owner = owner.gameObject;
            for (int i = 0; i < content.Length; i++)
            {
                inventory.Content[i] = Items[content[i].Item1].Copy();
                // The quantity is set on the copy, not on the Items entry.
                inventory.Content[i].Quantity = content[i].Item2;
            }
            return inventory;
        }
    }
}
