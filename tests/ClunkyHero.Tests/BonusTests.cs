using System;
using System.Collections.Generic;
using MoreMountains.CorgiEngine;
using MoreMountains.InventoryEngine;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using Xunit;

namespace ClunkyHero.Tests
{
    public class BonusTests : InventorySteps
    {
        /// <summary>
        /// Looked up on each access, so after a scene change it reads whichever instance exists
        /// then.
        /// </summary>
        static EnhancementInventorySystem Bonus => UnityEngine.Object.FindObjectOfType<EnhancementInventorySystem>();

        /// The selection on a bonus panel button, then Submit.
        static void Submit(Component button)
        {
            // Selecting the button first makes Submit act on it as keyboard navigation would; 0.1
            // seconds lets the handler run.
            EventSystem.current.SetSelectedGameObject(button.gameObject);
            Host.PressButton("Submit");
            Host.Run(0.1f);
        }

        /// Uses the item in the main inventory's slot index (the inventory screen is open).
        static void Use(int index)
        {
            Select("MainInventoryDisplay", index);
            Key(KeyCode.Space, 0.1f);
        }

        [Fact]
        public void ItemsUnlockBonusesAndSlotsAndAnEquippedBonusWorksOnceTheScreenCloses()
        {
            Village(("FriedFrog", 1), ("BonusSlotUnlocker", 1), ("RottenSoap", 1));
            CharacterJump jump = Hero.GetComponent<CharacterJump>();
            Key(KeyCode.I);
            // Using the frog item from slot 0 unlocks the frog bonus and consumes the item,
            // leaving that slot empty.
            Use(0);
            Assert.True(Bonus.FrogUnlocked);
            Assert.Same(Bonus.FriedFrog, Bonus.FriedFrogSlot.sprite);
            Assert.Equal("", Slot(Main, 0));

            // The previous arrow brings up the page with the bonus buttons; with no slot unlocked,
            // submitting the frog only shows its name and warns, leaving slot 1 at none.
            Click("ArrowPrev", 0.3f);
            Submit(Bonus.FriedFrogButton);
            Assert.Equal("FriedFrog", Bonus.ItemName.text);
            Assert.Equal("none", Bonus.slot1Item);
            Assert.True(Shown("warningNoBonusSlotsUnlocked"));

            Click("ArrowNext", 0.3f);
            // Indices 1 and 2 still hold the slot unlocker and the soap; afterwards one slot is
            // enabled and shown empty on the HUD, while the second panel slot stays locked.
            Use(1);
            Use(2);
            Assert.Equal(1, Bonus.numberOfSlotsEnabled);
            Assert.Same(Bonus.Empty, Bonus.HUD_Item1.sprite);
            Assert.Same(Bonus.Lock, Bonus.Panel_Item2.sprite);

            Click("ArrowPrev", 0.3f);
            Submit(Bonus.FriedFrogButton);
            Assert.Equal("FriedFrog", Bonus.slot1Item);
            Assert.Same(Bonus.FriedFrog, Bonus.HUD_Item1.sprite);
            Assert.Equal("Jump Height 125%", Bonus.Summary1.text);
            // The equipped frog's button drops to alpha 0.3; the soap then finds no free slot
            // because the only one is taken.
            Assert.Equal(0.3f, Bonus.FriedFrogSlot.color.a);
            Submit(Bonus.RottenSoapButton);
            Assert.True(Shown("warningNoBonusSlots"));
            Assert.Equal(3.3f, jump.JumpHeight);
            Key(KeyCode.I);
            Assert.Equal(4.1f, jump.JumpHeight);

            Key(KeyCode.I);
            Click("ArrowPrev", 0.3f);
            // Submitting the equipped slot unequips it: slot back to none, HUD empty, summary
            // hidden, and after the screen closes the jump is 3.3 again.
            Submit(Bonus.EquippedSlot1);
            Assert.Equal("none", Bonus.slot1Item);
            Assert.Same(Bonus.Empty, Bonus.HUD_Item1.sprite);
            Assert.False(Bonus.Summary1.gameObject.activeSelf);
            Key(KeyCode.I);
            Assert.Equal(3.3f, jump.JumpHeight);
        }

