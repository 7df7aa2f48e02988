/*
 * Shows the selected inventory item's details in the UI, passes every displayed text through the
 * Dialogue System's DialogueManager.GetLocalizedText, and drives a vendor buy/sell panel.
 * Inventory events arrive in OnMMEvent, which filters them by inventory name and sends Select and
 * InventoryOpens events to DisplayDetails. DisplayDetails either fades the panel or starts one of
 * two fill coroutines. FillDetailFields writes the base fields, then the class label, its color
 * and which damage, range and bonus widgets are visible. It then finds the input manager and an
 * open vendor so it can refresh prices and show or hide the vendor UI for the item in the selected
 * slot.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using MoreMountains.Tools;
using MoreMountains.Feedbacks;
using MoreMountains.InventoryEngine;
using MoreMountains.CorgiEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace MoreMountains.InventoryEngine
{
    public class ClunkyHeroInventoryDetails : InventoryDetails
    {
      /// <summary>
      /// These fixed colors tint the Class label, one per item class, and are set in
      /// FillDetailFields.
      /// </summary>
      Color arancione = new Color(0.9f, 0.8f, 0.1f);
      Color ciano = new Color(0.2f, 0.7f, 0.8f);
      Color grigio = new Color(0.6f, 0.6f, 0.6f);
      Color viola = new Color(0.5f, 0.1f, 0.6f);
      Color rossiccio = new Color(0.8f, 0f, 0f);
      Color blu = new Color(0.4f, 0.4f, 1f);
      Color verdino = new Color(0.2f, 0.7f, 0.4f);
      Color rosa = new Color(1f, 0.6f, 0.8f);
      Color marrone = new Color(0.6f, 0.2f, 0.1f);
      Color giallo = new Color(0.9f, 0.92f, 0.08f);

      /// <summary>
      /// Only used when multiInventory is true. Event inventory names are compared to each entry
      /// with exact string equality.
      /// </summary>
      [MMInformation("If Multi Inventory is checked those inventories won't be handled. Put here exact Inventory Name you want to disable. Case sensitive", MMInformationAttribute.InformationType.Info, false)]
      public string[] disabledInventories;
      

      [Header("Multi Inventory Details Setup")]
      [MMInformation("If checked then this display will handle every active inventory you have on scene. If you want to use vendor or storage it must be checked.", MMInformationAttribute.InformationType.Info, false)]

      public bool multiInventory = true;
      /// <summary>
      /// These widgets must be assigned whenever Class is assigned: FillDetailFields toggles them
      /// without null checks once Class is non-null.
      /// </summary>
      public Text Class;
      public GameObject Damage;
      public Text DamageValue;
      public GameObject Range;
      public Text RangeValue;
      public GameObject BonusRequirement;
      public Text BonusEffect;


      /// <summary>
      /// This panel is toggled only when an enabled vendor is open and the selected slot holds an
      /// item.
      /// </summary>
      [Header("Vendor UI Setup")]
      public GameObject vendorUI;
      public GameObject sellButton;
      public GameObject buyButton;
      public Text vendorPrice;
      public Image currencyImage; 
      /// <summary>
      /// Items are matched to these entries by asset name, not by reference, and a match hides the
      /// vendor UI for that item.
      /// </summary>
      [Header("Vendor Disable Buy / Sell Items")]
      public InventoryItem[] disabledItems;
     
      
      

      /// <summary>
    /// Triggered when an inventory event happens
    /// </summary>
    /// <param name="inventoryEvent">Inventory event.</param>
    public override void OnMMEvent(MMInventoryEvent inventoryEvent)
		{
            // With multiInventory off, only events aimed at this display's own TargetInventoryName
            // get through. With it on, events from every inventory get through except the names
            // listed in disabledInventories.
            if (!multiInventory)
            {
                if (inventoryEvent.TargetInventoryName != TargetInventoryName) { return; }
            }
            else 
            {
              foreach (string disabledInventory in disabledInventories)
              {
                 if(inventoryEvent.TargetInventoryName == disabledInventory) { return; }            
                
              }
            }

			// Select and InventoryOpens both show the event's item. Every other event type is
			// ignored here.
			switch (inventoryEvent.InventoryEventType)
			{
				case MMInventoryEventType.Select:
					DisplayDetails(inventoryEvent.EventItem);
					break;

				case MMInventoryEventType.InventoryOpens:
					DisplayDetails(inventoryEvent.EventItem);
					break;
			}
		}

        /// <summary>
        /// Displays the details.
        /// </summary>
        /// <param name="item">Item.</param>
        public override void DisplayDetails(InventoryItem item)
		{
			// An empty slot either fades the panel out or shows the default texts, depending on
			// HideOnEmptySlot.
			if (InventoryItem.IsNull(item))
			{
				// The Hidden flag ensures the fade starts only once while the panel stays hidden.
				// Repeated empty selections don't restart it.
				if (HideOnEmptySlot && !Hidden)
				{
					StartCoroutine(MMFade.FadeCanvasGroup(_canvasGroup, _fadeDelay, 0f, true));
					Hidden = true;
				}

				// When HideOnEmptySlot is on, the panel is only faded and its old contents stay in
				// place under the fade.
				if (!HideOnEmptySlot)
				{
					StartCoroutine(FillDetailFieldsWithDefaults(0f));
					
				}
			}
			else
			{
				// The fields are filled before the fade-in starts, so the panel becomes visible
				// with the new item's data.
				StartCoroutine(FillDetailFields(item,0f));
				if (HideOnEmptySlot && Hidden)
				{
					StartCoroutine(MMFade.FadeCanvasGroup(_canvasGroup, _fadeDelay, 1f, true));
					Hidden = false;
				}
			}
		}

        /// <summary>
        /// Updates the item details with a small coroutine delay
        /// </summary>
        /// <param name="item"></param>
        /// <param name="initialDelay"></param>
        public virtual void UpdateItemDetails(InventoryItem item, float initialDelay)
        {
            // Lets other components refresh the panel after a delay without going through an
            // inventory event.
            StartCoroutine(FillDetailFields(item, initialDelay));
        }

        /// <summary>
        /// Fills the detail fields with the item's data
        /// </summary>
        /// <param name="item">Inventory item.</param>
        /// <param name="initialDelay">Initial delay.</param>
        protected override IEnumerator FillDetailFields(InventoryItem item, float initialDelay)
		{
			// Every field write below happens only after this wait, including the vendor lookup.
			yield return new WaitForSeconds(initialDelay);

            if (Title != null)
            {
            
                // Item names and descriptions are used as localization keys. The text shown
                // depends on what DialogueManager returns for each key.
                Title.text = PixelCrushers.DialogueSystem.DialogueManager.GetLocalizedText(item.ItemName);               
            
            }

			if (ShortDescription != null)
			{
				ShortDescription.text = PixelCrushers.DialogueSystem.DialogueManager.GetLocalizedText(item.ShortDescription);
			}

			if (Description != null)
			{			
				Description.text = PixelCrushers.DialogueSystem.DialogueManager.GetLocalizedText(item.Description);
			}

            if(Quantity != null)
            {
                Quantity.text = item.Quantity.ToString();
            }

            if (Icon != null)
            {
                Icon.sprite = item.Icon;
            }

            if (Class != null)
            {
              // Each class check is an independent if. When no class matches, the label and widget
              // visibility keep their previous values.
              if (item.ClunkyItemClass == ClunkyItemClasses.Consumables)
              {
                  Class.text = PixelCrushers.DialogueSystem.DialogueManager.GetLocalizedText("Consumables");
                  Class.color = arancione;
                  Damage.SetActive(false);
                  Range.SetActive(false);
                  BonusEffect.gameObject.SetActive(false);
                  BonusRequirement.SetActive(false);
              }

              if (item.ClunkyItemClass == ClunkyItemClasses.RareItem) //if rare
              {
                  Class.text = PixelCrushers.DialogueSystem.DialogueManager.GetLocalizedText("Rare Item");
                  Class.color = viola;
                  Damage.SetActive(false);
                  Range.SetActive(false);
                  BonusEffect.gameObject.SetActive(false);
                  BonusRequirement.SetActive(false);

              }
              if (item.ClunkyItemClass == ClunkyItemClasses.SlotUnlocker)
              {
                  Class.text = PixelCrushers.DialogueSystem.DialogueManager.GetLocalizedText("Slot Unlocker");
                  Class.color = rosa;
                  Damage.SetActive(false);
                  Range.SetActive(false);
                  BonusEffect.gameObject.SetActive(false);
                  BonusRequirement.SetActive(false);
              }
              if (item.ClunkyItemClass == ClunkyItemClasses.TemporaryEffector)
              {
                  Class.text = PixelCrushers.DialogueSystem.DialogueManager.GetLocalizedText("Temporary Effector");
                  Class.color = ciano;
                  Damage.SetActive(false);
                  Range.SetActive(false);
                  BonusEffect.gameObject.SetActive(false);
                  BonusRequirement.SetActive(false);
              }
              if (item.ClunkyItemClass == ClunkyItemClasses.Useless)
              {
                  Class.text = PixelCrushers.DialogueSystem.DialogueManager.GetLocalizedText("Useless/Sell");
                  Class.color = grigio;
                  Damage.SetActive(false);
                  Range.SetActive(false);
                  BonusEffect.gameObject.SetActive(false);
                  BonusRequirement.SetActive(false);
              }
              // Only weapons show numeric Damage and Range, written with the default ToString
              // formatting.
              if (item.ClunkyItemClass == ClunkyItemClasses.Weapon)
              {
                  Class.text = PixelCrushers.DialogueSystem.DialogueManager.GetLocalizedText("Weapon"); 
                  Class.color = blu;
                  Damage.SetActive(true);
                  DamageValue.text = item.Damage.ToString();
                  Range.SetActive(true);
                  RangeValue.text = item.Range.ToString();
                  BonusEffect.gameObject.SetActive(false);
                  BonusRequirement.SetActive(false);
              }
              if (item.ClunkyItemClass == ClunkyItemClasses.Key)
              {
                  Class.text = PixelCrushers.DialogueSystem.DialogueManager.GetLocalizedText("Key"); 
                  Class.color = marrone;
                  Damage.SetActive(false);
                  Range.SetActive(false);
                  BonusEffect.gameObject.SetActive(false);
                  BonusRequirement.SetActive(false);
              }
              if (item.ClunkyItemClass == ClunkyItemClasses.QuestItem)
              {
                  Class.text = PixelCrushers.DialogueSystem.DialogueManager.GetLocalizedText("Quest Item"); 
                  Class.color = verdino;
                  Damage.SetActive(false);
                  Range.SetActive(false);
                  BonusEffect.gameObject.SetActive(false);
                  BonusRequirement.SetActive(false);
              }
              if (item.ClunkyItemClass == ClunkyItemClasses.Map)
              {
                  Class.text = PixelCrushers.DialogueSystem.DialogueManager.GetLocalizedText("Map"); 
                  Class.color = rossiccio;
                  Damage.SetActive(false);
                  Range.SetActive(false);
                  BonusEffect.gameObject.SetActive(false);
                  BonusRequirement.SetActive(false);
              }
              // Only bonus items show BonusEffect, whose text is also passed through localization,
              // together with BonusRequirement.
              if (item.ClunkyItemClass == ClunkyItemClasses.BonusItem)
              {
                  Class.text = PixelCrushers.DialogueSystem.DialogueManager.GetLocalizedText("Bonus Item"); 
                  Class.color = giallo;
                  Damage.SetActive(false);
                  Range.SetActive(false);
                  BonusEffect.gameObject.SetActive(true);
                  BonusEffect.text = PixelCrushers.DialogueSystem.DialogueManager.GetLocalizedText(item.BonusEffect);
                  BonusRequirement.SetActive(true);
                }
            
            }

            // Both lookups search the scene each time the details are filled.
            ClunkyHeroInventoryInputManager inputManager = FindObjectOfType<ClunkyHeroInventoryInputManager>();

            Vendor vendor = null;

            // The loop doesn't stop at the first match. If several enabled vendors are open, the
            // last one found is used.
            foreach (Vendor v in FindObjectsOfType<Vendor>())
            {
                if (v.enabled)
                {
                    if (v.isOpen)
                    {
                        vendor = v;
                    }
                }
            }

            // Prices are refreshed whenever an input manager exists, even when no vendor is open.
            if (inputManager != null)
            {
                inputManager.UpdateItemPrice();
            }

            if (vendor != null)
            {
                if (vendor.isOpen)
                {
                    if (inputManager != null)
                    {
                        // The item is read straight from the slot's inventory content by index
                        // rather than from the item passed in, so it reflects the currently
                        // selected slot.
                        InventorySlot slot = inputManager.CurrentlySelectedInventorySlot;
                        Inventory inventory = slot.ParentInventoryDisplay.TargetInventory;
                        int index = slot.Index;
                        InventoryItem invItem = inventory.Content[index];

                        if (invItem != null)
                        {
                            bool disabled = false;
                            // Every entry is checked. One name match is enough to mark the item as
                            // disabled for buying and selling.
                            foreach (InventoryItem disabledItem in disabledItems)
                            {
                                if (disabledItem.name == invItem.name)
                                {
                                    disabled = true;
                                }
                            }
                            vendor.UpdateVendorItemDisplay();
                            // The vendor UI is re-enabled for any item that isn't listed, so it
                            // doesn't stay hidden after a disabled item was shown.
                            vendorUI.SetActive(!disabled);
                        }
                    }
                }
            }
        }



        /// <summary>
        /// Fill detail fields
        /// </summary>
        /// <returns>The detail fields.</returns>
        protected override IEnumerator FillDetailFieldsWithDefaults(float initialDelay)
		{
			// Only the five base fields get defaults. The class label and the damage, range and
			// bonus widgets keep whatever they last showed.
			yield return new WaitForSeconds(initialDelay);

			if (Title != null)
			{
				Title.text = PixelCrushers.DialogueSystem.DialogueManager.GetLocalizedText(DefaultTitle);
			}

			if (ShortDescription != null)
			{
				ShortDescription.text = PixelCrushers.DialogueSystem.DialogueManager.GetLocalizedText(DefaultShortDescription);
			}

			if (Description != null)
			{
				Description.text = PixelCrushers.DialogueSystem.DialogueManager.GetLocalizedText(DefaultDescription);
			}

			if (Quantity != null)
			{
				// DefaultQuantity is written as is, while the other default texts go through
				// localization.
				Quantity.text = DefaultQuantity;
			}

			if (Icon != null)
			{
				Icon.sprite = DefaultIcon;
			}
		}


	}
}
