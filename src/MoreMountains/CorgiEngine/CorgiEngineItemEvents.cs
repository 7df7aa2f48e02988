/*
 * Defines seven event types for MMEventManager, each carrying a scene name and the numeric ID of
 * the coin, key, generic item, quest item, non-spawning enemy, chest or door involved. Every
 * struct follows one pattern: Trigger fills a static instance and broadcasts it, so callers can
 * raise an event without building one. Listeners subscribed to that struct type receive it. The
 * constructors build an event by hand; Trigger does not use them.
 */
using UnityEngine;
using MoreMountains.Tools;
using MoreMountains.CorgiEngine;

namespace MoreMountains.CorgiEngine
{
    public struct CorgiEngineCoinEvent
    {
        public string SceneName;
        public int CoinID;

        /// <summary>
        /// Shared by every Trigger call on this type; it is passed to TriggerEvent by value, so
        /// listeners get a copy, and a later Trigger does not change an event that was already
        /// delivered.
        /// </summary>
        static CorgiEngineCoinEvent e;

        /// <summary>
        /// Sets both fields directly; an event built this way is independent of the shared static
        /// instance that Trigger uses.
        /// </summary>
        public CorgiEngineCoinEvent (string sceneName, int coinID)
        {
            SceneName = sceneName;
            CoinID = coinID;
        }

        /// <summary>
        /// Both fields of the shared instance are overwritten before the broadcast, so no value
        /// from a previous call carries into this one.
        /// </summary>
        public static void Trigger(string sceneName, int coinID)
        {
            e.SceneName = sceneName;
            e.CoinID = coinID;
            MMEventManager.TriggerEvent(e);
        }
    }

    /// <summary>
    /// Same pattern as the coin event, keyed by KeyID.
    /// </summary>
    public struct CorgiEngineKeyEvent
    {
        public string SceneName;
        public int KeyID;

        static CorgiEngineKeyEvent e;

        public CorgiEngineKeyEvent(string sceneName, int keyID)
        {
            SceneName = sceneName;
            KeyID = keyID;
        }

        public static void Trigger(string sceneName, int keyID)
        {
            e.SceneName = sceneName;
            e.KeyID = keyID;
            MMEventManager.TriggerEvent(e);
        }
    }

    public struct CorgiEngineGenericItemEvent
    {
        public string SceneName;
        public int GenericItemID;

        static CorgiEngineGenericItemEvent e;

        public CorgiEngineGenericItemEvent(string sceneName, int genericitemID)
        {
            SceneName = sceneName;
            GenericItemID = genericitemID;
        }

        public static void Trigger(string sceneName, int genericitemID)
        {
            e.SceneName = sceneName;
            e.GenericItemID = genericitemID;
            MMEventManager.TriggerEvent(e);
        }
    }

    /// <summary>
    /// Same pattern; QuestItemID is copied unchanged with no range check, so any int, including a
    /// negative one, is broadcast.
    /// </summary>
    public struct CorgiEngineQuestItemEvent
    {
        public string SceneName;
        public int QuestItemID;

        static CorgiEngineQuestItemEvent e;

        public CorgiEngineQuestItemEvent(string sceneName, int questitemID)
        {
            SceneName = sceneName;
            QuestItemID = questitemID;
        }

        public static void Trigger(string sceneName, int questitemID)
        {
            e.SceneName = sceneName;
            e.QuestItemID = questitemID;
            MMEventManager.TriggerEvent(e);
        }
    }

    public struct CorgiEngineNonSpawningEnemyEvent
    {
        public string SceneName;
        public int NonSpawningEnemyID;

        static CorgiEngineNonSpawningEnemyEvent e;

        public CorgiEngineNonSpawningEnemyEvent(string sceneName, int nonspawningenemyID)
        {
            SceneName = sceneName;
            NonSpawningEnemyID = nonspawningenemyID;
        }

        public static void Trigger(string sceneName, int nonspawningenemyID)
        {
            e.SceneName = sceneName;
            e.NonSpawningEnemyID = nonspawningenemyID;
            MMEventManager.TriggerEvent(e);
        }
    }

    public struct CorgiEngineChestEvent
    {
        public string SceneName;
        public int ChestID;

        static CorgiEngineChestEvent e;

        public CorgiEngineChestEvent(string sceneName, int chestID)
        {
            SceneName = sceneName;
            ChestID = chestID;
        }

        public static void Trigger(string sceneName, int chestID)
        {
            e.SceneName = sceneName;
            e.ChestID = chestID;
            MMEventManager.TriggerEvent(e);
        }
    }

    public struct CorgiEngineDoorEvent
    {
        public string SceneName;
        public int DoorID;

        static CorgiEngineDoorEvent e;

        public CorgiEngineDoorEvent(string sceneName, int doorID)
        {
            SceneName = sceneName;
            DoorID = doorID;
        }

        public static void Trigger(string sceneName, int doorID)
        {
            e.SceneName = sceneName;
            e.DoorID = doorID;
            MMEventManager.TriggerEvent(e);
        }
    }
}