        [Fact]
        public void EachBonusChangesItsOwnStatOfTheHeroAndGivesItBackWhenRemoved()
        {
            Village();
            GameObject hero = Hero;
            // Each entry holds a reader for the stat a bonus touches, its value without the bonus
            // and its value with it. The shield reads as 0 or 1 from its active flag, and the
            // talisman is read as the sum of two mana costs, 40 falling to 32.
            var stats = new Dictionary<string, (Func<float> read, float normal, float boosted)>
            {
                { "BrunildePanties", (() => hero.GetComponent<CharacterHandleWeaponDown>().CurrentWeapon.GetComponentInChildren<ClunkyDamageOnTouch>().DamageMultiplier, 1f, 1.25f) },
                { "RottenSoap", (() => hero.GetComponent<CharacterHandleSecondaryWeaponClunky>().CurrentWeapon.GetComponent<ProjectileManaWeapon>()._damageMultiplier, 1f, 1.25f) },
                { "ExpiredBeer", (() => hero.GetComponent<CharacterDash>().DashDistance, 5f, 7f) },
                { "GrandmaBeans", (() => hero.GetComponent<CharacterDash>().DashCooldown, 2f, 1f) },
                { "FriedFrog", (() => hero.GetComponent<CharacterJump>().JumpHeight, 3.3f, 4.1f) },
                { "HeavyMetalTalisman", (() => hero.GetComponent<CharacterHandleSecondaryWeaponClunky>().ManaCost
                    + hero.GetComponent<CharacterHandleTertiaryWeaponClunky>().ManaCost, 40f, 32f) },
                { "EauDeLaMerde", (() => Named("DamagingShield").activeSelf ? 1f : 0f, 0f, 1f) },
                { "HoboCrusts", (() => hero.GetComponent<Health>().damageMultiplier, 1f, 0.8f) },
            };
            // Setting the fields directly skips the unlock steps; one slot is enough because each
            // bonus is tried alone.
            Bonus.numberOfSlotsEnabled = 1;
            foreach (var bonus in stats)
            {
                Bonus.slot1Item = bonus.Key;
                // Opening and closing the screen applies the bonus; the same pair after
                // RemoveItem(1) removes it. Each stat must be back at normal before the next bonus
                // is set.
                Key(KeyCode.I);
                Key(KeyCode.I);
                // The message names the bonus and whether it was on or off, since Assert.True
                // reports nothing else.
                Assert.True(bonus.Value.boosted == bonus.Value.read(), bonus.Key + " on");
                Bonus.RemoveItem(1);
                Key(KeyCode.I);
                Key(KeyCode.I);
                Assert.True(bonus.Value.normal == bonus.Value.read(), bonus.Key + " off");
            }

            // while the salty pretzel runs it keeps its own melee boost, and the other bonuses still apply
            Main.AddItem(Item("SaltyPretzel"), 1);
            Assert.True(Main.UseItem(Main.InventoryContains("SaltyPretzel")[0]));
            Bonus.slot1Item = "ExpiredBeer";
            Key(KeyCode.I);
            Key(KeyCode.I);
            // Both hold together: dash 7 from the beer and a melee multiplier of 2 from the
            // pretzel.
            Assert.Equal(7f, hero.GetComponent<CharacterDash>().DashDistance);
            Assert.Equal(2f, hero.GetComponent<CharacterHandleWeaponDown>().CurrentWeapon.GetComponentInChildren<ClunkyDamageOnTouch>().DamageMultiplier);
        }

        [Fact]
        public void WithTwoSlotsTheThirdStillShowsLockedInTheNextLevel()
        {
            // Two unlockers used one after the other raise the count to 2.
            Village(("BonusSlotUnlocker", 1), ("BonusSlotUnlocker", 1));
            Key(KeyCode.I);
            Use(0);
            Use(1);
            Key(KeyCode.I);
            Assert.Equal(2, Bonus.numberOfSlotsEnabled);

            Host.Trigger(Hero, Named("LevelExit"));
            // Steps until Tower is active, capped at 600 steps so a transition that never finishes
            // ends in failed asserts instead of a hang; then one second for the level to set up.
            for (int i = 0; i < 600 && SceneManager.GetActiveScene().name != "Tower"; i++) Host.Step();
            Host.Run(1f);
            Assert.Equal(2, Bonus.numberOfSlotsEnabled);
            // In the new level the second slot shows as empty, that is unlocked, while the third
            // is still drawn locked on both the panel and the HUD.
            Assert.Same(Bonus.Empty, Bonus.Panel_Item2.sprite);
            Assert.Same(Bonus.Lock, Bonus.HUD_Item3.sprite);
            Assert.Same(Bonus.Lock, Bonus.Panel_Item3.sprite);
        }
    }
}
