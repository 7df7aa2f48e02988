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
            I2.Loc.LocalizationManager.CurrentLanguageCode = "en";
            DataPath = Path.Combine(Path.GetTempPath(), "clunky-tests", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(DataPath);
            Host.SetDataPath(DataPath);
            Scenes.RegisterAll();
        }

        protected static GameObject Hero => GameObject.FindWithTag("Player");
        protected static Inventory MainInventory => GameObject.FindWithTag("MainInventory").GetComponent<Inventory>();
        protected static GameObject Named(string name) => Scenes.FindAny(name);
        protected static GameManagerClunky Game => UnityEngine.Object.FindObjectOfType<GameManagerClunky>();

        protected static void Load(string scene, float seconds = 0.5f)
        {
            SceneManager.LoadScene(scene);
            Host.Run(seconds);
        }

        public void Dispose()
        {
            Host.Reset();
            try { Directory.Delete(DataPath, true); } catch (IOException) { }
        }
    }
}
