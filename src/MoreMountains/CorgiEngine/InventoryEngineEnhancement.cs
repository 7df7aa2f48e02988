/*
 * Using a bonus item shows an unlock message, sets the enhancement system's flag for the matching
 * ItemID, refreshes its HUD and panel slots, and counts the pickup in a dialogue-system variable
 * that unlocks an achievement at eight.
 */
using UnityEngine;
using MoreMountains.InventoryEngine;
using PixelCrushers.DialogueSystem;

namespace MoreMountains.CorgiEngine
{
    [System.Serializable]
    public class InventoryEngineEnhancement : InventoryItem
    {

        public override bool Use()
        {

            FindObjectOfType<ClunkyHeroInventoryInputManager>().BonusItemUnlockedMessage(ItemName);

            EnhancementInventorySystem ehis = FindObjectOfType<EnhancementInventorySystem>();

            // Every check compares the same ItemID, so at most one flag is set; an unknown ID sets
            // none yet still refreshes slots and bumps the counter.
            if (ItemID == "BrunildePanties")
            {
                ehis.PantiesUnlocked = true;
            }
            if (ItemID == "RottenSoap")
            {
                ehis.SoapUnlocked = true;
            }
            if (ItemID == "ExpiredBeer")
            {
                ehis.BeerUnlocked = true;
            }
            if (ItemID == "GrandmaBeans")
            {
                ehis.BeansUnlocked = true;
            }
            if (ItemID == "FriedFrog")
            {
                ehis.FrogUnlocked = true;
            }
            if (ItemID == "HeavyMetalTalisman")
            {
                ehis.TalismanUnlocked = true;
            }
            if (ItemID == "EauDeLaMerde")
            {
                ehis.MerdeUnlocked = true;
            }
            if (ItemID == "HoboCrusts")
            {
                ehis.CrustsUnlocked = true;
            }

            ehis.SetHUDSlots();
            ehis.SetPanelsSlots();

            SetCounter();

            return true;
        }

        public void SetCounter()
        {
            // The prefix increment saves and compares the new count: reading 7 stores 8 and grants
            // the achievement, while a ninth item gives 9 and does not.
            int itemsCounter = DialogueLua.GetVariable("achievement.bonusitems").asInt;
            DialogueLua.SetVariable("achievement.bonusitems", ++itemsCounter);

            if(itemsCounter== 8)
            {
                SetAchievement();
            }
        }

        private void SetAchievement()
        {
            string achId = "Achievement45";

            if (achId != string.Empty)
            {
                // Any exception from the achievement call is logged as a warning rather than
                // interrupting the item's use.
                try
                {
                    GogGalaxyManager.Instance.StatsAndAchievements.SetAchievement(achId);
                }
                catch (System.Exception e)
                {
                    Debug.LogWarning("Achievement " + achId + " could not be unlocked for reason: " + e);
                }
            }
        }
    }
}
