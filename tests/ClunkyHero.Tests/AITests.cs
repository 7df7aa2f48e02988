/*
 * Scenario checks for the enemy AI in the Village scene. Each test builds on FlowTest's helpers:
 * it loads the scene, finds objects by name, places the hero, fires a touch and runs the host for
 * a span. It then compares the AIBrain's current state name, speed multipliers, animator flags,
 * weapon states, health or the save manager's record. StateOf gives null while a brain has no
 * current state.
 */
using System.Linq;
using ClunkyHero.Example;
using MoreMountains.CorgiEngine;
using MoreMountains.Tools;
using UnityEngine;
using Xunit;

namespace ClunkyHero.Tests
{
    public class AITests : FlowTest
    {
        static string StateOf(GameObject enemy) => enemy.GetComponent<AIBrain>().CurrentState?.StateName;

        [Fact]
        public void TheTrollFightsAfterHisConversationChasesTheHeroAndStaysBeaten()
        {
            Load("Village");
            GameObject troll = Named("SkinnyTroll");
            Health health = troll.GetComponent<Health>();
            Animator animator = troll.GetComponentInChildren<Animator>();
            // With the hero at x = 6 but no conversation yet, half a second must still leave the
            // troll Idle.
            Place(Hero.gameObject, 6f, 0f);
            Host.Run(0.5f);
            Assert.Equal("Idle", StateOf(troll));

            // Touching the talk zone is what starts the fight, and within that same half second
            // the brain is already in Chase.
            Touch("SkinnyTrollTalk", true, 0.5f);
            Assert.Equal("Chase", StateOf(troll));
            Assert.InRange(troll.transform.position.x, 7.5f, 9.9f);
            Host.Run(1f);
            // One second of chasing brings him to within 0.85 to 1 unit of the hero at x = 6, on
            // the hero's right.
            Assert.InRange(troll.transform.position.x, 6.85f, 7f);
            Assert.True(animator.GetBool("Running"));
            Assert.True(animator.GetBool("Alert"));
            // Chase runs at 1.3 times normal speed, and leaving it must bring the multiplier back
            // to 1, as checked below.
            Assert.Equal(1.3f, troll.GetComponent<CharacterHorizontalMovement>().MovementSpeedMultiplier);

            // too far: back to idle, every chase action left (the reported OnExitState fault kept them in progress)
            Place(Hero.gameObject, -20f, 0f);
            Host.Run(0.2f);
            Assert.Equal("Idle", StateOf(troll));
            Assert.False(animator.GetBool("Running"));
            Assert.False(animator.GetBool("Alert"));
            Assert.Equal(1f, troll.GetComponent<CharacterHorizontalMovement>().MovementSpeedMultiplier);
            Assert.False(troll.GetComponent<AIActionRunTowardsTarget>().ActionInProgress);
            Assert.All(troll.GetComponents<AIActionChangeAnimatorParameter>().Where(a => a.SetTrue), a => Assert.False(a.ActionInProgress));
            // Once he has stopped, the troll must stay put: over 0.3 s his x may not change at
            // three decimal places.
            float x = troll.transform.position.x;
            Host.Run(0.3f);
            Assert.Equal(x, troll.transform.position.x, 3);

            // After this hit, the save manager's Village record must flag entry 1 of
            // NonRespawningEnemies, which is what keeps him beaten; First throws if no Village
            // record exists.
            health.Damage(30, Hero.gameObject, 0f, 0f);
            Host.Step();
            Assert.True(Object.FindObjectOfType<ClunkyHeroSaveManager>().Scenes.First(s => s.SceneName == "Village").NonRespawningEnemies[1]);
        }

        [Fact]
        public void TheFightingTrollHurtsTheHeroOnTouchToDeathAndTheGameOverMenu()
        {
            Load("Village");
            Health health = Hero.GetComponent<Health>();
            Touch("SkinnyTroll", true, 1f);
            // Before the conversation, a full second of contact costs nothing.
            Assert.Equal(100f, health.CurrentHealth);
            Touch("SkinnyTrollTalk", true, 0.3f);
            // Once the talk has started the fight, 0.3 s of contact costs 10 health.
            Assert.Equal(90f, health.CurrentHealth);
            Host.Run(7f);
            Assert.Equal(0f, health.CurrentHealth);
            // Seven more seconds must drain the rest to 0 and bring up the game-over panel.
            Assert.True(Named("GameOverPanel").activeSelf);
        }

        [Fact]
        public void TheBatFliesTowardsTheHeroSlowlyAndFasterWhileItSpits()
        {
            Load("Village");
            Transform bat = Named("FatBat").transform;
            // The hero is far to the right at the bat's own height, so only the bat's drift along
            // x is measured.
            Place(Hero.gameObject, 20f, bat.position.y);
            float x = bat.position.x;
            Host.Run(1f);
            Assert.InRange(bat.position.x - x, 1.9f, 2.1f); // half its fly speed of 4
            Place(Hero.gameObject, bat.position.x + 5f, bat.position.y);
            x = bat.position.x;
            // Five units away puts the bat in its spit state at 1.5 × 4 = 6 units a second, so
            // about 3 units in half a second.
            Host.Run(0.5f);
            Assert.InRange(bat.position.x - x, 2.8f, 3.1f); // one and a half times it
        }

        [Fact]
        public void TheBatSpitsWithItsSecondWeaponAndScreechesWithItsThird()
        {
            Load("Village");
            GameObject bat = Named("FatBat");
            var fly = bat.GetComponent<CharacterFly>();
            Weapon spit = bat.GetComponent<CharacterHandleSecondaryWeapon>().CurrentWeapon;
            Weapon screech = bat.GetComponent<CharacterHandleThirdWeapon>().CurrentWeapon;
            // From the origin the hero is out of both attack ranges, so the bat only hovers at
            // half speed.
            Place(Hero.gameObject, 0f, 0f);
            Host.Run(0.2f);
            Assert.Equal("Hover", StateOf(bat));
            Assert.Equal(0.5f, fly.MovementSpeedMultiplier);

            // the distance counts in both directions: 4 up and under 2 across is over 4
            Place(Hero.gameObject, -8f, 8f);
            Host.Run(0.1f);
            Assert.Equal("Spit", StateOf(bat));
            Assert.Equal(1.5f, fly.MovementSpeedMultiplier);
            // Spit fires only the second weapon; the third stays idle until the hero comes within
            // about a unit.
            Assert.NotEqual(Weapon.WeaponStates.WeaponIdle, spit.WeaponState.CurrentState);
            Assert.Equal(Weapon.WeaponStates.WeaponIdle, screech.WeaponState.CurrentState);

            // One unit away is near enough for Screech, which fires the third weapon.
            Place(Hero.gameObject, bat.transform.position.x + 1f, bat.transform.position.y);
            Host.Run(0.1f);
            Assert.Equal("Screech", StateOf(bat));
            Assert.NotEqual(Weapon.WeaponStates.WeaponIdle, screech.WeaponState.CurrentState);

            // without a target no distance test holds, not even "farther than"
            bat.GetComponent<AIBrain>().Target = null;
            Host.Run(0.1f);
            Assert.Equal("Screech", StateOf(bat));
        }
    }
}
