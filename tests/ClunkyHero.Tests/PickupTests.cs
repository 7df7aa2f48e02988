/*
 * Tests pickups in the Village scene: coins that add money, items that go to the main inventory
 * and are listed in a picked-items HUD list, chest loot spawned from the object pooler, and farts
 * spawned from a pool by the FartingCider effect. The pool tests depend on how the pooler hands
 * out objects: a fixed number per tag, reused oldest first, each with its own timer.
 */
using System.Linq;
using ClunkyHero.Example;
using MoreMountains.CorgiEngine;
using MoreMountains.Tools;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace ClunkyHero.Tests
{
    public class PickupTests : GameTest
    {
        /// <summary>
        /// The HUD container that holds one child per picked item, in pick order.
        /// </summary>
        static Transform PickedList => GameObject.Find("ItemsPickedList").transform;

        [Fact]
        public void PickupsGoToMoneyOrTheInventoryAndShowWhatWasPicked()
        {
            Load("Village", 1f);
            int money = Money;
            Touch("Coin");
            Touch("Key");
            Touch("GenericItem");
            Touch("QuestItem");
            Host.Step();

            // The coin adds 5. The three other pickups each give one inventory item, named
            // differently from the pickup objects.
            Assert.Equal(money + 5, Money);
            Assert.Null(GameObject.Find("Coin"));
            Assert.Null(GameObject.Find("Key"));
            Assert.Equal(1, MainInventory.GetQuantity("HolyMatch"));
            Assert.Equal(1, MainInventory.GetQuantity("ManaPotion"));
            Assert.Equal(1, MainInventory.GetQuantity("MotherPendant"));
            // The list's children are in pick order, and each child shows the item's id.
            Assert.Equal(new[] { "HolyMatch", "ManaPotion", "MotherPendant" },
                PickedList.Cast<Transform>().Select(t => t.GetComponentInChildren<Text>().text));
            Host.Run(1.5f);
            Assert.Equal(1f, GameObject.Find("QuestItemCollected").GetComponent<CanvasGroup>().alpha);
            Host.Run(2f);
            // The quest item message is fully shown 1.5 s after the pickups, and the list is empty
            // again two seconds after that.
            Assert.Equal(0, PickedList.childCount);
        }

        [Fact]
        public void ChestLootJumpsOutOfThePoolsAndIsPickedUp()
        {
            Load("Village", 1f);
            int money = Money;
            Host.Trigger(Hero, GameObject.Find("Chest"));
            Host.PressButton("Player1_Interact");
            Host.Step();

            CoinsLoot[] coins = Object.FindObjectsOfType<CoinsLoot>();
            ClunkyLootPickableItem[] loot = Object.FindObjectsOfType<ClunkyLootPickableItem>();
            // Opening the chest spawns three coins plus ManaPotion and PsyloShroom loot. Each
            // piece is launched upward at a vertical speed between 0.5 and 1.
            Assert.Equal(3, coins.Length);
            Assert.Contains(loot, l => l.Item.ItemID == "ManaPotion");
            Assert.Contains(loot, l => l.Item.ItemID == "PsyloShroom");
            Assert.All(coins, c => Assert.InRange(c.GetComponent<Rigidbody2D>().velocity.y, 0.5f, 1f));
            Assert.All(loot, l => Assert.InRange(l.GetComponent<Rigidbody2D>().velocity.y, 0.5f, 1f));

            Host.Trigger(Hero, coins[0].gameObject);
            Host.Trigger(Hero, loot.First(l => l.Item.ItemID == "ManaPotion").gameObject);
            // A chest coin is worth 1, unlike the scene coin's 5, and it is deactivated rather
            // than destroyed.
            Assert.Equal(money + 1, Money);
            Assert.False(coins[0].gameObject.activeSelf);
            Assert.Equal(1, MainInventory.GetQuantity("ManaPotion"));
            Assert.Equal("ManaPotion", PickedList.GetChild(0).GetComponentInChildren<Text>().text);

            // a pool hands out its oldest object again once all are out; an unknown tag gives nothing
            ObjectPooler pooler = ObjectPooler.Instance;
            GameObject[] potions = Enumerable.Range(0, 4).Select(_ => pooler.SpawnFromPool("ManaPotion", Vector3.zero, Quaternion.identity)).ToArray();
            // The fourth spawn returns the first object, so the ManaPotion pool hands out three
            // objects before reusing one.
            Assert.Same(potions[0], potions[3]);
            Assert.Null(pooler.SpawnFromPool("Nothing", Vector3.zero, Quaternion.identity));
        }

        [Fact]
        public void FartingCiderFartsFromThePoolUntilItEnds()
        {
            Load("Village", 1f);
            MainInventory.AddItem(Scenes.Items["FartingCider"], 1);
            Assert.True(MainInventory.UseItem(0));
            // After 10.5 s the cider's effect has spawned farts and plays the Fart clip. After 60
            // s more the effect has ended and all farts are gone.
            Host.Run(10.5f);
            Assert.NotEmpty(GameObject.FindGameObjectsWithTag("Farts"));
            Assert.Equal("Fart", Object.FindObjectOfType<ClunkyTemporaryItemsEffects>().myFartsAudio.clip.name);
            Host.Run(60f);
            Assert.Empty(GameObject.FindGameObjectsWithTag("Farts"));
        }

        [Fact]
        public void EachFartGoesSevenSecondsAfterItsOwnSpawnEvenWhenThePoolHandsItOutAgain()
        {
            Load("Village", 1f);
            FartingSpawner spawner = Hero.GetComponentInChildren<FartingSpawner>();
            GameObject Spawn()
            {
                GameObject[] before = GameObject.FindGameObjectsWithTag("Farts");
                spawner.SpawnFart();
                Host.Run(1f);
                // Returns the single fart that appeared within one second of the spawn. Single
                // throws if none or more than one appeared, so each call must add exactly one
                // fart.
                return GameObject.FindGameObjectsWithTag("Farts").Except(before).Single();
            }
            GameObject first = Spawn(), second = Spawn(), third = Spawn();
            // the pool of three hands the first one out again, three seconds after its first spawn
            spawner.SpawnFart();
            // The spawns were at 0, 1 and 2 s, and the first fart was reused at 3 s, so at 8.5 s
            // the ages are 5.5, 7.5 and 6.5 s. Only the second has passed seven seconds. The first
            // is still active even though its original spawn was 8.5 s ago.
            Host.Run(5.5f);
            Assert.True(first.activeSelf);
            Assert.False(second.activeSelf);
            Assert.True(third.activeSelf);
            Host.Run(2f);
            // At 10.5 s the reused first fart is 7.5 s old and the third is 8.5 s old, so both are
            // gone.
            Assert.False(first.activeSelf);
            Assert.False(third.activeSelf);
        }
    }
}
