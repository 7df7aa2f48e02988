/*
 * Checks the village door and chest through the interact helper and the save manager's per-scene
 * flags. The door opens only after the key pickup has put a HolyMatch in the inventory, and it
 * uses that match up. The chest drops its three coins once, and an opened chest stays empty after
 * saving and continuing from the main menu.
 */
using System.Linq;
using MoreMountains.CorgiEngine;
using MoreMountains.Tools;
using UnityEngine;
using Xunit;

namespace ClunkyHero.Tests
{
    public class DoorChestTests : GameTest
    {
        /// <summary>
        /// The save manager's record for Village; index 0 of Doors and Chests is the door and chest
        /// tested here.
        /// </summary>
        static ClunkyHeroScene Village => MMPersistentSingleton<ClunkyHeroSaveManager>.Instance.Scenes.First(s => s.SceneName == "Village");

        [Fact]
        public void TheDoorOpensOnlyWithItsKeyAndUsesItUp()
        {
            Load("Village", 1f);
            Interact("DoorLock");
            Assert.NotNull(GameObject.Find("DoorBlocker"));
            Assert.False(Village.Doors[0]);

            // Picking up the key object adds one HolyMatch.
            Host.Trigger(Hero, GameObject.Find("Key"));
            Assert.Equal(1, MainInventory.GetQuantity("HolyMatch"));
            Interact("DoorLock");
            Assert.Null(GameObject.Find("DoorBlocker"));
            Assert.Equal(0, MainInventory.GetQuantity("HolyMatch"));
            Assert.True(Village.Doors[0]);
        }

        [Fact]
        public void TheChestOpensOnceAndDropsItsLootOnce()
        {
            Load("Village", 1f);
            Interact("Chest");
            Assert.True(Village.Chests[0]);
            Assert.Equal(3, Object.FindObjectsOfType<CoinsLoot>().Length);
            // Leaving and re-entering the chest zone to interact again must not spawn more coins.
            Host.Trigger(Hero, GameObject.Find("Chest"), false);
            Interact("Chest");
            Assert.Equal(3, Object.FindObjectsOfType<CoinsLoot>().Length);
        }

        [Fact]
        public void AnOpenedChestStaysShutAfterContinue()
        {
            Load("Village", 1f);
            Interact("Chest");
            Host.PressButton("Player1_Pause");
            Host.Run(0.2f);
            // Save, go to the main menu, then Continue restores the village with the chest marked
            // open, so interacting yields no coins at all.
            Click("SaveButton");
            Click("PauseMainMenuButton", 1f);
            Click("ContinueButton", 2f);
            Assert.Equal("Village", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
            Interact("Chest");
            Assert.Empty(Object.FindObjectsOfType<CoinsLoot>());
        }
    }
}
