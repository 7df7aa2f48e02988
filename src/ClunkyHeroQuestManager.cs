/*
 * Fills a fixed panel of sixteen quest slots from Dialogue System quest data. RefreshQuestsUI runs
 * when the component is enabled and can also be called directly. It reads each hard-coded quest's
 * state through QuestLog and gives the matching slot one of four frame sprites (locked, regular,
 * halfway or success), plus a title, description and info text taken from the quest's localized
 * Lua fields. Each Active quest is marked halfway in one of two ways: by a boolean Dialogue Lua
 * variable, or by the Inventory Engine "MainInventory" holding at least one of a named item. Slot
 * positions in QuestsObjects are fixed by the indices written in the code, so the Inspector array
 * has to follow the same order and hold at least sixteen entries.
 */
using PixelCrushers.DialogueSystem;
using System;
using UnityEngine;
using UnityEngine.UI;
using PixelCrushers.DialogueSystem.InventoryEngineSupport;

/// <summary>
/// Holds the sprite assets and slot references assigned in the Inspector. It keeps no runtime
/// fields of its own, so everything the panel shows is rebuilt from quest state, Lua variables and
/// inventory counts on each refresh.
/// </summary>
public class ClunkyHeroQuestManager : MonoBehaviour
{



    /// <summary>
    /// Frame for an Active quest that has not reached its halfway condition. SaveBrunilde uses it
    /// for its whole Active state because it has no halfway test.
    /// </summary>
    public Sprite RegularBackground;
    /// <summary>
    /// Frame for a quest whose state is Unassigned. It is paired with a single space written into
    /// all three labels.
    /// </summary>
    public Sprite LockedQuest;
    /// <summary>
    /// Frame for a quest in the Success state. That branch also swaps the description text for the
    /// quest's "Entry 1 Success" field.
    /// </summary>
    public Sprite SuccessFrame;
    /// <summary>
    /// Frame for an Active quest past its halfway point. That point is detected either by a Lua
    /// flag or by holding at least one of the quest's item, depending on the quest.
    /// </summary>
    public Sprite HalfWayFrame;

    /// <summary>
    /// One visual slot in the quest panel: a frame image and three text labels that RefreshQuestsUI
    /// always rewrites as a group. Serializable so the array of slots can be filled in the
    /// Inspector.
    /// </summary>
    [System.Serializable]
    public class QuestObject
    {
        /// <summary>
        /// Receives one of the four frame sprites declared above, chosen from the quest state and
        /// its halfway test.
        /// </summary>
        public Image QuestImage;
        /// <summary>
        /// Gets the title from QuestLog.GetQuestTitle while the quest is Active or Successful, and
        /// a single space while it is Unassigned.
        /// </summary>
        public Text QuestTitle;
        /// <summary>
        /// Shows the quest's "Description" field while Active, and its "Entry 1 Success" field once
        /// the quest is in Success.
        /// </summary>
        public Text QuestDescription;
        /// <summary>
        /// Shows the "Entry 1 Info" field in both the Active and Success states, so this label does
        /// not change when a quest completes unless that field's value changes.
        /// </summary>
        public Text QuestInfo;
    }

    /// <summary>
    /// Indices are hard-coded in RefreshQuestsUI, from 0 for SaveBrunilde to 15 for
    /// FindThePotionForBrunilde. With fewer than sixteen entries, the first branch that touches a
    /// missing index throws IndexOutOfRangeException and the remaining slots are not updated in
    /// that pass.
    /// </summary>
    public QuestObject[] QuestsObjects;


    /// <summary>
    /// Unity calls OnEnable each time the component or its GameObject becomes active. Reopening the
    /// quest panel therefore shows current quest states without any other caller.
    /// </summary>
    private void OnEnable()
    {
        RefreshQuestsUI();
    }

