/*
 * Checks the underground travel map opened by talking to the mole: which station buttons show,
 * what a trip costs, when a trip is refused, and that closing the map gives the hero back.
 * TalkToTheMole sets money and Lua flags and opens the map. Choose then selects and clicks a
 * station button, and the tests call them in that order.
 */
using ClunkyHero.Example;
using MoreMountains.CorgiEngine;
using PixelCrushers.DialogueSystem;
using PixelCrushers.DialogueSystem.CorgiEngineSupport;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace ClunkyHero.Tests
{
    public class UndergroundTests : GameTest
    {
        /// <summary>
        /// Reads the Text component of the named object.
        /// </summary>
        static string TextOf(string name) => Named(name).GetComponent<Text>().text;
        /// <summary>
        /// Uses activeInHierarchy, so an object under an inactive parent counts as hidden.
        /// </summary>
        static bool Shown(string name) => Named(name).activeInHierarchy;

        /// In the level, with money and the Lua flags set, the hero walks up to the mole and presses Interact; the
        /// map has settled.
        static void TalkToTheMole(string level, int money, params string[] flags)
        {
            Load(level);
            // Money and flags are set after the load and before the mole is approached, so they
            // are in place when the map opens.
            Game.SetMoney(money);
            foreach (string flag in flags) DialogueLua.SetVariable(flag, true);
            Host.Trigger(Hero, GameObject.Find("GreedyMole"));
            Host.PressButton("Player1_Interact");
            // One second lets the map open and settle before the caller asserts.
            Host.Run(1f);
        }

        /// Selects a station's button (its price shows) and clicks it.
        static void Choose(string button)
        {
            GameObject b = Named(button);
            // Selecting the button first is what shows its price, and the step lets that update
            // before the click.
            EventSystem.current.SetSelectedGameObject(b);
            Host.Step();
            Click(button, 0f);
        }

        [Fact]
        public void TheMolesMapTakesThePayingHeroToTheStationsEntryPoint()
        {
            TalkToTheMole("Village", 120, "MolePrettyForestDiscovered");
            Assert.True(Shown("UndergroundMapPanel"));
            Assert.False(Shown("HUD"));
            Assert.Equal(CharacterStates.CharacterConditions.Frozen, Hero.GetComponent<Character>().ConditionState.CurrentState);
            // Talking in the Village marks it discovered. PrettyForest shows only because its flag
            // was set, and DarkForest stays hidden without one.
            Assert.True(DialogueLua.GetVariable("MoleVillageDiscovered").asBool);
            Assert.True(Shown("ButtonVillage") && Shown("ButtonPrettyForest"));
            Assert.False(Shown("ButtonDarkForest"));
            Assert.Equal("I've 120 coins", TextOf("CoinsText"));
            Assert.Same(Named("ButtonVillage"), EventSystem.current.currentSelectedGameObject);

            Choose("ButtonPrettyForest");
            // 120 coins minus the shown cost of 50 gives 70.
            Assert.Equal("50", TextOf("TravelCost"));
            Assert.Equal(70, Game.Money);
            Assert.Equal("I've 70 coins", TextOf("CoinsText"));
            // Waits at most 400 steps for the scene change, so a failed trip ends in an assert
            // instead of hanging.
            for (int i = 0; i < 400 && SceneManager.GetActiveScene().name != "PrettyForest_02"; i++) Host.Step();
            Assert.Equal("PrettyForest_02", SceneManager.GetActiveScene().name);
            Host.Run(0.5f);
            // On arrival the hero must stand exactly on the first point of entry, unfrozen, and
            // must not be charged again.
            Assert.Equal(Object.FindObjectOfType<LevelManager>().PointsOfEntry[0].position, Hero.transform.position);
            Assert.Equal(CharacterStates.CharacterConditions.Normal, Hero.GetComponent<Character>().ConditionState.CurrentState);
            Assert.Equal(70, Game.Money);
        }

        [Fact]
        public void TooFewCoinsOrTheStationOfHereRefuseTheTrip()
        {
            TalkToTheMole("Village", 30, "MoleDarkForestDiscovered");
            // 30 coins do not cover the Dark Forest trip, so no money leaves and the warning shows
            // for less than 1.5 s.
            Choose("ButtonDarkForest");
            Host.Run(0.5f);
            Assert.Equal(30, Game.Money);
            Assert.True(Shown("warningNoMoneyPanel"));
            Host.Run(1f);
            Assert.False(Shown("warningNoMoneyPanel"));

            Game.SetMoney(200);
            // With 200 coins, the Village trip is refused only because it is the current station,
            // and after 3 s the scene is still Village.
            Choose("ButtonVillage");
            Host.Run(0.5f);
            Assert.Equal(200, Game.Money);
            Assert.True(Shown("warningAlreadyHerePanel"));
            Host.Run(3f);
            Assert.Equal("Village", SceneManager.GetActiveScene().name);
        }

        [Fact]
        public void TheConversationEndsAndClosingTheMapGivesTheHeroBackHisControls()
        {
            // The SkillArmpitShot flag is set so the shot can be seen switched off while the map
            // is open and on again after.
            TalkToTheMole("Village", 0, "SkillArmpitShot");
            // the conversation's UndergroundMap() command has frozen the hero and his armpit shot, then ended
            Assert.False(DialogueManager.isConversationActive);
            // The log must hold no line mentioning an exception from that command.
            Assert.DoesNotContain(Host.Log, l => l.Contains("Exception"));
            var armpit = Hero.GetComponent<CharacterHandleSecondaryWeaponClunky>();
            Assert.False(armpit.AbilityPermitted);
            Assert.True(Game.PreventPause);
            Assert.False(GameObject.Find("GreedyMole").GetComponent<ConversationZone>().Activable);

            // Closing must undo each change: panel hidden, HUD back, hero normal with animator
            // speed 1, pause allowed, armpit shot permitted and the mole's zone activable again.
            Click("CloseUndergroundMapButton", 1f);
            Assert.False(Shown("UndergroundMapPanel"));
            Assert.True(Shown("HUD"));
            Assert.Equal(CharacterStates.CharacterConditions.Normal, Hero.GetComponent<Character>().ConditionState.CurrentState);
            Assert.Equal(1f, Hero.GetComponent<Character>().CharacterAnimator.speed);
            Assert.False(Game.PreventPause);
            Assert.True(armpit.AbilityPermitted);
            Assert.True(GameObject.Find("GreedyMole").GetComponent<ConversationZone>().Activable);
        }
    }
}
