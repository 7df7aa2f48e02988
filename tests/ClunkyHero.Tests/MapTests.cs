/*
 * Tests the map items and the two map views: the world map panel inside the inventory and the
 * in-game map shown while M is held. Unlocking works through Dialogue System Lua variables named
 * after each area's map. The in-game map shows the current area's map only when the variable for
 * that area is set, and it shows MapUnavailable otherwise.
 */
using ClunkyHero.Example;
using MoreMountains.InventoryEngine;
using PixelCrushers.DialogueSystem;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace ClunkyHero.Tests
{
    public class MapTests : GameTest
    {
        static Transform InGameMap => Named("CanvasInGameMap").transform;
        /// <summary>
        /// Uses activeInHierarchy, so a child counts as hidden when any of its parents is inactive.
        /// </summary>
        static bool Shown(Transform parent, string child) => parent.Find(child).gameObject.activeInHierarchy;

        /// Opens the inventory (I), uses the item of the first slot (Space), runs a little.
        static void UseFirstItem()
        {
            Host.PressKey(KeyCode.I); Host.Run(0.5f);
            Host.PressKey(KeyCode.Space); Host.Run(0.3f);
        }

        static void HoldMapKey(float seconds)
        {
            // Leaves M held down. Each caller releases it with SetKey(M, false) when the test
            // needs that.
            Host.SetKey(KeyCode.M, true); Host.Run(seconds);
        }

        [Fact]
        public void AnAreaMapUnlocksTheInGameMapAndTheWorldMapPlacesTheHero()
        {
            Load("Village");
            Touch("MapItem");
            UseFirstItem();
            // Using the map item sets the area's Lua variable and shows the unlock message.
            Assert.True(DialogueLua.GetVariable("VillageMap").asBool);
            Assert.Equal("You have unlocked the VillageMap", GameObject.Find("WarningMapUnlocked").GetComponentInChildren<Text>().text);

            // the world map panel of the inventory: the hero's marker on the village, only the village revealed
            Host.PressKey(KeyCode.Alpha3); Host.Run(1f);
            Transform world = Named("WorldMap").transform;
            Assert.True(world.gameObject.activeInHierarchy);
            // RufusPos is the hero's marker, and (110, 33, 0) is its expected place over the
            // village.
            Assert.Equal(new Vector3(110, 33, 0), world.Find("RufusPos").localPosition);
            Assert.True(Shown(world, "Village"));
            Assert.False(Shown(world, "Tower"));
            Assert.True(Shown(world.parent, "Map_Village"));

            // the inventory closed, holding M shows the village's map until M is let go
            Host.PressKey(KeyCode.I); Host.Run(0.5f);
            HoldMapKey(0.6f);
            Assert.True(Shown(InGameMap, "Map_Village"));
            Assert.False(Shown(InGameMap, "MapUnavailable"));
            Host.SetKey(KeyCode.M, false); Host.Run(0.6f);
            Assert.False(InGameMap.gameObject.activeInHierarchy);
            // Releasing M hides the canvas and also deactivates the area map inside it, so the
            // next showing starts from a clean state.
            Assert.False(InGameMap.Find("Map_Village").gameObject.activeSelf);
        }

        [Fact]
        public void AfterTheMapsMessageTheUsedSlotIsSelectedAgainThoughTheArrowsWereClickedAndTheScreenClosed()
        {
            Load("Village");
            Touch("MapItem");
            UseFirstItem();
            Click("ArrowNext", 1f);
            Host.PressKey(KeyCode.I); Host.Run(2f);
            Assert.DoesNotContain(Host.Log, line => line.Contains("Exception"));
            // The selection comes back to the used slot even after the slider moved and the screen
            // closed during the message.
            Assert.Equal(Named("MainInventoryDisplay/Slot0"), EventSystem.current.currentSelectedGameObject);
        }

        [Fact]
        public void WithoutTheAreasMapTheInGameMapSaysUnavailable()
        {
            Load("PrettyForest_01");
            // Only the village's map is unlocked, so the forest area shows MapUnavailable and the
            // village map stays hidden.
            DialogueLua.SetVariable("VillageMap", true);
            HoldMapKey(0.6f);
            Assert.True(Shown(InGameMap, "MapUnavailable"));
            Assert.False(Shown(InGameMap, "Map_Village"));
            Assert.False(Shown(InGameMap, "Map_PrettyForest01"));

            // the held key does nothing while the inventory is open
            Host.SetKey(KeyCode.M, false); Host.Run(0.6f);
            DialogueLua.SetVariable("PrettyForest01Map", true);
            Host.PressKey(KeyCode.I); Host.Run(0.5f);
            HoldMapKey(0.6f);
            // The forest's map is now unlocked, yet holding M while the inventory is open does not
            // show the canvas.
            Assert.False(InGameMap.gameObject.activeInHierarchy);
        }

        [Fact]
        public void ATreasureMapShowsItsTreasureAndStaysInTheInventory()
        {
            Load("Village");
            Inventory.FindInventory("MainInventory").AddItem(Scenes.Items["TreasureMapWeaponGold"], 1);
            UseFirstItem();
            Transform treasures = Named("TreasuresMaps").transform;
            Assert.True(treasures.Find("TreasureWeaponGold/TreasureWeaponGoldPanel").gameObject.activeInHierarchy);
            Assert.False(treasures.Find("TreasureWeaponCool/TreasureWeaponCoolPanel").gameObject.activeSelf);
            // Using a treasure map shows only its own panel and does not use up the item.
            Assert.Equal(1, Inventory.FindInventory("MainInventory").GetQuantity("TreasureMapWeaponGold"));
        }
    }
}
