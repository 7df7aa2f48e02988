/*
 * Holds one save file's data: per-scene collection flags in Scenes, plus player stats, equipment,
 * money, bonus slots, unlock flags, dialogue data, the current scene name and inventories keyed by
 * string.
 */
using System;
using System.Collections.Generic;


namespace MoreMountains.CorgiEngine
{   
    /// <summary>
    /// A serializable class used to store the game progress in a savefile
    /// </summary>
    [Serializable]
    public class ClunkyProgress
    {
        /// <summary>
        /// The pickers find an entry by matching its SceneName against the active scene's name and
        /// then index its flag arrays by item ID.
        /// </summary>
        public ClunkyHeroScene[] Scenes;
        public int clunkyHealth;
        public int clunkyMaxHealth;
        public int clunkyMana;
        public int clunkyMaxMana;
        public int clunkyJumps;
        public string weapon;
        public int numberOfEnhancementSlots;
        public int enhancementItem;
        public int money;
        /// <summary>
        /// These three floats are stored as separate fields rather than as one vector.
        /// </summary>
        public float RufusX;
        public float RufusY;
        public float RufusZ;
        public string bonusSlot1;
        public string bonusSlot2;
        public string bonusSlot3;
        public int NrSlotsEnabled;

        public bool PantiesUnlocked;
        public bool SoapUnlocked;
        public bool BeerUnlocked;
        public bool BeansUnlocked;
        public bool FrogUnlocked;
        public bool TalismanUnlocked;
        public bool MerdeUnlocked;
        public bool CrustsUnlocked;

        public string DialogueSystemData;

        public string currentScene;
        public float tS;
        
        public Dictionary<string, MoreMountains.InventoryEngine.SerializedInventory> InventoryDictionary;

    }
}
