/*
 * Tests the timed consumables. Each one is added to the main inventory and used, its stat change
 * and HUD icon are checked while it runs, and everything is expected back to normal once its time
 * is up. Further tests follow a running effect into the next scene, hide the hero from an enemy
 * with the invisibility potion, check that an ended effect stays ended after a load, and restart a
 * timer by using the item again. HUD icons are read by reflection over the switcher's public
 * GameObject fields.
 */
using System.Linq;
using ClunkyHero.Example;
using MoreMountains.CorgiEngine;
using MoreMountains.InventoryEngine;
using UnityEngine;
using Xunit;

namespace ClunkyHero.Tests
{
    public class ConsumableTests : GameTest
    {
        /// <summary>
        /// The ten consumables of the first test; their icons are all expected on the HUD at once.
        /// </summary>
        static readonly string[] Consumables =
        {
            "FartingCider", "PsyloShroom", "SaltyPretzel", "MagicBaguette", "UnauthorizedPotion",
            "BlueFeather", "WickedLantern", "BronzeSpoon", "SpellBook", "BloodyKnife",
        };

        static Health HeroHealth => Hero.GetComponent<Health>();
        /// <summary>
        /// Found by object name on each access, so it still works after a scene load.
        /// </summary>
        static TemporaryEffectsSwitcher Hud => GameObject.Find("TemporaryEffects").GetComponent<TemporaryEffectsSwitcher>();

        /// Puts the item in the hero's inventory and uses it there, as the inventory screen's Use does.
        static void Use(string id)
        {
            // UseItem gets the first index InventoryContains reports; the assert fails the test if
            // the item could not be used.
            Inventory inventory = GameObject.FindWithTag("MainInventory").GetComponent<Inventory>();
            inventory.AddItem(Scenes.Items[id], 1);
            Assert.True(inventory.UseItem(inventory.InventoryContains(id)[0]));
        }

        /// <summary>
        /// Collects activeSelf from every public GameObject field of the switcher, so each exposed
        /// icon is checked without naming it; a null field would throw here.
        /// </summary>
        static bool[] Icons(TemporaryEffectsSwitcher hud) => typeof(TemporaryEffectsSwitcher).GetFields()
            .Where(f => f.FieldType == typeof(GameObject)).Select(f => ((GameObject)f.GetValue(hud)).activeSelf).ToArray();

        [Fact]
        public void EachConsumableShowsOnTheHudAndEndsAfterItsTime()
        {
            Load("Village", 1f);
            // Gravity read before any effect, the value it must return to.
            float gravity = Hero.GetComponent<CorgiController>().Parameters.Gravity;
            Assert.False(Hud.SpellBookTimer.gameObject.activeInHierarchy);
            // the first through the inventory screen: open it (slot 0 gets selected), Use
            GameObject.FindWithTag("MainInventory").GetComponent<Inventory>().AddItem(Scenes.Items["MagicBaguette"], 1);
            Host.PressKey(KeyCode.I);
            Host.Run(0.5f);
            Host.PressKey(KeyCode.Space);
            Host.Run(0.1f);
            Host.PressKey(KeyCode.I);
            Host.Run(0.5f);
            // The baguette makes the hero invulnerable.
            Assert.True(HeroHealth.Invulnerable);
            // The others go straight through Use, without the screen.
            foreach (string id in Consumables.Where(c => c != "MagicBaguette")) Use(id);
            Host.Run(1f);

            Assert.All(Icons(Hud), Assert.True);
            Assert.True(HeroHealth.Invulnerable);
            // Values while active: walk 7 instead of 4.5, gravity -10, melee multiplier 3, upward
            // attack 2, projectile damage 20 instead of the normal 15.
            Assert.Equal(7f, Hero.GetComponent<CharacterHorizontalMovement>().WalkSpeed);
            Assert.Equal(-10f, Hero.GetComponent<CorgiController>().Parameters.Gravity);
            Assert.Equal(3f, Hero.GetComponent<CharacterHandleWeaponClunky>().CurrentWeapon.GetComponentInChildren<ClunkyDamageOnTouch>().DamageMultiplier);
            Assert.Equal(2f, Hero.GetComponent<CharacterHandleWeaponUp>().CurrentWeapon.GetComponentInChildren<ClunkyDamageOnTouch>().DamageMultiplier);
            Assert.Equal(20, Hero.GetComponent<CharacterHandleSecondaryWeaponClunky>().CurrentWeapon.GetComponent<ProjectileManaWeapon>()._damage);
            // The spell book's timer fill lies between 0.85 and 0.95, a countdown from 1 early in
            // its run.
            Assert.InRange(Hud.SpellBookTimer.fillAmount, 0.85f, 0.95f);
            Assert.True(Hud.SpellBookTimer.gameObject.activeInHierarchy);

            // 60 seconds outlasts every effect.
            Host.Run(60f);
            Assert.All(Icons(Hud), Assert.False);
            Assert.False(Hud.SpellBookTimer.gameObject.activeInHierarchy);
            Assert.False(HeroHealth.Invulnerable);
            Assert.Equal(4.5f, Hero.GetComponent<CharacterHorizontalMovement>().WalkSpeed);
            Assert.Equal(gravity, Hero.GetComponent<CorgiController>().Parameters.Gravity);
            Assert.Equal(15, Hero.GetComponent<CharacterHandleSecondaryWeaponClunky>().CurrentWeapon.GetComponent<ProjectileManaWeapon>()._damage);
        }

