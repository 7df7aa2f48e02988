/*
 * Ties one of three equipment-slot buttons to the scene's EnhancementInventorySystem. Selecting
 * the button reads the item name stored in the slot picked by SlotNr and passes the matching
 * InventoryItem to SetBonusDescription, or null for the "none" slot. Submitting, or pressing a
 * pointer on it, removes the slot's item unless the slot holds "none". The inventory is found with
 * FindObjectOfType on every event, and a SlotNr other than 1, 2 or 3 makes every handler do
 * nothing.
 */
using MoreMountains.CorgiEngine;
using MoreMountains.InventoryEngine;
using UnityEngine;
using UnityEngine.EventSystems;

public class EquippedStuffButtonSelect : MonoBehaviour, ISelectHandler, ISubmitHandler, IPointerDownHandler
{
    /// <summary>
    /// Each item field pairs with one fixed name string compared in OnSelect, so a new item needs a
    /// field here and a matching line in each of the three slot blocks.
    /// </summary>
    public InventoryItem PantiesItem;
    public InventoryItem SoapItem;
    public InventoryItem BeerItem;
    public InventoryItem BeansItem;
    public InventoryItem FrogItem;
    public InventoryItem TalsimanItem;
    public InventoryItem MerdeItem;
    public InventoryItem CrustsItem;

    /// <summary>
    /// Slot this button stands for: 1, 2 or 3.
    /// </summary>
    public int SlotNr;
    
    public void OnSelect(BaseEventData eventData)
    {
        
        EnhancementInventorySystem TheInventory = FindObjectOfType<EnhancementInventorySystem>();

        // The three slot blocks differ only in the field read, slotNItem for SlotNr N; a name
        // matching none of the nine strings makes no SetBonusDescription call at all.
        if (SlotNr == 1)
        {
            if (TheInventory.slot1Item == "BrunildePanties") { TheInventory.SetBonusDescription(PantiesItem); }
            if (TheInventory.slot1Item == "RottenSoap") { TheInventory.SetBonusDescription(SoapItem); }
            if (TheInventory.slot1Item == "ExpiredBeer") { TheInventory.SetBonusDescription(BeerItem); }
            if (TheInventory.slot1Item == "GrandmaBeans") { TheInventory.SetBonusDescription(BeansItem); }
            if (TheInventory.slot1Item == "FriedFrog") { TheInventory.SetBonusDescription(FrogItem); }
            if (TheInventory.slot1Item == "HeavyMetalTalisman") { TheInventory.SetBonusDescription(TalsimanItem); }
            if (TheInventory.slot1Item == "EauDeLaMerde") { TheInventory.SetBonusDescription(MerdeItem); }
            if (TheInventory.slot1Item == "HoboCrusts") { TheInventory.SetBonusDescription(CrustsItem); }
            // The string "none" marks an empty slot and is the only case that passes null.
            if (TheInventory.slot1Item == "none") { TheInventory.SetBonusDescription(null); }
        }

        if (SlotNr == 2)
        {
            if (TheInventory.slot2Item == "BrunildePanties") { TheInventory.SetBonusDescription(PantiesItem); }
            if (TheInventory.slot2Item == "RottenSoap") { TheInventory.SetBonusDescription(SoapItem); }
            if (TheInventory.slot2Item == "ExpiredBeer") { TheInventory.SetBonusDescription(BeerItem); }
            if (TheInventory.slot2Item == "GrandmaBeans") { TheInventory.SetBonusDescription(BeansItem); }
            if (TheInventory.slot2Item == "FriedFrog") { TheInventory.SetBonusDescription(FrogItem); }
            if (TheInventory.slot2Item == "HeavyMetalTalisman") { TheInventory.SetBonusDescription(TalsimanItem); }
            if (TheInventory.slot2Item == "EauDeLaMerde") { TheInventory.SetBonusDescription(MerdeItem); }
            if (TheInventory.slot2Item == "HoboCrusts") { TheInventory.SetBonusDescription(CrustsItem); }
            if (TheInventory.slot2Item == "none") { TheInventory.SetBonusDescription(null); }
        }
        
        if (SlotNr == 3)
        {
            if (TheInventory.slot3Item == "BrunildePanties") { TheInventory.SetBonusDescription(PantiesItem); }
            if (TheInventory.slot3Item == "RottenSoap") { TheInventory.SetBonusDescription(SoapItem); }
            if (TheInventory.slot3Item == "ExpiredBeer") { TheInventory.SetBonusDescription(BeerItem); }
            if (TheInventory.slot3Item == "GrandmaBeans") { TheInventory.SetBonusDescription(BeansItem); }
            if (TheInventory.slot3Item == "FriedFrog") { TheInventory.SetBonusDescription(FrogItem); }
            if (TheInventory.slot3Item == "HeavyMetalTalisman") { TheInventory.SetBonusDescription(TalsimanItem); }
            if (TheInventory.slot3Item == "EauDeLaMerde") { TheInventory.SetBonusDescription(MerdeItem); }
            if (TheInventory.slot3Item == "HoboCrusts") { TheInventory.SetBonusDescription(CrustsItem); }
            if (TheInventory.slot3Item == "none") { TheInventory.SetBonusDescription(null); }
        }
        
    }

    
    /// <summary>
    /// Submit removes this slot's item; an empty slot returns early, so RemoveItem is only called
    /// for a filled slot.
    /// </summary>
    public void OnSubmit(BaseEventData eventData)
    {
        EnhancementInventorySystem TheInventory = FindObjectOfType<EnhancementInventorySystem>();
        
        if (SlotNr == 1)
        {
            if (TheInventory.slot1Item == "none") {return;}
            TheInventory.RemoveItem(1);
        }
        
        if (SlotNr == 2)
        {
            if (TheInventory.slot2Item == "none") {return;}
            TheInventory.RemoveItem(2);
        }
        
        if (SlotNr == 3)
        {
            if (TheInventory.slot3Item == "none") {return;}
            TheInventory.RemoveItem(3);
        }
        

    }

    /// <summary>
    /// Same removal as OnSubmit, so a mouse or touch press also unequips; it fires on press, not on
    /// release.
    /// </summary>
    public void OnPointerDown(PointerEventData eventData)
    {
        EnhancementInventorySystem TheInventory = FindObjectOfType<EnhancementInventorySystem>();
        
        if (SlotNr == 1)
        {
            if (TheInventory.slot1Item == "none") {return;}
            TheInventory.RemoveItem(1);
        }
        
        if (SlotNr == 2)
        {
            if (TheInventory.slot2Item == "none") {return;}
            TheInventory.RemoveItem(2);
        }
        
        if (SlotNr == 3)
        {
            if (TheInventory.slot3Item == "none") {return;}
            TheInventory.RemoveItem(3);
        }
    }
}
