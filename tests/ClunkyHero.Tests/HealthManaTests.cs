/*
 * Checks how the hero's health and mana respond to inventory items and to one interaction in the
 * Village scene, and how the HUD texts and bar fills show the result. Each test loads the scene,
 * changes a stat directly or through an item, and then steps or runs the host so the HUD can
 * update before the assertions read it.
 */
using ClunkyHero.Example;
using MoreMountains.CorgiEngine;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace ClunkyHero.Tests
{
    public class HealthManaTests : GameTest
    {
        /// <summary>
        /// Finds an active scene object by name and returns the string of its Text component.
        /// GameObject.Find returns null for a missing or inactive object, so that case ends in a
        /// NullReferenceException.
        /// </summary>
        static string Hud(string text) => GameObject.Find(text).GetComponent<Text>().text;

        /// <summary>
        /// Adds one unit of the registered item, then uses the first slot holding that id and
        /// returns whether the use went through. When the use is refused, the added unit stays in
        /// the inventory, and the quantity check further down relies on that.
        /// </summary>
        static bool Use(string id)
        {
            MainInventory.AddItem(Scenes.Items[id], 1);
            return MainInventory.UseItem(MainInventory.InventoryContains(id)[0]);
        }

        [Fact]
        public void AManaPotionRefillsUpToTheMaximumAndIsKeptWhenManaIsFull()
        {
            Load("Village", 1f);
            Mana mana = Hero.GetComponent<Mana>();
            mana.ManaConsumed(70f);
            Assert.True(Use("ManaPotion"));
            Host.Step();
            // Spending 70 of 100 leaves 30, and one potion lifts that to 80, so a potion restores
            // 50.
            Assert.Equal(80f, mana.CurrentMana);
            Assert.Equal("80/100", Hud("ManaText"));
            // A fill of 80/100 is 0.8, compared to three decimal places.
            Assert.Equal(0.8f, GameObject.Find("HudBars").GetComponent<HudBarsMaxAdapter>().ManaFront.fillAmount, 3);
            Assert.True(Use("ManaPotion"));
            // 80 plus 50 would be 130, so the value is held at the maximum of 100.
            Assert.Equal(100f, mana.CurrentMana);

            Assert.False(Use("ManaPotion"));
            Assert.Equal(1, MainInventory.GetQuantity("ManaPotion"));

            // an inventory with no owner keeps it; an owner with no mana uses it up for nothing
            MainInventory.Owner = null;
            Assert.False(Use("ManaPotion"));
            MainInventory.Owner = GameObject.Find("Enemy");
            Assert.True(Use("ManaPotion"));
            Assert.DoesNotContain(Host.Log, l => l.StartsWith("[exception]"));
        }

        [Fact]
        public void MaximumUpItemsRaiseTheMaximumsAndStretchTheBars()
        {
            Load("Village", 1f);
            Assert.True(Use("MaxHealthUp"));
            Assert.True(Use("MaxManaUp"));
            Host.Step();
            HudBarsMaxAdapter bars = GameObject.Find("HudBars").GetComponent<HudBarsMaxAdapter>();
            Assert.Equal(600f, ((RectTransform)bars.HealthFrame.transform).sizeDelta.x);
            // Both maximums become 120 while the current values stay at 100, which gives the
            // 100/120 texts. The expected bar widths are 600 for the health frame and 480 for the
            // mana front.
            Assert.Equal(480f, ((RectTransform)bars.ManaFront.transform).sizeDelta.x, 3);
            Assert.Equal("100/120", Hud("HealthText"));
            Assert.Equal("100/120", Hud("ManaText"));
            Assert.Equal(100f / 120f, bars.HalthFront.fillAmount, 3);
        }

        [Fact]
        public void TheBigTitRestoresHealthAndManaAfterItsDelay()
        {
            Load("Village", 1f);
            Hero.GetComponent<Health>().Damage(40f, null, 0f, 0f);
            Hero.GetComponent<Mana>().ManaConsumed(60f);
            Host.Trigger(Hero, GameObject.Find("BigTit"));
            Host.PressButton("Player1_Interact");
            Host.Step();
            // 40 damage leaves 60. The value is unchanged on the frame right after the
            // interaction, and the full restore is expected within the next 0.3 s.
            Assert.Equal(60f, Hero.GetComponent<Health>().CurrentHealth);
            Host.Run(0.3f);
            Assert.Equal(100f, Hero.GetComponent<Health>().CurrentHealth);
            Assert.Equal(100f, Hero.GetComponent<Mana>().CurrentMana);
            Host.Run(1f);
            Assert.Equal(1f, GameObject.Find("HPandMPrestored").GetComponent<CanvasGroup>().alpha);
        }
    }
}
