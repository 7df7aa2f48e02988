/*
 * Base for the game tests. xUnit creates one instance per test, so the constructor resets the
 * host, points it at a new temporary data folder and registers the scenes, and Dispose resets
 * again and deletes the folder. Parallel runs are switched off for the assembly because every test
 * drives the same static Host. The helpers wrap scene loading, clicks, trigger zones and
 * interaction, each followed by a run of simulated time.
 */
using System;
using System.IO;
using ClunkyHero.Example;
using MoreMountains.CorgiEngine;
using MoreMountains.InventoryEngine;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ClunkyHero.Tests
{
    /// Each test starts a fresh host with its own data folder and the example's scenes registered.
    public abstract class GameTest : IDisposable
    {
        protected readonly string DataPath;

        protected GameTest()
        {
            Host.Reset();
            // A GUID per test keeps data saved by one test out of the next.
            DataPath = Path.Combine(Path.GetTempPath(), "clunky-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(DataPath);
            Host.SetDataPath(DataPath);
            Scenes.RegisterAll();
        }

        protected static GameObject Hero => GameObject.FindWithTag("Player");
        protected static Inventory MainInventory => GameObject.FindWithTag("MainInventory").GetComponent<Inventory>();
        protected static GameObject Named(string name) => Scenes.FindAny(name);
        protected static GameManagerClunky Game => UnityEngine.Object.FindObjectOfType<GameManagerClunky>();
        protected static int Money => Game.Money;

        protected static void Load(string scene, float seconds = 0.5f)
        {
            // Returns only after the given seconds of simulated time, 0.5 by default, so the
            // scene's start-up has run before any assert.
            SceneManager.LoadScene(scene);
            Host.Run(seconds);
        }

        /// Clicks as a pointer does (Program.Click): a hidden or not interactable object fails the test.
        protected static void Click(string name, float seconds = 0.1f)
        {
            Assert.True(Program.Click(Named(name)), "'" + name + "' can't be clicked");
            Host.Run(seconds);
        }

        protected static void Touch(string zone, bool enter = true, float seconds = 0.1f)
        {
            // With enter false this sends a trigger exit instead of an enter.
            Host.Trigger(Hero, Named(zone), enter);
            Host.Run(seconds);
        }

        /// Interact in a ButtonActivated zone.
        protected static void Interact(string zone, float seconds = 0.1f)
        {
            Host.Trigger(Hero, Named(zone));
            Host.PressButton("Player1_Interact");
            Host.Run(seconds);
            // Exits the zone afterwards so the next Interact enters it anew.
            Host.Trigger(Hero, Named(zone), false);
        }

        public void Dispose()
        {
            Host.Reset();
            // An IOException while deleting is ignored, leaving the folder behind instead of
            // failing the test.
            try { Directory.Delete(DataPath, true); } catch (IOException) { }
        }
    }
}
