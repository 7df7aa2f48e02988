/*
 * Tests the vendor screen: buying from the vendor's stock, selling from the main inventory, the
 * warnings for actions that can't be done, and the action key where there is nothing to act on.
 * Village seeds the main inventory, Stock looks up the vendor inventory by name, and key presses
 * drive the inventory screen.
 */
using ClunkyHero.Example;
using MoreMountains.InventoryEngine;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

namespace ClunkyHero.Tests
{
    public class ShopTests : InventorySteps
    {
        static Inventory Stock => Inv("VendorInventory");

        [Fact]
        public void TheShopkeeperSellsAtTheListPriceAndBuysAtHalfOfIt()
        {
            Village(("WeaponHoe", 1));
            Game.SetMoney(100);

            Interact("Shop", 0.5f);
            Assert.True(Screen.InventoryOpen);
            Assert.True(Object.FindObjectOfType<Vendor>().isOpen);
            Assert.Same(Stock, Screen.CurrentlySelectedInventorySlot.ParentInventoryDisplay.TargetInventory);
            Key(KeyCode.X, 0.1f);
            Assert.True(Screen.infoPanel.activeSelf);
            // One ManaPotion lists at 10; Plus raises the quantity to 2 and the price to 20. X
            // confirms: money goes from 100 to 80, the main inventory holds 2 potions and the
            // vendor's slot 0 shows 3.
            Assert.Equal("10", Screen.priceText.text);
            Key(KeyCode.Plus, 0.1f);
            Assert.Equal("20", Screen.priceText.text);
            Key(KeyCode.X);
            Assert.Equal(80, Game.GetMoney());
            Assert.Equal(2, Main.GetQuantity("ManaPotion"));
            Assert.Equal("ManaPotion 3", Slot(Stock, 0));

            // PageDown moves to the main inventory. Selling the hoe in slot 0 takes X twice, once
            // to show it and once to confirm, and brings money from 80 back to 100, so the hoe
            // sells for 20.
            Key(KeyCode.PageDown, 0.1f);
            Select("MainInventoryDisplay", 0);
            Key(KeyCode.X, 0.1f);
            Key(KeyCode.X);
            Assert.Equal(100, Game.GetMoney());
            Assert.Equal("", Slot(Main, 0));
            Assert.Equal(1, Stock.GetQuantity("WeaponHoe"));

            Key(KeyCode.I);
            Assert.False(Object.FindObjectOfType<Vendor>().isOpen);
            Assert.False(Named("VendorInventoryDisplay").activeSelf);

            // with a second shop in the level, the one opened is the one shown
            Inventory secondStock = new GameObject("SecondStock").AddComponent<Inventory>();
            secondStock.Content = new InventoryItem[Scenes.VendorInventorySize];
            secondStock.Content[0] = Item("BlueFeather");
            Vendor second = new GameObject("SecondShop").AddComponent<Vendor>();
            second.vendorInventory = secondStock;
            second.mainInventory = Main;
            second.vendorInventoryDisplay = Named("VendorInventoryDisplay").GetComponent<VendorDisplay>();
            // The second shop is opened by a call, not by interaction, and shares the main
            // inventory and the display. Closing it and interacting with "Shop" must point the
            // display back at the first stock.
            second.OpenVendor();
            Host.Run(0.5f);
            Assert.True(second.isOpen);
            Assert.Same(secondStock, Screen.CurrentlySelectedInventorySlot.ParentInventoryDisplay.TargetInventory);
            Key(KeyCode.I);
            Interact("Shop", 0.5f);
            Assert.Same(Stock, Screen.CurrentlySelectedInventorySlot.ParentInventoryDisplay.TargetInventory);
        }

        [Fact]
        public void TooLittleMoneyNoRoomAndAnUnsellableItemEachWarnAndChangeNothing()
        {
            Village(("HolyMatch", 1));
            // 9 is below the potion's list price of 10 seen in the test above.
            Game.SetMoney(9);
            Interact("Shop", 0.5f);

            Key(KeyCode.X);
            Assert.True(Shown("warningNoMoney"));
            Assert.False(Screen.infoPanel.activeSelf);

            Game.SetMoney(100);
            // Slot 0 holds the HolyMatch, and slots 1 onward are filled with hoes, so there is no
            // free slot for a purchase.
            for (int i = 1; i < Main.Content.Length; i++) Main.Content[i] = Item("WeaponHoe");
            Key(KeyCode.X);
            Assert.True(Shown("warningNoInventorySpace"));
            Assert.False(Screen.infoPanel.activeSelf);

            Key(KeyCode.PageDown, 0.1f);
            Select("MainInventoryDisplay", 0);
            Key(KeyCode.X);
            Assert.True(Shown("warningCantSell"));
            Assert.False(Screen.infoPanel.activeSelf);

            // Nothing changed: money is still the 100 set above, the HolyMatch is still in slot 0,
            // and the vendor still has 5 potions.
            Assert.Equal(100, Game.GetMoney());
            Assert.Equal("HolyMatch 1", Slot(Main, 0));
            Assert.Equal("ManaPotion 5", Slot(Stock, 0));
            // The warnings are gone after 2 s.
            Host.Run(2f);
            Assert.False(Shown("warningNoMoney"));
            Assert.False(Shown("warningCantSell"));
        }

        [Fact]
        public void TheActionKeyOnAnEmptySlotOrWithNoSlotSelectedDoesNothing()
        {
            Village();
            Game.SetMoney(100);
            Interact("Shop", 0.5f);
            Key(KeyCode.PageDown, 0.1f);
            // Slot 3 is empty, so X must not show the warning for an item that can't be sold.
            Select("MainInventoryDisplay", 3);
            Key(KeyCode.X);
            Assert.False(Shown("warningCantSell"));

            // ArrowNext is selected rather than a slot, so X must open no info panel and log no
            // exception.
            EventSystem.current.SetSelectedGameObject(Named("ArrowNext"));
            Key(KeyCode.X);
            Assert.False(Screen.infoPanel.activeSelf);
            Assert.DoesNotContain(Host.Log, line => line.Contains("Exception"));
        }
    }
}