    /// <summary>
    /// Rewrites every slot in one pass. Each quest is tested with separate if statements rather
    /// than else-if, but a quest has only one state at a time, so at most one block writes each
    /// slot. A state other than Unassigned, Active or Success matches no block, and that slot keeps
    /// whatever it showed before the call.
    /// </summary>
    public void RefreshQuestsUI()
    {
        // Looked up once per refresh and shared by every inventory-based halfway test below. It is
        // only used inside conditions that test for Active first; because && short-circuits,
        // mmGetQuantity is never called for quests that are not Active.
        InventoryEngineLua luaIE = DialogueManager.instance.GetComponent<InventoryEngineLua>();

        // SaveBrunilde, slot 0. While Unassigned the slot gets the locked frame, and each label is
        // set to a single space, which replaces any text left from an earlier refresh.
        if (QuestLog.GetQuestState("SaveBrunilde") == QuestState.Unassigned)
        {
            QuestsObjects[0].QuestImage.sprite = LockedQuest;
            QuestsObjects[0].QuestTitle.text = " ";
            QuestsObjects[0].QuestDescription.text = " ";
            QuestsObjects[0].QuestInfo.text = " ";
        }

        // SaveBrunilde has no halfway test, so the regular frame stays for as long as the quest is
        // Active.
        if (QuestLog.GetQuestState("SaveBrunilde") == QuestState.Active)
        {
            QuestsObjects[0].QuestImage.sprite = RegularBackground;
            // entryQuests is 1 in this block and in every later one, so the format below always
            // yields the field name "Entry 1 Info".
            int entryQuests = 1;
            string quest1 = "SaveBrunilde";
            // The title comes from QuestLog, while the description and info come from localized
            // quest fields read through DialogueLua.
            string quest1Title = QuestLog.GetQuestTitle(quest1);
            // Uses the localized lookup, so the text follows the Dialogue System's current
            // language.
            string quest1Description = DialogueLua.GetLocalizedQuestField(quest1, "Description").asString;
            string quest1Entry1 = DialogueLua.GetLocalizedQuestField(quest1, string.Format("Entry {0} Info", entryQuests)).asString;

            // All three strings are fetched before any label is written, so each label in the slot
            // is updated within the same call.
            QuestsObjects[0].QuestTitle.text = quest1Title;
            QuestsObjects[0].QuestDescription.text = quest1Description;
            QuestsObjects[0].QuestInfo.text = quest1Entry1;
        }

        // On Success the frame changes and the description label takes the "Entry 1 Success" field
        // in place of "Description". The info label keeps showing "Entry 1 Info".
        if (QuestLog.GetQuestState("SaveBrunilde") == QuestState.Success)
        {
            QuestsObjects[0].QuestImage.sprite = SuccessFrame;
            int entryQuests = 1;
            string quest1 = "SaveBrunilde";
            string quest1Title = QuestLog.GetQuestTitle(quest1);
            // Worked example: with entryQuests = 1, string.Format("Entry {0} Success", 1) gives
            // "Entry 1 Success".
            string quest1Description = DialogueLua.GetLocalizedQuestField(quest1, string.Format("Entry {0} Success", entryQuests)).asString;
            string quest1Entry1 = DialogueLua.GetLocalizedQuestField(quest1, string.Format("Entry {0} Info", entryQuests)).asString;

            QuestsObjects[0].QuestTitle.text = quest1Title;
            QuestsObjects[0].QuestDescription.text = quest1Description;
            QuestsObjects[0].QuestInfo.text = quest1Entry1;
        }


        //Kmer
        if (QuestLog.GetQuestState("FindPdorSonOfKmer") == QuestState.Unassigned)
        {
            // FindPdorSonOfKmer, slot 1. Unassigned gets the same locked frame and blank labels as
            // slot 0.
            QuestsObjects[1].QuestImage.sprite = LockedQuest;
            QuestsObjects[1].QuestTitle.text = " ";
            QuestsObjects[1].QuestDescription.text = " ";
            QuestsObjects[1].QuestInfo.text = " ";
        }

        // Active quest whose Lua variable QuestKmerHalfway reads false: regular frame. This block
        // and the next test the same flag with opposite results, so exactly one of them runs while
        // the quest is Active.
        if (QuestLog.GetQuestState("FindPdorSonOfKmer") == QuestState.Active)
        {
            if (!DialogueLua.GetVariable("QuestKmerHalfway").asBool)
            {
                QuestsObjects[1].QuestImage.sprite = RegularBackground;
                // Same field names as slot 0: "Description" for the description and "Entry 1 Info"
                // for the info line.
                int entryQuests = 1;
                string quest1 = "FindPdorSonOfKmer";
                string quest1Title = QuestLog.GetQuestTitle(quest1);
                string quest1Description = DialogueLua.GetLocalizedQuestField(quest1, "Description").asString;
                string quest1Entry1 = DialogueLua.GetLocalizedQuestField(quest1, string.Format("Entry {0} Info", entryQuests)).asString;

                QuestsObjects[1].QuestTitle.text = quest1Title;
                QuestsObjects[1].QuestDescription.text = quest1Description;
                QuestsObjects[1].QuestInfo.text = quest1Entry1;

            }
            
        }
        // Active quest with QuestKmerHalfway true: halfway frame. The text is fetched exactly as
        // in the block above, so the flag changes only the sprite.
        if (QuestLog.GetQuestState("FindPdorSonOfKmer") == QuestState.Active)
        {
            if (DialogueLua.GetVariable("QuestKmerHalfway").asBool)
            {
                QuestsObjects[1].QuestImage.sprite = HalfWayFrame;
                int entryQuests = 1;
                string quest1 = "FindPdorSonOfKmer";
                string quest1Title = QuestLog.GetQuestTitle(quest1);
                string quest1Description = DialogueLua.GetLocalizedQuestField(quest1, "Description").asString;
                string quest1Entry1 = DialogueLua.GetLocalizedQuestField(quest1, string.Format("Entry {0} Info", entryQuests)).asString;

                QuestsObjects[1].QuestTitle.text = quest1Title;
                QuestsObjects[1].QuestDescription.text = quest1Description;
                QuestsObjects[1].QuestInfo.text = quest1Entry1;

            }

        }

        // Success for slot 1 does not read QuestKmerHalfway, so the flag's value no longer matters
        // once the quest completes.
        if (QuestLog.GetQuestState("FindPdorSonOfKmer") == QuestState.Success)
        {
            QuestsObjects[1].QuestImage.sprite = SuccessFrame;
            int entryQuests = 1;
            string quest1 = "FindPdorSonOfKmer";
            string quest1Title = QuestLog.GetQuestTitle(quest1);
            // The description label switches from "Description" to "Entry 1 Success" here.
            string quest1Description = DialogueLua.GetLocalizedQuestField(quest1, string.Format("Entry {0} Success", entryQuests)).asString;
            string quest1Entry1 = DialogueLua.GetLocalizedQuestField(quest1, string.Format("Entry {0} Info", entryQuests)).asString;

            QuestsObjects[1].QuestTitle.text = quest1Title;
            QuestsObjects[1].QuestDescription.text = quest1Description;
            QuestsObjects[1].QuestInfo.text = quest1Entry1;
        }




        //Vaxe
        if (QuestLog.GetQuestState("FindVaxenasMotherPendant") == QuestState.Unassigned)
        {
            // FindVaxenasMotherPendant, slot 2. This quest decides halfway by an inventory count
            // rather than a Lua flag.
            QuestsObjects[2].QuestImage.sprite = LockedQuest;
            QuestsObjects[2].QuestTitle.text = " ";
            QuestsObjects[2].QuestDescription.text = " ";
            QuestsObjects[2].QuestInfo.text = " ";
        }

        // Active with fewer than one MotherPendant in "MainInventory", so a count of 0 selects the
        // regular frame. The quantity is only requested once the Active test has passed.
        if (QuestLog.GetQuestState("FindVaxenasMotherPendant") == QuestState.Active && luaIE.mmGetQuantity("MainInventory", "MotherPendant") < 1)
        {
            QuestsObjects[2].QuestImage.sprite = RegularBackground;
            int entryQuests = 1;
            string quest1 = "FindVaxenasMotherPendant";
            string quest1Title = QuestLog.GetQuestTitle(quest1);
            string quest1Description = DialogueLua.GetLocalizedQuestField(quest1, "Description").asString;
            string quest1Entry1 = DialogueLua.GetLocalizedQuestField(quest1, string.Format("Entry {0} Info", entryQuests)).asString;

            QuestsObjects[2].QuestTitle.text = quest1Title;
            QuestsObjects[2].QuestDescription.text = quest1Description;
            QuestsObjects[2].QuestInfo.text = quest1Entry1;
        }

        // Active with one or more MotherPendant: halfway frame. The tests < 1 and >= 1 cover every
        // count between them, so 0 pendants selects the block above and 1 or 2 select this one.
        if (QuestLog.GetQuestState("FindVaxenasMotherPendant") == QuestState.Active && luaIE.mmGetQuantity("MainInventory", "MotherPendant") >= 1)
        {
            QuestsObjects[2].QuestImage.sprite = HalfWayFrame;
            int entryQuests = 1;
            string quest1 = "FindVaxenasMotherPendant";
            string quest1Title = QuestLog.GetQuestTitle(quest1);
            string quest1Description = DialogueLua.GetLocalizedQuestField(quest1, "Description").asString;
            string quest1Entry1 = DialogueLua.GetLocalizedQuestField(quest1, string.Format("Entry {0} Info", entryQuests)).asString;

            QuestsObjects[2].QuestTitle.text = quest1Title;
            QuestsObjects[2].QuestDescription.text = quest1Description;
            QuestsObjects[2].QuestInfo.text = quest1Entry1;
        }

        // Success does not query the inventory, so giving away or losing the pendant afterwards
        // leaves the success frame in place.
        if (QuestLog.GetQuestState("FindVaxenasMotherPendant") == QuestState.Success)
        {
            QuestsObjects[2].QuestImage.sprite = SuccessFrame;
            int entryQuests = 1;
            string quest1 = "FindVaxenasMotherPendant";
            string quest1Title = QuestLog.GetQuestTitle(quest1);
            // The description again comes from "Entry 1 Success", as in every Success block.
            string quest1Description = DialogueLua.GetLocalizedQuestField(quest1, string.Format("Entry {0} Success", entryQuests)).asString;
            string quest1Entry1 = DialogueLua.GetLocalizedQuestField(quest1, string.Format("Entry {0} Info", entryQuests)).asString;

            QuestsObjects[2].QuestTitle.text = quest1Title;
            QuestsObjects[2].QuestDescription.text = quest1Description;
            QuestsObjects[2].QuestInfo.text = quest1Entry1;
        }


        //Priscilla
        if (QuestLog.GetQuestState("FindAFlowerForPriscilla") == QuestState.Unassigned)
        {
            // FindAFlowerForPriscilla, slot 3, with halfway decided by the count of
            // RarePurpleFlower.
            QuestsObjects[3].QuestImage.sprite = LockedQuest;
            QuestsObjects[3].QuestTitle.text = " ";
            QuestsObjects[3].QuestDescription.text = " ";
            QuestsObjects[3].QuestInfo.text = " ";
        }

        // While no RarePurpleFlower is held (count 0), the Active quest keeps the regular frame.
        if (QuestLog.GetQuestState("FindAFlowerForPriscilla") == QuestState.Active && luaIE.mmGetQuantity("MainInventory", "RarePurpleFlower") < 1)
        {
            QuestsObjects[3].QuestImage.sprite = RegularBackground;
            int entryQuests = 1;
            string quest1 = "FindAFlowerForPriscilla";
            string quest1Title = QuestLog.GetQuestTitle(quest1);
            string quest1Description = DialogueLua.GetLocalizedQuestField(quest1, "Description").asString;
            string quest1Entry1 = DialogueLua.GetLocalizedQuestField(quest1, string.Format("Entry {0} Info", entryQuests)).asString;

            QuestsObjects[3].QuestTitle.text = quest1Title;
            QuestsObjects[3].QuestDescription.text = quest1Description;
            QuestsObjects[3].QuestInfo.text = quest1Entry1;
        }

        // Holding at least one RarePurpleFlower switches the Active quest to the halfway frame.
        // The title, description and info text are the same as in the regular case.
        if (QuestLog.GetQuestState("FindAFlowerForPriscilla") == QuestState.Active && luaIE.mmGetQuantity("MainInventory", "RarePurpleFlower") >= 1)
        {
            QuestsObjects[3].QuestImage.sprite = HalfWayFrame;
            int entryQuests = 1;
            string quest1 = "FindAFlowerForPriscilla";
            string quest1Title = QuestLog.GetQuestTitle(quest1);
            string quest1Description = DialogueLua.GetLocalizedQuestField(quest1, "Description").asString;
            string quest1Entry1 = DialogueLua.GetLocalizedQuestField(quest1, string.Format("Entry {0} Info", entryQuests)).asString;

            QuestsObjects[3].QuestTitle.text = quest1Title;
            QuestsObjects[3].QuestDescription.text = quest1Description;
            QuestsObjects[3].QuestInfo.text = quest1Entry1;
        }

        // Success for slot 3 uses the success frame and the "Entry 1 Success" description whatever
        // the flower count is.
        if (QuestLog.GetQuestState("FindAFlowerForPriscilla") == QuestState.Success)
        {
            QuestsObjects[3].QuestImage.sprite = SuccessFrame;
            int entryQuests = 1;
            string quest1 = "FindAFlowerForPriscilla";
            string quest1Title = QuestLog.GetQuestTitle(quest1);
            string quest1Description = DialogueLua.GetLocalizedQuestField(quest1, string.Format("Entry {0} Success", entryQuests)).asString;
            string quest1Entry1 = DialogueLua.GetLocalizedQuestField(quest1, string.Format("Entry {0} Info", entryQuests)).asString;

            QuestsObjects[3].QuestTitle.text = quest1Title;
            QuestsObjects[3].QuestDescription.text = quest1Description;
            QuestsObjects[3].QuestInfo.text = quest1Entry1;
        }


        //Donpiero
        if (QuestLog.GetQuestState("LightACandleForDonpiero") == QuestState.Unassigned)
        {
            // LightACandleForDonpiero, slot 4. Halfway is read from the Lua variable
            // QuestDonpieroHalfway instead of from an item count.
            QuestsObjects[4].QuestImage.sprite = LockedQuest;
            QuestsObjects[4].QuestTitle.text = " ";
            QuestsObjects[4].QuestDescription.text = " ";
            QuestsObjects[4].QuestInfo.text = " ";
        }

        // Flag false: the Active quest shows the regular frame.
        if (QuestLog.GetQuestState("LightACandleForDonpiero") == QuestState.Active)
        {
            // The variable is read through DialogueLua on every refresh, so whatever dialogue or
            // script sets it controls when the frame changes.
            if (!DialogueLua.GetVariable("QuestDonpieroHalfway").asBool)
            {
                QuestsObjects[4].QuestImage.sprite = RegularBackground;
                int entryQuests = 1;
                string quest1 = "LightACandleForDonpiero";
                string quest1Title = QuestLog.GetQuestTitle(quest1);
                string quest1Description = DialogueLua.GetLocalizedQuestField(quest1, "Description").asString;
                string quest1Entry1 = DialogueLua.GetLocalizedQuestField(quest1, string.Format("Entry {0} Info", entryQuests)).asString;

                QuestsObjects[4].QuestTitle.text = quest1Title;
                QuestsObjects[4].QuestDescription.text = quest1Description;
                QuestsObjects[4].QuestInfo.text = quest1Entry1;
            }
        }

        // Flag true: the Active quest shows the halfway frame with unchanged text.
        if (QuestLog.GetQuestState("LightACandleForDonpiero") == QuestState.Active)
        {
            if (DialogueLua.GetVariable("QuestDonpieroHalfway").asBool)
            {
                QuestsObjects[4].QuestImage.sprite = HalfWayFrame;
                int entryQuests = 1;
                string quest1 = "LightACandleForDonpiero";
                string quest1Title = QuestLog.GetQuestTitle(quest1);
                string quest1Description = DialogueLua.GetLocalizedQuestField(quest1, "Description").asString;
                string quest1Entry1 = DialogueLua.GetLocalizedQuestField(quest1, string.Format("Entry {0} Info", entryQuests)).asString;

                QuestsObjects[4].QuestTitle.text = quest1Title;
                QuestsObjects[4].QuestDescription.text = quest1Description;
                QuestsObjects[4].QuestInfo.text = quest1Entry1;
            }
        }

        


        // Success for slot 4 ignores QuestDonpieroHalfway.
        if (QuestLog.GetQuestState("LightACandleForDonpiero") == QuestState.Success)
        {
            QuestsObjects[4].QuestImage.sprite = SuccessFrame;
            int entryQuests = 1;
            string quest1 = "LightACandleForDonpiero";
            string quest1Title = QuestLog.GetQuestTitle(quest1);
            string quest1Description = DialogueLua.GetLocalizedQuestField(quest1, string.Format("Entry {0} Success", entryQuests)).asString;
            string quest1Entry1 = DialogueLua.GetLocalizedQuestField(quest1, string.Format("Entry {0} Info", entryQuests)).asString;

            QuestsObjects[4].QuestTitle.text = quest1Title;
            QuestsObjects[4].QuestDescription.text = quest1Description;
            QuestsObjects[4].QuestInfo.text = quest1Entry1;
        }


        //Luna Husband
        if (QuestLog.GetQuestState("FindTheSkullOfLunasHusband") == QuestState.Unassigned)
        {
            // FindTheSkullOfLunasHusband, slot 5, with halfway decided by the count of
            // HusbandSkull in "MainInventory".
            QuestsObjects[5].QuestImage.sprite = LockedQuest;
            QuestsObjects[5].QuestTitle.text = " ";
            QuestsObjects[5].QuestDescription.text = " ";
            QuestsObjects[5].QuestInfo.text = " ";
        }

        // Count 0 of HusbandSkull while Active: regular frame.
        if (QuestLog.GetQuestState("FindTheSkullOfLunasHusband") == QuestState.Active && luaIE.mmGetQuantity("MainInventory", "HusbandSkull") < 1)
        {
            QuestsObjects[5].QuestImage.sprite = RegularBackground;
            int entryQuests = 1;
            string quest1 = "FindTheSkullOfLunasHusband";
            string quest1Title = QuestLog.GetQuestTitle(quest1);
            string quest1Description = DialogueLua.GetLocalizedQuestField(quest1, "Description").asString;
            string quest1Entry1 = DialogueLua.GetLocalizedQuestField(quest1, string.Format("Entry {0} Info", entryQuests)).asString;

            QuestsObjects[5].QuestTitle.text = quest1Title;
            QuestsObjects[5].QuestDescription.text = quest1Description;
            QuestsObjects[5].QuestInfo.text = quest1Entry1;
        }

        // Count 1 or more of HusbandSkull while Active: halfway frame. Only the sprite differs
        // from the block above.
        if (QuestLog.GetQuestState("FindTheSkullOfLunasHusband") == QuestState.Active && luaIE.mmGetQuantity("MainInventory", "HusbandSkull") >= 1)
        {
            QuestsObjects[5].QuestImage.sprite = HalfWayFrame;
            int entryQuests = 1;
            string quest1 = "FindTheSkullOfLunasHusband";
            string quest1Title = QuestLog.GetQuestTitle(quest1);
            string quest1Description = DialogueLua.GetLocalizedQuestField(quest1, "Description").asString;
            string quest1Entry1 = DialogueLua.GetLocalizedQuestField(quest1, string.Format("Entry {0} Info", entryQuests)).asString;

            QuestsObjects[5].QuestTitle.text = quest1Title;
            QuestsObjects[5].QuestDescription.text = quest1Description;
            QuestsObjects[5].QuestInfo.text = quest1Entry1;
        }

        // Success for slot 5 does not read the inventory.
        if (QuestLog.GetQuestState("FindTheSkullOfLunasHusband") == QuestState.Success)
        {
            QuestsObjects[5].QuestImage.sprite = SuccessFrame;
            int entryQuests = 1;
            string quest1 = "FindTheSkullOfLunasHusband";
            string quest1Title = QuestLog.GetQuestTitle(quest1);
            string quest1Description = DialogueLua.GetLocalizedQuestField(quest1, string.Format("Entry {0} Success", entryQuests)).asString;
            string quest1Entry1 = DialogueLua.GetLocalizedQuestField(quest1, string.Format("Entry {0} Info", entryQuests)).asString;

            QuestsObjects[5].QuestTitle.text = quest1Title;
            QuestsObjects[5].QuestDescription.text = quest1Description;
            QuestsObjects[5].QuestInfo.text = quest1Entry1;
        }

        //Pykteesh
        if (QuestLog.GetQuestState("FindThreePykteeshStones") == QuestState.Unassigned)
        {
            // FindThreePykteeshStones, slot 6, with halfway decided by the count of PykteeshStone.
            QuestsObjects[6].QuestImage.sprite = LockedQuest;
            QuestsObjects[6].QuestTitle.text = " ";
            QuestsObjects[6].QuestDescription.text = " ";
            QuestsObjects[6].QuestInfo.text = " ";
        }

        // The regular frame is shown only while the PykteeshStone count is 0.
        if (QuestLog.GetQuestState("FindThreePykteeshStones") == QuestState.Active && luaIE.mmGetQuantity("MainInventory", "PykteeshStone") < 1)
        {
            QuestsObjects[6].QuestImage.sprite = RegularBackground;
            int entryQuests = 1;
            string quest1 = "FindThreePykteeshStones";
            string quest1Title = QuestLog.GetQuestTitle(quest1);
            string quest1Description = DialogueLua.GetLocalizedQuestField(quest1, "Description").asString;
            string quest1Entry1 = DialogueLua.GetLocalizedQuestField(quest1, string.Format("Entry {0} Info", entryQuests)).asString;

            QuestsObjects[6].QuestTitle.text = quest1Title;
            QuestsObjects[6].QuestDescription.text = quest1Description;
            QuestsObjects[6].QuestInfo.text = quest1Entry1;
        }

        // The threshold is 1: holding 1, 2 or 3 stones all select the halfway frame, and nothing
        // in this method reacts to any higher count.
        if (QuestLog.GetQuestState("FindThreePykteeshStones") == QuestState.Active && luaIE.mmGetQuantity("MainInventory", "PykteeshStone") >= 1)
        {
            QuestsObjects[6].QuestImage.sprite = HalfWayFrame;
            int entryQuests = 1;
            string quest1 = "FindThreePykteeshStones";
            string quest1Title = QuestLog.GetQuestTitle(quest1);
            string quest1Description = DialogueLua.GetLocalizedQuestField(quest1, "Description").asString;
            string quest1Entry1 = DialogueLua.GetLocalizedQuestField(quest1, string.Format("Entry {0} Info", entryQuests)).asString;

            QuestsObjects[6].QuestTitle.text = quest1Title;
            QuestsObjects[6].QuestDescription.text = quest1Description;
            QuestsObjects[6].QuestInfo.text = quest1Entry1;
        }

        // Success for slot 6 uses the success frame and the "Entry 1 Success" description.
        if (QuestLog.GetQuestState("FindThreePykteeshStones") == QuestState.Success)
        {
            QuestsObjects[6].QuestImage.sprite = SuccessFrame;
            int entryQuests = 1;
            string quest1 = "FindThreePykteeshStones";
            string quest1Title = QuestLog.GetQuestTitle(quest1);
            string quest1Description = DialogueLua.GetLocalizedQuestField(quest1, string.Format("Entry {0} Success", entryQuests)).asString;
            string quest1Entry1 = DialogueLua.GetLocalizedQuestField(quest1, string.Format("Entry {0} Info", entryQuests)).asString;

            QuestsObjects[6].QuestTitle.text = quest1Title;
            QuestsObjects[6].QuestDescription.text = quest1Description;
            QuestsObjects[6].QuestInfo.text = quest1Entry1;
        }


        //Truido PSYCO SYRUP
        if (QuestLog.GetQuestState("FindPsycoSyrupForTruido") == QuestState.Unassigned)
        {
            // FindPsycoSyrupForTruido, slot 7. The item looked up is "PsychedelicSyrup", a
            // separate key from the quest name, and each must match its own database entry.
            QuestsObjects[7].QuestImage.sprite = LockedQuest;
            QuestsObjects[7].QuestTitle.text = " ";
            QuestsObjects[7].QuestDescription.text = " ";
            QuestsObjects[7].QuestInfo.text = " ";
        }

        // Active with no PsychedelicSyrup held: regular frame.
        if (QuestLog.GetQuestState("FindPsycoSyrupForTruido") == QuestState.Active && luaIE.mmGetQuantity("MainInventory", "PsychedelicSyrup") < 1)
        {
            QuestsObjects[7].QuestImage.sprite = RegularBackground;
            int entryQuests = 1;
            string quest1 = "FindPsycoSyrupForTruido";
            string quest1Title = QuestLog.GetQuestTitle(quest1);
            string quest1Description = DialogueLua.GetLocalizedQuestField(quest1, "Description").asString;
            string quest1Entry1 = DialogueLua.GetLocalizedQuestField(quest1, string.Format("Entry {0} Info", entryQuests)).asString;

            QuestsObjects[7].QuestTitle.text = quest1Title;
            QuestsObjects[7].QuestDescription.text = quest1Description;
            QuestsObjects[7].QuestInfo.text = quest1Entry1;
        }

        // Active with at least one PsychedelicSyrup held: halfway frame.
        if (QuestLog.GetQuestState("FindPsycoSyrupForTruido") == QuestState.Active && luaIE.mmGetQuantity("MainInventory", "PsychedelicSyrup") >= 1)
        {
            QuestsObjects[7].QuestImage.sprite = HalfWayFrame;
            int entryQuests = 1;
            string quest1 = "FindPsycoSyrupForTruido";
            string quest1Title = QuestLog.GetQuestTitle(quest1);
            string quest1Description = DialogueLua.GetLocalizedQuestField(quest1, "Description").asString;
            string quest1Entry1 = DialogueLua.GetLocalizedQuestField(quest1, string.Format("Entry {0} Info", entryQuests)).asString;

            QuestsObjects[7].QuestTitle.text = quest1Title;
            QuestsObjects[7].QuestDescription.text = quest1Description;
            QuestsObjects[7].QuestInfo.text = quest1Entry1;
        }

        // Success for slot 7 does not query the inventory.
        if (QuestLog.GetQuestState("FindPsycoSyrupForTruido") == QuestState.Success)
        {
            QuestsObjects[7].QuestImage.sprite = SuccessFrame;
            int entryQuests = 1;
            string quest1 = "FindPsycoSyrupForTruido";
            string quest1Title = QuestLog.GetQuestTitle(quest1);
            string quest1Description = DialogueLua.GetLocalizedQuestField(quest1, string.Format("Entry {0} Success", entryQuests)).asString;
            string quest1Entry1 = DialogueLua.GetLocalizedQuestField(quest1, string.Format("Entry {0} Info", entryQuests)).asString;

            QuestsObjects[7].QuestTitle.text = quest1Title;
            QuestsObjects[7].QuestDescription.text = quest1Description;
            QuestsObjects[7].QuestInfo.text = quest1Entry1;
        }


        //Dhabbie
        if (QuestLog.GetQuestState("FreeTheBird") == QuestState.Unassigned)
        {
            // FreeTheBird, slot 8. Halfway comes from the Lua variable QuestDhabbieHalfway.
            QuestsObjects[8].QuestImage.sprite = LockedQuest;
            QuestsObjects[8].QuestTitle.text = " ";
            QuestsObjects[8].QuestDescription.text = " ";
            QuestsObjects[8].QuestInfo.text = " ";
        }

        // QuestDhabbieHalfway false while Active: regular frame.
        if (QuestLog.GetQuestState("FreeTheBird") == QuestState.Active)
        {
            if (!DialogueLua.GetVariable("QuestDhabbieHalfway").asBool)
            {
                QuestsObjects[8].QuestImage.sprite = RegularBackground;
                int entryQuests = 1;
                string quest1 = "FreeTheBird";
                string quest1Title = QuestLog.GetQuestTitle(quest1);
                string quest1Description = DialogueLua.GetLocalizedQuestField(quest1, "Description").asString;
                string quest1Entry1 = DialogueLua.GetLocalizedQuestField(quest1, string.Format("Entry {0} Info", entryQuests)).asString;

                QuestsObjects[8].QuestTitle.text = quest1Title;
                QuestsObjects[8].QuestDescription.text = quest1Description;
                QuestsObjects[8].QuestInfo.text = quest1Entry1;
            }
        }

        // QuestDhabbieHalfway true while Active: halfway frame. Together with the block above,
        // exactly one of the two runs while the quest is Active.
        if (QuestLog.GetQuestState("FreeTheBird") == QuestState.Active)
        {
            if (DialogueLua.GetVariable("QuestDhabbieHalfway").asBool)
            {
                QuestsObjects[8].QuestImage.sprite = HalfWayFrame;
                int entryQuests = 1;
                string quest1 = "FreeTheBird";
                string quest1Title = QuestLog.GetQuestTitle(quest1);
                string quest1Description = DialogueLua.GetLocalizedQuestField(quest1, "Description").asString;
                string quest1Entry1 = DialogueLua.GetLocalizedQuestField(quest1, string.Format("Entry {0} Info", entryQuests)).asString;

                QuestsObjects[8].QuestTitle.text = quest1Title;
                QuestsObjects[8].QuestDescription.text = quest1Description;
                QuestsObjects[8].QuestInfo.text = quest1Entry1;
            }
        }

        // Success for slot 8 ignores QuestDhabbieHalfway.
        if (QuestLog.GetQuestState("FreeTheBird") == QuestState.Success)
        {
            QuestsObjects[8].QuestImage.sprite = SuccessFrame;
            int entryQuests = 1;
            string quest1 = "FreeTheBird";
            string quest1Title = QuestLog.GetQuestTitle(quest1);
            string quest1Description = DialogueLua.GetLocalizedQuestField(quest1, string.Format("Entry {0} Success", entryQuests)).asString;
            string quest1Entry1 = DialogueLua.GetLocalizedQuestField(quest1, string.Format("Entry {0} Info", entryQuests)).asString;

            QuestsObjects[8].QuestTitle.text = quest1Title;
            QuestsObjects[8].QuestDescription.text = quest1Description;
            QuestsObjects[8].QuestInfo.text = quest1Entry1;
        }

        // KillTheAbomination, slot 9. Halfway is decided by holding the item named in the tests
        // below, not by a Lua flag.
        if (QuestLog.GetQuestState("KillTheAbomination") == QuestState.Unassigned)
        {
            QuestsObjects[9].QuestImage.sprite = LockedQuest;
            QuestsObjects[9].QuestTitle.text = " ";
            QuestsObjects[9].QuestDescription.text = " ";
            QuestsObjects[9].QuestInfo.text = " ";
        }

        // None of the item in "MainInventory" while Active: regular frame.
        if (QuestLog.GetQuestState("KillTheAbomination") == QuestState.Active && luaIE.mmGetQuantity("MainInventory", "DeformedTesticle") < 1)
        {
            QuestsObjects[9].QuestImage.sprite = RegularBackground;
            int entryQuests = 1;
            string quest1 = "KillTheAbomination";
            string quest1Title = QuestLog.GetQuestTitle(quest1);
            string quest1Description = DialogueLua.GetLocalizedQuestField(quest1, "Description").asString;
            string quest1Entry1 = DialogueLua.GetLocalizedQuestField(quest1, string.Format("Entry {0} Info", entryQuests)).asString;

            QuestsObjects[9].QuestTitle.text = quest1Title;
            QuestsObjects[9].QuestDescription.text = quest1Description;
            QuestsObjects[9].QuestInfo.text = quest1Entry1;
        }

        // One or more of the item while Active: halfway frame, with the same text as the regular
        // case.
        if (QuestLog.GetQuestState("KillTheAbomination") == QuestState.Active && luaIE.mmGetQuantity("MainInventory", "DeformedTesticle") >= 1)
        {
            QuestsObjects[9].QuestImage.sprite = HalfWayFrame;
            int entryQuests = 1;
            string quest1 = "KillTheAbomination";
            string quest1Title = QuestLog.GetQuestTitle(quest1);
            string quest1Description = DialogueLua.GetLocalizedQuestField(quest1, "Description").asString;
            string quest1Entry1 = DialogueLua.GetLocalizedQuestField(quest1, string.Format("Entry {0} Info", entryQuests)).asString;

            QuestsObjects[9].QuestTitle.text = quest1Title;
            QuestsObjects[9].QuestDescription.text = quest1Description;
            QuestsObjects[9].QuestInfo.text = quest1Entry1;
        }

        // Success for slot 9 uses "Entry 1 Success" for the description.
        if (QuestLog.GetQuestState("KillTheAbomination") == QuestState.Success)
        {
            QuestsObjects[9].QuestImage.sprite = SuccessFrame;
            int entryQuests = 1;
            string quest1 = "KillTheAbomination";
            string quest1Title = QuestLog.GetQuestTitle(quest1);
            string quest1Description = DialogueLua.GetLocalizedQuestField(quest1, string.Format("Entry {0} Success", entryQuests)).asString;
            string quest1Entry1 = DialogueLua.GetLocalizedQuestField(quest1, string.Format("Entry {0} Info", entryQuests)).asString;

            QuestsObjects[9].QuestTitle.text = quest1Title;
            QuestsObjects[9].QuestDescription.text = quest1Description;
            QuestsObjects[9].QuestInfo.text = quest1Entry1;
        }

        // FindABardSpanner, slot 10, with halfway decided by the count of BardSpanner.
        if (QuestLog.GetQuestState("FindABardSpanner") == QuestState.Unassigned)
        {
            QuestsObjects[10].QuestImage.sprite = LockedQuest;
            QuestsObjects[10].QuestTitle.text = " ";
            QuestsObjects[10].QuestDescription.text = " ";
            QuestsObjects[10].QuestInfo.text = " ";
        }

        // BardSpanner count 0 while Active: regular frame.
        if (QuestLog.GetQuestState("FindABardSpanner") == QuestState.Active && luaIE.mmGetQuantity("MainInventory", "BardSpanner") < 1)
        {
            QuestsObjects[10].QuestImage.sprite = RegularBackground;
            int entryQuests = 1;
            string quest1 = "FindABardSpanner";
            string quest1Title = QuestLog.GetQuestTitle(quest1);
            string quest1Description = DialogueLua.GetLocalizedQuestField(quest1, "Description").asString;
            string quest1Entry1 = DialogueLua.GetLocalizedQuestField(quest1, string.Format("Entry {0} Info", entryQuests)).asString;

            QuestsObjects[10].QuestTitle.text = quest1Title;
            QuestsObjects[10].QuestDescription.text = quest1Description;
            QuestsObjects[10].QuestInfo.text = quest1Entry1;
        }

        // BardSpanner count of at least 1 while Active: halfway frame.
        if (QuestLog.GetQuestState("FindABardSpanner") == QuestState.Active && luaIE.mmGetQuantity("MainInventory", "BardSpanner") >= 1)
        {
            QuestsObjects[10].QuestImage.sprite = HalfWayFrame;
            int entryQuests = 1;
            string quest1 = "FindABardSpanner";
            string quest1Title = QuestLog.GetQuestTitle(quest1);
            string quest1Description = DialogueLua.GetLocalizedQuestField(quest1, "Description").asString;
            string quest1Entry1 = DialogueLua.GetLocalizedQuestField(quest1, string.Format("Entry {0} Info", entryQuests)).asString;

            QuestsObjects[10].QuestTitle.text = quest1Title;
            QuestsObjects[10].QuestDescription.text = quest1Description;
            QuestsObjects[10].QuestInfo.text = quest1Entry1;
        }

        // Success for slot 10 does not read the BardSpanner count.
        if (QuestLog.GetQuestState("FindABardSpanner") == QuestState.Success)
        {
            QuestsObjects[10].QuestImage.sprite = SuccessFrame;
            int entryQuests = 1;
            string quest1 = "FindABardSpanner";
            string quest1Title = QuestLog.GetQuestTitle(quest1);
            string quest1Description = DialogueLua.GetLocalizedQuestField(quest1, string.Format("Entry {0} Success", entryQuests)).asString;
            string quest1Entry1 = DialogueLua.GetLocalizedQuestField(quest1, string.Format("Entry {0} Info", entryQuests)).asString;

            QuestsObjects[10].QuestTitle.text = quest1Title;
            QuestsObjects[10].QuestDescription.text = quest1Description;
            QuestsObjects[10].QuestInfo.text = quest1Entry1;
        }


        //Engagement Ring
        if (QuestLog.GetQuestState("FindTheEngagementRing") == QuestState.Unassigned)
        {
            // FindTheEngagementRing, slot 11, with halfway decided by the count of EngagementRing.
            QuestsObjects[11].QuestImage.sprite = LockedQuest;
            QuestsObjects[11].QuestTitle.text = " ";
            QuestsObjects[11].QuestDescription.text = " ";
            QuestsObjects[11].QuestInfo.text = " ";
        }

        // No EngagementRing held while Active: regular frame.
        if (QuestLog.GetQuestState("FindTheEngagementRing") == QuestState.Active && luaIE.mmGetQuantity("MainInventory", "EngagementRing") < 1)
        {
            QuestsObjects[11].QuestImage.sprite = RegularBackground;
            int entryQuests = 1;
            string quest1 = "FindTheEngagementRing";
            string quest1Title = QuestLog.GetQuestTitle(quest1);
            string quest1Description = DialogueLua.GetLocalizedQuestField(quest1, "Description").asString;
            string quest1Entry1 = DialogueLua.GetLocalizedQuestField(quest1, string.Format("Entry {0} Info", entryQuests)).asString;

            QuestsObjects[11].QuestTitle.text = quest1Title;
            QuestsObjects[11].QuestDescription.text = quest1Description;
            QuestsObjects[11].QuestInfo.text = quest1Entry1;
        }

        // At least one EngagementRing held while Active: halfway frame.
        if (QuestLog.GetQuestState("FindTheEngagementRing") == QuestState.Active && luaIE.mmGetQuantity("MainInventory", "EngagementRing") >= 1)
        {
            QuestsObjects[11].QuestImage.sprite = HalfWayFrame;
            int entryQuests = 1;
            string quest1 = "FindTheEngagementRing";
            string quest1Title = QuestLog.GetQuestTitle(quest1);
            string quest1Description = DialogueLua.GetLocalizedQuestField(quest1, "Description").asString;
            string quest1Entry1 = DialogueLua.GetLocalizedQuestField(quest1, string.Format("Entry {0} Info", entryQuests)).asString;

            QuestsObjects[11].QuestTitle.text = quest1Title;
            QuestsObjects[11].QuestDescription.text = quest1Description;
            QuestsObjects[11].QuestInfo.text = quest1Entry1;
        }

        // Success for slot 11 uses the success frame regardless of whether the ring is still held.
        if (QuestLog.GetQuestState("FindTheEngagementRing") == QuestState.Success)
        {
            QuestsObjects[11].QuestImage.sprite = SuccessFrame;
            int entryQuests = 1;
            string quest1 = "FindTheEngagementRing";
            string quest1Title = QuestLog.GetQuestTitle(quest1);
            string quest1Description = DialogueLua.GetLocalizedQuestField(quest1, string.Format("Entry {0} Success", entryQuests)).asString;
            string quest1Entry1 = DialogueLua.GetLocalizedQuestField(quest1, string.Format("Entry {0} Info", entryQuests)).asString;

            QuestsObjects[11].QuestTitle.text = quest1Title;
            QuestsObjects[11].QuestDescription.text = quest1Description;
            QuestsObjects[11].QuestInfo.text = quest1Entry1;
        }


        //BAD BREATH ZOMBBBB
        if (QuestLog.GetQuestState("KillTheBadBreathZombie") == QuestState.Unassigned)
        {
            // KillTheBadBreathZombie, slot 12. The halfway test checks for holding
            // ThreeHeadedChicken, an item key unrelated to the quest name.
            QuestsObjects[12].QuestImage.sprite = LockedQuest;
            QuestsObjects[12].QuestTitle.text = " ";
            QuestsObjects[12].QuestDescription.text = " ";
            QuestsObjects[12].QuestInfo.text = " ";
        }

        // ThreeHeadedChicken count 0 while Active: regular frame.
        if (QuestLog.GetQuestState("KillTheBadBreathZombie") == QuestState.Active && luaIE.mmGetQuantity("MainInventory", "ThreeHeadedChicken") < 1)
        {
            QuestsObjects[12].QuestImage.sprite = RegularBackground;
            int entryQuests = 1;
            string quest1 = "KillTheBadBreathZombie";
            string quest1Title = QuestLog.GetQuestTitle(quest1);
            string quest1Description = DialogueLua.GetLocalizedQuestField(quest1, "Description").asString;
            string quest1Entry1 = DialogueLua.GetLocalizedQuestField(quest1, string.Format("Entry {0} Info", entryQuests)).asString;

            QuestsObjects[12].QuestTitle.text = quest1Title;
            QuestsObjects[12].QuestDescription.text = quest1Description;
            QuestsObjects[12].QuestInfo.text = quest1Entry1;
        }

        // ThreeHeadedChicken count of 1 or more while Active: halfway frame.
        if (QuestLog.GetQuestState("KillTheBadBreathZombie") == QuestState.Active && luaIE.mmGetQuantity("MainInventory", "ThreeHeadedChicken") >= 1)
        {
            QuestsObjects[12].QuestImage.sprite = HalfWayFrame;
            int entryQuests = 1;
            string quest1 = "KillTheBadBreathZombie";
            string quest1Title = QuestLog.GetQuestTitle(quest1);
            string quest1Description = DialogueLua.GetLocalizedQuestField(quest1, "Description").asString;
            string quest1Entry1 = DialogueLua.GetLocalizedQuestField(quest1, string.Format("Entry {0} Info", entryQuests)).asString;

            QuestsObjects[12].QuestTitle.text = quest1Title;
            QuestsObjects[12].QuestDescription.text = quest1Description;
            QuestsObjects[12].QuestInfo.text = quest1Entry1;
        }

        // Success for slot 12 does not query the inventory.
        if (QuestLog.GetQuestState("KillTheBadBreathZombie") == QuestState.Success)
        {
            QuestsObjects[12].QuestImage.sprite = SuccessFrame;
            int entryQuests = 1;
            string quest1 = "KillTheBadBreathZombie";
            string quest1Title = QuestLog.GetQuestTitle(quest1);
            string quest1Description = DialogueLua.GetLocalizedQuestField(quest1, string.Format("Entry {0} Success", entryQuests)).asString;
            string quest1Entry1 = DialogueLua.GetLocalizedQuestField(quest1, string.Format("Entry {0} Info", entryQuests)).asString;

            QuestsObjects[12].QuestTitle.text = quest1Title;
            QuestsObjects[12].QuestDescription.text = quest1Description;
            QuestsObjects[12].QuestInfo.text = quest1Entry1;
        }


        //ORC ESCREMENT TOM TOAD
        if (QuestLog.GetQuestState("FindOrcEscrementForTomToad") == QuestState.Unassigned)
        {
            // FindOrcEscrementForTomToad, slot 13. The item key is the plural "OrcEscrements",
            // while the quest name uses the singular, so the two strings are not interchangeable.
            QuestsObjects[13].QuestImage.sprite = LockedQuest;
            QuestsObjects[13].QuestTitle.text = " ";
            QuestsObjects[13].QuestDescription.text = " ";
            QuestsObjects[13].QuestInfo.text = " ";
        }

        // OrcEscrements count 0 while Active: regular frame.
        if (QuestLog.GetQuestState("FindOrcEscrementForTomToad") == QuestState.Active && luaIE.mmGetQuantity("MainInventory", "OrcEscrements") < 1)
        {
            QuestsObjects[13].QuestImage.sprite = RegularBackground;
            int entryQuests = 1;
            string quest1 = "FindOrcEscrementForTomToad";
            string quest1Title = QuestLog.GetQuestTitle(quest1);
            string quest1Description = DialogueLua.GetLocalizedQuestField(quest1, "Description").asString;
            string quest1Entry1 = DialogueLua.GetLocalizedQuestField(quest1, string.Format("Entry {0} Info", entryQuests)).asString;

            QuestsObjects[13].QuestTitle.text = quest1Title;
            QuestsObjects[13].QuestDescription.text = quest1Description;
            QuestsObjects[13].QuestInfo.text = quest1Entry1;
        }

        // OrcEscrements count of at least 1 while Active: halfway frame.
        if (QuestLog.GetQuestState("FindOrcEscrementForTomToad") == QuestState.Active && luaIE.mmGetQuantity("MainInventory", "OrcEscrements") >= 1)
        {
            QuestsObjects[13].QuestImage.sprite = HalfWayFrame;
            int entryQuests = 1;
            string quest1 = "FindOrcEscrementForTomToad";
            string quest1Title = QuestLog.GetQuestTitle(quest1);
            string quest1Description = DialogueLua.GetLocalizedQuestField(quest1, "Description").asString;
            string quest1Entry1 = DialogueLua.GetLocalizedQuestField(quest1, string.Format("Entry {0} Info", entryQuests)).asString;

            QuestsObjects[13].QuestTitle.text = quest1Title;
            QuestsObjects[13].QuestDescription.text = quest1Description;
            QuestsObjects[13].QuestInfo.text = quest1Entry1;
        }

        // Success for slot 13 uses the "Entry 1 Success" description.
        if (QuestLog.GetQuestState("FindOrcEscrementForTomToad") == QuestState.Success)
        {
            QuestsObjects[13].QuestImage.sprite = SuccessFrame;
            int entryQuests = 1;
            string quest1 = "FindOrcEscrementForTomToad";
            string quest1Title = QuestLog.GetQuestTitle(quest1);
            string quest1Description = DialogueLua.GetLocalizedQuestField(quest1, string.Format("Entry {0} Success", entryQuests)).asString;
            string quest1Entry1 = DialogueLua.GetLocalizedQuestField(quest1, string.Format("Entry {0} Info", entryQuests)).asString;

            QuestsObjects[13].QuestTitle.text = quest1Title;
            QuestsObjects[13].QuestDescription.text = quest1Description;
            QuestsObjects[13].QuestInfo.text = quest1Entry1;
        }

        //Lonybot Problem
        if (QuestLog.GetQuestState("SwitchOffTheSignal") == QuestState.Unassigned)
        {
            // SwitchOffTheSignal, slot 14. Halfway comes from the Lua variable
            // QuestLonybotHalfway.
            QuestsObjects[14].QuestImage.sprite = LockedQuest;
            QuestsObjects[14].QuestTitle.text = " ";
            QuestsObjects[14].QuestDescription.text = " ";
            QuestsObjects[14].QuestInfo.text = " ";
        }

        // QuestLonybotHalfway false while Active: regular frame.
        if (QuestLog.GetQuestState("SwitchOffTheSignal") == QuestState.Active)
        {
            if (!DialogueLua.GetVariable("QuestLonybotHalfway").asBool)
            {
                QuestsObjects[14].QuestImage.sprite = RegularBackground;
                int entryQuests = 1;
                string quest1 = "SwitchOffTheSignal";
                string quest1Title = QuestLog.GetQuestTitle(quest1);
                string quest1Description = DialogueLua.GetLocalizedQuestField(quest1, "Description").asString;
                string quest1Entry1 = DialogueLua.GetLocalizedQuestField(quest1, string.Format("Entry {0} Info", entryQuests)).asString;

                QuestsObjects[14].QuestTitle.text = quest1Title;
                QuestsObjects[14].QuestDescription.text = quest1Description;
                QuestsObjects[14].QuestInfo.text = quest1Entry1;
            }
        }

        // QuestLonybotHalfway true while Active: halfway frame, with the same text as the regular
        // case.
        if (QuestLog.GetQuestState("SwitchOffTheSignal") == QuestState.Active)
        {
            if (DialogueLua.GetVariable("QuestLonybotHalfway").asBool)
            {
                QuestsObjects[14].QuestImage.sprite = HalfWayFrame;
                int entryQuests = 1;
                string quest1 = "SwitchOffTheSignal";
                string quest1Title = QuestLog.GetQuestTitle(quest1);
                string quest1Description = DialogueLua.GetLocalizedQuestField(quest1, "Description").asString;
                string quest1Entry1 = DialogueLua.GetLocalizedQuestField(quest1, string.Format("Entry {0} Info", entryQuests)).asString;

                QuestsObjects[14].QuestTitle.text = quest1Title;
                QuestsObjects[14].QuestDescription.text = quest1Description;
                QuestsObjects[14].QuestInfo.text = quest1Entry1;
            }
        }

        // Success for slot 14 ignores QuestLonybotHalfway.
        if (QuestLog.GetQuestState("SwitchOffTheSignal") == QuestState.Success)
        {
            QuestsObjects[14].QuestImage.sprite = SuccessFrame;
            int entryQuests = 1;
            string quest1 = "SwitchOffTheSignal";
            string quest1Title = QuestLog.GetQuestTitle(quest1);
            string quest1Description = DialogueLua.GetLocalizedQuestField(quest1, string.Format("Entry {0} Success", entryQuests)).asString;
            string quest1Entry1 = DialogueLua.GetLocalizedQuestField(quest1, string.Format("Entry {0} Info", entryQuests)).asString;

            QuestsObjects[14].QuestTitle.text = quest1Title;
            QuestsObjects[14].QuestDescription.text = quest1Description;
            QuestsObjects[14].QuestInfo.text = quest1Entry1;
        }

        //WIFY
        if (QuestLog.GetQuestState("FindThePotionForBrunilde") == QuestState.Unassigned)
        {
            // FindThePotionForBrunilde, slot 15, the highest index used, which is why
            // QuestsObjects needs at least sixteen entries. Halfway is decided by the count of
            // WifyPotion.
            QuestsObjects[15].QuestImage.sprite = LockedQuest;
            QuestsObjects[15].QuestTitle.text = " ";
            QuestsObjects[15].QuestDescription.text = " ";
            QuestsObjects[15].QuestInfo.text = " ";
        }

        // WifyPotion count 0 while Active: regular frame.
        if (QuestLog.GetQuestState("FindThePotionForBrunilde") == QuestState.Active && luaIE.mmGetQuantity("MainInventory", "WifyPotion") < 1)
        {
            QuestsObjects[15].QuestImage.sprite = RegularBackground;
            int entryQuests = 1;
            string quest1 = "FindThePotionForBrunilde";
            string quest1Title = QuestLog.GetQuestTitle(quest1);
            string quest1Description = DialogueLua.GetLocalizedQuestField(quest1, "Description").asString;
            string quest1Entry1 = DialogueLua.GetLocalizedQuestField(quest1, string.Format("Entry {0} Info", entryQuests)).asString;

            QuestsObjects[15].QuestTitle.text = quest1Title;
            QuestsObjects[15].QuestDescription.text = quest1Description;
            QuestsObjects[15].QuestInfo.text = quest1Entry1;
        }

        // WifyPotion count of 1 or more while Active: halfway frame.
        if (QuestLog.GetQuestState("FindThePotionForBrunilde") == QuestState.Active && luaIE.mmGetQuantity("MainInventory", "WifyPotion") >= 1)
        {
            QuestsObjects[15].QuestImage.sprite = HalfWayFrame;
            int entryQuests = 1;
            string quest1 = "FindThePotionForBrunilde";
            string quest1Title = QuestLog.GetQuestTitle(quest1);
            string quest1Description = DialogueLua.GetLocalizedQuestField(quest1, "Description").asString;
            string quest1Entry1 = DialogueLua.GetLocalizedQuestField(quest1, string.Format("Entry {0} Info", entryQuests)).asString;

            QuestsObjects[15].QuestTitle.text = quest1Title;
            QuestsObjects[15].QuestDescription.text = quest1Description;
            QuestsObjects[15].QuestInfo.text = quest1Entry1;
        }

        // Success for the last slot. When this block ends, every slot has been written at most
        // once in this pass, and the panel keeps these values until the next refresh.
        if (QuestLog.GetQuestState("FindThePotionForBrunilde") == QuestState.Success)
        {
            QuestsObjects[15].QuestImage.sprite = SuccessFrame;
            int entryQuests = 1;
            string quest1 = "FindThePotionForBrunilde";
            string quest1Title = QuestLog.GetQuestTitle(quest1);
            string quest1Description = DialogueLua.GetLocalizedQuestField(quest1, string.Format("Entry {0} Success", entryQuests)).asString;
            string quest1Entry1 = DialogueLua.GetLocalizedQuestField(quest1, string.Format("Entry {0} Info", entryQuests)).asString;

            QuestsObjects[15].QuestTitle.text = quest1Title;
            QuestsObjects[15].QuestDescription.text = quest1Description;
            QuestsObjects[15].QuestInfo.text = quest1Entry1;
        }

    }
}
