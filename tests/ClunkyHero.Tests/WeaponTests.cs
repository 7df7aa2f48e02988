/*
 * Checks weapons and mana in the Village and Tower scenes: equipping from the inventory, melee
 * damage and knockback, mana-paid skills and enemy fire. One helper counts live projectiles by
 * name prefix, and another runs the pick-up-and-use sequence. Health and Mana are read right after
 * each trigger or press to trace what each hit or skill cost.
 */
using System.Linq;
using ClunkyHero.Example;
using MoreMountains.CorgiEngine;
using MoreMountains.InventoryEngine;
using MoreMountains.Tools;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace ClunkyHero.Tests
{
    public class WeaponTests : GameTest
    {
        /// <summary>
        /// Mana component of the hero in the current scene.
        /// </summary>
        static Mana HeroMana => Hero.GetComponent<Mana>();

        /// <summary>
        /// FindObjectsOfType returns only active objects, so pooled projectiles that are switched
        /// off are not counted.
        /// </summary>
        static int Active(string prefix) => Object.FindObjectsOfType<Projectile>().Count(p => p.name.StartsWith(prefix));

        /// In the level, picks up its weapon item, opens the inventory (slot 0 gets selected) and uses it.
        static void UseTheWeaponItem(string level)
        {
            Load(level, 1f);
            Touch("WeaponItem");
            Host.PressKey(KeyCode.I);
            Host.Run(0.5f);
            Host.PressKey(KeyCode.Space);
            Host.Run(0.1f);
        }

        [Fact]
        public void UsingAWeaponItemEquipsItOnEveryHandlerAndGivesTheOldOneBack()
        {
            UseTheWeaponItem("Village");
            Inventory inventory = GameObject.FindWithTag("MainInventory").GetComponent<Inventory>();

            // The main, up and down handlers each get their own hoe variant.
            Assert.Equal("WeaponHoe", Hero.GetComponent<CharacterHandleWeaponClunky>().CurrentWeapon.WeaponName);
            Assert.Equal("WeaponHoeUp", Hero.GetComponent<CharacterHandleWeaponUp>().CurrentWeapon.WeaponName);
            Assert.Equal("WeaponHoeDown", Hero.GetComponent<CharacterHandleWeaponDown>().CurrentWeapon.WeaponName);
            Assert.Equal("WeaponHoe", Hero.GetComponent<SwitchWeapon>().weaponName);
            Assert.True(GameObject.Find("GoldenHoe") != null);
            Assert.Null(GameObject.Find("Broom"));
            Assert.Equal("HoeSprite", GameObject.Find("WeaponDisplay").GetComponent<Image>().sprite.name);
            // The hoe left the inventory and the broom it replaced is back, a single one.
            Assert.Equal(0, inventory.GetQuantity("WeaponHoe"));
            Assert.Equal(1, inventory.GetQuantity("WeaponBroom"));
        }

        [Fact]
        public void TheMeleeAttackHurtsWithItsMultiplierAndKnocksBack()
        {
            Load("Village", 1f);
            GameObject enemy = GameObject.Find("Enemy");
            enemy.transform.position = new Vector3(1f, 0f, 0f);
            Health enemyHealth = enemy.GetComponent<Health>();
            ClunkyDamageOnTouch hands = Hero.GetComponent<CharacterHandleWeaponClunky>().CurrentWeapon.GetComponentInChildren<ClunkyDamageOnTouch>();

            Host.PressButton("Player1_Shoot");
            Host.Step();
            // Entering and then leaving the trigger makes one touch, which must take the enemy to
            // 90 and push it toward positive x.
            Host.Trigger(hands.gameObject, enemy);
            Host.Trigger(hands.gameObject, enemy, false);
            Assert.Equal(90f, enemyHealth.CurrentHealth);
            Assert.True(enemy.GetComponent<CorgiController>().Speed.x > 0f);

            // the salty pretzel doubles it; a hit on the weak spot hurts the enemy itself
            Host.Run(1.5f);
            Inventory inventory = GameObject.FindWithTag("MainInventory").GetComponent<Inventory>();
            inventory.AddItem(Scenes.Items["SaltyPretzel"], 1);
            // The index comes from the first slot holding the pretzel, and UseItem must report
            // success.
            Assert.True(inventory.UseItem(inventory.InventoryContains("SaltyPretzel")[0]));
            Host.PressButton("Player1_Shoot");
            Host.Step();
            Host.Trigger(hands.gameObject, GameObject.Find("EnemyWeakSpot"));
            // The weak-spot hit takes the enemy from 90 to 70, a 20-point hit.
            Assert.Equal(70f, enemyHealth.CurrentHealth);
        }

        [Fact]
        public void ManaSkillsFireOnlyWithEnoughManaAndSpendIt()
        {
            Load("Village", 1f);
            Hero.GetComponent<CharacterHandleSecondaryWeaponClunky>().AbilityPermitted = true;
            Hero.GetComponent<CharacterHandleTertiaryWeaponClunky>().AbilityPermitted = true;

            Host.PressButton("Player1_SecondaryShoot");
            Host.Run(0.1f);
            Assert.Equal(1, Active("ArmpitShot"));
            // The armpit shot costs 10, and the HUD fill of 0.9 shows 90 out of a 100 maximum.
            Assert.Equal(90f, HeroMana.CurrentMana);
            Assert.Equal(0.9f, GameObject.Find("HudBars").GetComponent<HudBarsMaxAdapter>().ManaFront.fillAmount, 3);
            Host.Run(1.5f);
            Host.PressButton("Player1_TertiaryShoot");
            Host.Run(0.1f);
            Assert.Equal(1, Active("BlastAttack"));
            // The blast costs 30 more, taking mana from 90 to 60.
            Assert.Equal(60f, HeroMana.CurrentMana);

            // 60 minus 55 leaves 5, below both costs, so neither press below may spend anything
            // and mana stays 5.
            HeroMana.ManaConsumed(55f);
            Host.Run(1.5f);
            Host.PressButton("Player1_SecondaryShoot");
            Host.Run(0.1f);
            Host.PressButton("Player1_TertiaryShoot");
            Host.Run(0.1f);
            Assert.Equal(5f, HeroMana.CurrentMana);
        }

        [Fact]
        public void TheStaffStrikesWithTheHerosMana()
        {
            UseTheWeaponItem("Tower");
            Host.PressKey(KeyCode.I);
            Host.Run(0.5f);
            Host.PressButton("Player1_Shoot");
            Host.Run(0.1f);
            Assert.Equal(90f, HeroMana.CurrentMana);
        }

        [Fact]
        public void TheEnemyShootsTheHeroItSeesFromARandomPointWithTheDamageItsChangerSets()
        {
            Load("Village", 1f);
            GameObject enemy = GameObject.Find("Enemy");
            enemy.transform.position = new Vector3(10f, 0f, 0f);
            // The hero stands 4 units right of the enemy, and exactly one enemy bullet must exist
            // after 0.1 s.
            Hero.transform.position = new Vector3(14f, 0f, 0f);
            Host.Run(0.1f);
            Projectile bullet = Object.FindObjectsOfType<Projectile>().Single(p => p.name.StartsWith("EnemyBullet"));
            // The bullet must start within about 2 units either side of the enemy's x of 10.
            Assert.InRange(bullet.transform.position.x, 7.9f, 12.1f);
            Assert.Equal(5, bullet.GetComponent<ClunkyDamageOnTouch>().DamageCaused);

            Host.Trigger(bullet.gameObject, Hero);
            // A bullet damage of 5 takes the hero from 100 to 95.
            Assert.Equal(95f, Hero.GetComponent<Health>().CurrentHealth);

            // a pool that may not grow: with all its bullets in flight the changer has none to stamp
            enemy.GetComponentInChildren<MMSimpleObjectPooler>().PoolCanExpand = false;
            // Three seconds of firing must leave exactly 3 bullets live and log no exception.
            Host.Run(3f);
            Assert.Equal(3, Active("EnemyBullet"));
            Assert.DoesNotContain(Host.Log, l => l.StartsWith("[exception]"));
        }
    }
}
