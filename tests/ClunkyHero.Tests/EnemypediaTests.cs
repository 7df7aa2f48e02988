/*
 * Tests the enemypedia cards against the kill counters kept in Dialogue System Lua variables. A
 * boss card unlocks on its first kill, while an ordinary enemy unlocks only at ten kills. OpenOn
 * goes through the pause menu and selects the enemy's image, and then the card's sprite, title and
 * description are read.
 */
using ClunkyHero.Example;
using MoreMountains.CorgiEngine;
using PixelCrushers.DialogueSystem;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace ClunkyHero.Tests
{
    public class EnemypediaTests : GameTest
    {
        /// <summary>
        /// 1000 damage is expected to kill any enemy here in one hit; the hero is passed as the
        /// source.
        /// </summary>
        static void Kill(string enemy) => GameObject.Find(enemy).GetComponent<Health>().Damage(1000f, Hero, 0f, 0f);

        /// Pauses, opens the enemypedia from the pause screen and selects the enemy's slot; returns the card.
        static Enemypedia OpenOn(string enemy)
        {
            Host.PressButton("Player1_Pause"); Host.Run(0.2f);
            Click("EnemypediaOpenButton", 0.5f);
            // Selecting the image object fills the card; its name is Img followed by the enemy
            // name.
            EventSystem.current.SetSelectedGameObject(Named("Img" + enemy));
            return Object.FindObjectOfType<Enemypedia>();
        }

        [Fact]
        public void KillingTheBossOnceUnlocksItsCardWithItsTitleAndDescription()
        {
            // Terms are added before loading so the card has a known English title and description
            // to show.
            I2.Loc.LocalizationManager.AddTerm("zz_card04title", "en", "Big Spitting Head");
            I2.Loc.LocalizationManager.AddTerm("zz_card04description", "en", "It spits.");
            Load("Village");
            Kill("BigSpittingHead");
            // One kill sets the boss counter achievement.04 to 1.
            Assert.Equal(1, DialogueLua.GetVariable("achievement.04").asInt);

            Enemypedia pedia = OpenOn("BigSpittingHead");
            Assert.Same(pedia.BigSpittingHead, pedia.ImgBigSpittingHead.sprite);
            Assert.Same(pedia.BigSpittingHead, pedia.CardImage.sprite);
            Assert.Equal("Big Spitting Head", pedia.CardTitle.text);
            Assert.Equal("It spits.", pedia.CardDescription.text);
            Assert.Same(pedia.LockedImage, pedia.ImgTimmy.sprite);
        }

        [Fact]
        public void AnEnemyStaysLockedUntilItsTenthKill()
        {
            Load("Village");
            // The counter starts at 8, so this kill makes 9 and the bee stays locked: locked
            // image, empty card sprite, empty title.
            DialogueLua.SetVariable("achievement.01", 8);
            Kill("DrunkenBee");
            Enemypedia pedia = OpenOn("DrunkenBee");
            Assert.Same(pedia.LockedImage, pedia.ImgDrunkenBee.sprite);
            Assert.Same(pedia.EmptySprite, pedia.CardImage.sprite);
            Assert.Equal("", pedia.CardTitle.text);

            // back in the level (its enemies are there again), the tenth kill unlocks the card
            Click("ResumeButton");
            Load("Village");
            Kill("DrunkenBee");
            // The second kill brings the counter to 10 and the card shows the bee.
            Assert.Equal(10, DialogueLua.GetVariable("achievement.01").asInt);
            pedia = OpenOn("DrunkenBee");
            Assert.Same(pedia.DrunkenBee, pedia.ImgDrunkenBee.sprite);
            Assert.Same(pedia.DrunkenBee, pedia.CardImage.sprite);
        }
    }
}