        [Fact]
        public void AnEffectStillRunningGoesOnInTheNextScene()
        {
            Load("Village", 1f);
            Use("MagicBaguette");
            Use("BlueFeather");
            // Counting the one-second load, the baguette has run about 11 seconds and its fill is
            // expected near 0.6. No error or exception may be logged across the scene change.
            Host.Run(10f);
            Load("Tower", 1f);
            Assert.True(HeroHealth.Invulnerable);
            Assert.Equal(7f, Hero.GetComponent<CharacterHorizontalMovement>().WalkSpeed);
            Assert.True(Hud.MagicBaguetteUI.activeSelf);
            Assert.InRange(Hud.MagicBaguetteTimer.fillAmount, 0.55f, 0.65f);
            Host.Run(20f);
            Assert.False(HeroHealth.Invulnerable);
            Assert.False(Hud.MagicBaguetteUI.activeSelf);
            Assert.DoesNotContain(Host.Log, l => l.StartsWith("[error]") || l.StartsWith("[exception]"));
        }

        [Fact]
        public void TheEnemyDoesNotSeeTheHeroWhileTheInvisibilityPotionRuns()
        {
            Load("Village", 1f);
            Transform enemy = Named("Enemy").transform;
            Use("UnauthorizedPotion");
            // Three units from the enemy: for 19 seconds it fires nothing, and 1.5 seconds later,
            // with the potion over, its first bullet is active.
            Hero.transform.position = enemy.position + new Vector3(3f, 0f, 0f);
            Host.Run(19f);
            Assert.False(Named("EnemyBullet-0").activeSelf);
            Host.Run(1.5f);
            Assert.True(Named("EnemyBullet-0").activeSelf);
        }

        [Fact]
        public void ALanternThatHasEndedIsNotRenewedByTheNextScene()
        {
            Load("Village", 1f);
            Use("WickedLantern");
            // The lantern takes 25 of the hero's 100 health and makes him invulnerable, which is
            // over within 16 seconds.
            Assert.Equal(75f, HeroHealth.CurrentHealth);
            Assert.True(HeroHealth.Invulnerable);
            Host.Run(16f);
            Assert.False(HeroHealth.Invulnerable);
            Load("Tower", 1f);
            Assert.False(HeroHealth.Invulnerable);
        }

        [Fact]
        public void AnEffectPickedAgainWhileItRunsLastsItsFullTimeAgain()
        {
            Load("Village", 1f);
            Use("MagicBaguette");
            Host.Run(20f);
            // Used again at 20 seconds, the baguette is still on at 40 and off at 51, so the
            // second use restarted the full time rather than adding to what was left.
            Use("MagicBaguette");
            Host.Run(20f);
            Assert.True(HeroHealth.Invulnerable);
            Assert.True(Hud.MagicBaguetteUI.activeSelf);
            Host.Run(11f);
            Assert.False(HeroHealth.Invulnerable);
        }
    }
}
