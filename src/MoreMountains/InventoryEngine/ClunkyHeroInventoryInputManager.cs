/*
 * Turns the base inventory input manager into the game's full inventory screen. Each frame it
 * reads keyboard and axis input, and from that it drives vendor buying and selling, storage
 * transfers, stack splitting, slot-to-slot moves and timed warning popups. Input handling, the
 * info panel and the move logic talk through shared fields. _isInfoPanelOpened and _split decide
 * whether the quantity keys go to the open Vendor or to the split counter, and _isMoving with the
 * From/To fields holds a picked-up item between the first and second move press. Most UI changes
 * run through coroutines with short WaitForSeconds delays, so navigation comes back and the
 * selection marker reselects a slot only after the displays have been rebuilt. Opening the
 * inventory pauses and freezes the first player; closing it undoes that and also closes any open
 * storage, vendor and info panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using MoreMountains.CorgiEngine;
using MoreMountains.Tools;
using PixelCrushers.DialogueSystem;

namespace MoreMountains.InventoryEngine
{
    public class ClunkyHeroInventoryInputManager : InventoryInputManager
    {
        /// <summary>
        /// Each key name is passed to Input.GetKeyDown and checked together with its Alt
        /// counterpart using OR, so giving both the same value simply leaves one working key.
        /// </summary>
        public string IncreaseQuantityKey = "+";
		public string IncreaseQuantityAltKey = "+";
		public string DecreaseQuantityKey = "-";
		public string DecreaseQuantityAltKey = "-";
		/// <summary>
		/// The action key presses the confirm button while the info panel is open; otherwise, while
		/// a vendor is in use, it opens the buy or sell panel for the selected slot.
		/// </summary>
		public string ActionKey = "x";
		public string ActionAltKey = "x";
		/// <summary>
		/// Only closes the info panel; the inherited CancelKey is checked alongside it.
		/// </summary>
		public string CancelAltKey = "r";

		/// <summary>
		/// Starts true, so CheckForSecondClick stays idle until MoveWithMouse clears it. While it
		/// is false and a move is pending, any change of selection completes the move.
		/// </summary>
		protected bool _useKeyboardJoypad = true;

		/// <summary>
		/// When cleared, pressing the move or the equip/use key ends input handling for that frame
		/// before anything happens; the keys checked earlier still work.
		/// </summary>
		public bool InputsActive = true;

		/// <summary>
		/// Panel shown for buy, sell and split confirmation; OpenInfoPanel replaces its confirm
		/// listeners each time it runs.
		/// </summary>
		public GameObject infoPanel;
        public AudioSource soundNoReply;
        public AudioSource soundBuySell;
		/// <summary>
		/// Each warning is shown with MenuOn and hidden again by its own Off coroutine after a
		/// fixed delay.
		/// </summary>
		public MenuFade warningNoMoney;
		public MenuFade warningNoInventorySpace;
		public MenuFade warningNoBonusSlots;
		public MenuFade warningNoBonusSlotsUnlocked;
		public MenuFade warningMapUnlocked;
		public MenuFade warningBonusSlotUnlocked;
		public MenuFade warningBonusItemUnlocked;
		public MenuFade warningCantSell;
		/// <summary>
		/// Hidden in split mode, because a split has no price.
		/// </summary>
		public GameObject priceContainer;
        public GameObject increaseButton;
        public GameObject decreaseButton;
        public Button confirmButton;
        public Text quantityText;
        public Text priceText;
        public Image currencyImage;

        /// <summary>
        /// Latches the horizontal axis so a held stick changes the quantity only once. Update
        /// clears the latch only when Player1_Horizontal reads exactly zero, so a stick resting
        /// slightly off-centre keeps it set.
        /// </summary>
        private bool axisInUse = false;

		/// <summary>
		/// When set, OpenInventory returns at once and nothing opens.
		/// </summary>
		public bool PreventInventory = false;

		/// <summary>
		/// Move state kept between the two presses of a move: the From fields are filled on
		/// pick-up, the To fields on drop, and _oldSprite holds the source slot's image before it
		/// is swapped for MovedSprite.
		/// </summary>
		protected Sprite _oldSprite;
		protected Inventory _inventoryFrom;
		protected Inventory _inventoryTo;
		protected InventorySlot _slotFrom;
		protected InventorySlot _slotTo;
		protected int _indexFrom;
		protected int _indexTo;
		protected int _quantityFrom;
		protected int _quantityTo;
		protected InventoryItem _inventoryItemFrom;
		protected InventoryItem _inventoryItemTo;
		protected bool _isMoving;

		/// <summary>
		/// True in split mode, where the quantity keys step the split counter instead of the vendor
		/// quantity; CloseInfoPanel clears it.
		/// </summary>
		protected bool _split;
		/// <summary>
		/// Only the buy and sell paths of OpenInfoPanel set this; the split path does not.
		/// </summary>
		protected bool _isInfoPanelOpened;

		[HideInInspector]
        public bool _isPressed = false;
        [HideInInspector]
        public bool _inVendor = false;
        /// <summary>
        /// Switches MultiInventoryMove from two-press moves to one-press transfers between the
        /// storage and main inventories.
        /// </summary>
        public bool _inStorage = false;
				[HideInInspector]
				public bool InventoryOpenPublic = false;

				/// <summary>
				/// Start hides these canvases, OpenInventory fades them in and CloseInventory fades
				/// them out.
				/// </summary>
				public CanvasGroup navigationArrows;
				public CanvasGroup canvasMap;
				public CanvasGroup canvasQuests;
				public CanvasGroup canvasSkills;

				public PanelsSlider panelSliderScript;

				/// <summary>
				/// Found once in Awake; UpdateItemPrice does nothing if it is missing.
				/// </summary>
				protected ClunkyHeroInventoryDetails _itemDetails;

		/// <summary>
		/// Has an empty body, so any call to Move does nothing here; moving goes through
		/// MoveWithKeyboardJoypad and MoveWithMouse instead.
		/// </summary>
		public override void Move()
		{

		}

		/// <summary>
		/// Runs the base update (which handles input) first, then the mouse-move check, then syncs
		/// InventoryOpenPublic and releases the axis latch.
		/// </summary>
		protected override void Update()
		{
           base.Update();
		   CheckForSecondClick ();
           if (InventoryOpen)
           {
       		  InventoryOpenPublic = true;
           }
           if (!InventoryOpen)
           {
                InventoryOpenPublic = false;
           }
            if (Input.GetAxis("Player1_Horizontal") == 0f)
            {
                axisInUse = false;
            }
		}

		protected virtual void Awake()
		{
			_itemDetails = FindObjectOfType<ClunkyHeroInventoryDetails>();
		}

		/// <summary>
		/// Starts the arrows, map, quests and skills canvases fully transparent and skips any that
		/// are unassigned.
		/// </summary>
		protected override void Start()
		{
			base.Start();
			if (navigationArrows != null)
            {
                navigationArrows.alpha = 0;
            }
            if (canvasMap != null)
            {
                canvasMap.alpha = 0;
            }
            if (canvasQuests != null)
            {
                canvasQuests.alpha = 0;
            }
            if (canvasSkills != null)
            {
                canvasSkills.alpha = 0;
            }

		}

		/// <summary>
		/// Checks the key groups in a fixed order every frame, and several groups can fire in the
		/// same frame. The toggle and cancel keys work even while the inventory is closed. When
		/// InputOnlyWhenOpen is set, everything after that check needs the inventory to be open.
		/// </summary>
		protected override void HandleInventoryInput()
		{
			if ( Input.GetKeyDown(ToggleInventoryKey) || Input.GetKeyDown(ToggleInventoryAltKey) ) { 
                    if (!InventoryOpen)
                    {
					    // _isPressed is true only for the duration of the CloseInventory call made
					    // from this key.
					    _isPressed = false;
                        OpenInventory();
				    }
				    else 
                    {
                        _isPressed = true;
				        CloseInventory();
						_isPressed = false;
                    }
			}
			// Cancel closes the info panel and reselects the current slot index; with no panel
			// open it does nothing.
			if ( Input.GetKeyDown(CancelKey) || Input.GetKeyDown(CancelAltKey) ){ 
                if (_isInfoPanelOpened)
                {
                    CloseInfoPanel(CurrentlySelectedInventorySlot.Index);
                }
			}

			if ( InputOnlyWhenOpen && !InventoryOpen ){ 
                return; 
            }

			// Fires on a key press or whenever the axis is at least 0.1 to the right. The
			// axisInUse latch turns a held stick into a single step.
			if ( Input.GetKeyDown(IncreaseQuantityKey) || Input.GetKeyDown(IncreaseQuantityAltKey) || Input.GetAxis("Player1_Horizontal") >= 0.1f) 
			{
                if(!axisInUse)
                {
                    axisInUse = true;
			        // we increase our quantity
                    if (!_split)
                    {
                        // Scans every Vendor and keeps the last one that is both enabled and open;
                        // if none is open, the press does nothing.
                        Vendor openVendor = null;
                        foreach (Vendor vendor in FindObjectsOfType<Vendor>())
                        {
                            if (vendor.enabled)
                            {
                                if (vendor.isOpen)
                                {
                                    openVendor = vendor;
                                }
                            }
                        }
                        if(openVendor != null)
                        {
                            openVendor.IncreaseQuantity();
                        }
                    }
                    else
                    {
                        IncreaseQuantitySplit();
                    }
                }
			}
			// Mirror of the increase branch: a key press or an axis at -0.1 or below, with the
			// same latch.
			if ( Input.GetKeyDown(DecreaseQuantityKey) || Input.GetKeyDown(DecreaseQuantityAltKey) || Input.GetAxis("Player1_Horizontal") <= -0.1f) 
			{
                if(!axisInUse)
                {
                    axisInUse = true;
			        // we decrease our quantity
                    if (!_split)
                    {
                        Vendor openVendor = null;
                        foreach (Vendor vendor in FindObjectsOfType<Vendor>())
                        {
                            if (vendor.enabled)
                            {
                                if (vendor.isOpen)
                                {
                                    openVendor = vendor;
                                }
                            }
                        }
                        if(openVendor != null)
                        {
                            openVendor.DecreaseQuantity();
                        }
                    }
                    else
                    {
                        DecreaseQuantitySplit();
                    }
                }
			}
			if ( Input.GetKeyDown(ActionKey) || Input.GetKeyDown(ActionAltKey) ) 
			{
                // With the panel open, the action key acts like a click on confirm and runs the
                // listeners that OpenInfoPanel attached.
                if (_isInfoPanelOpened)
                {
                    // Buy/Sell/Split
                    confirmButton.onClick.Invoke();
                }
                else if (_inVendor && CurrentlySelectedInventorySlot != null)
                {
                    Vendor openVendor = null; 
                    foreach (Vendor vendor in FindObjectsOfType<Vendor>())
                    {
                        if (vendor.enabled)
                        {
                            if (vendor.isOpen)
                            {
                                openVendor = vendor;
                            }
                        }
                    }

                    if(openVendor != null)
                    {
                        // The current display's inventory name decides the direction: the vendor's
                        // stock means buying, the main inventory means selling.
                        if (_currentInventoryDisplay.TargetInventory.name == openVendor.vendorInventory.name)
                        {
                            InventoryItem item = CurrentlySelectedInventorySlot.ParentInventoryDisplay.TargetInventory.Content[CurrentlySelectedInventorySlot.Index];
                            if (item != null)
                            {   
                                // Buying is refused up front, with a sound and a warning, when the
                                // main inventory can't take the item.
                                if(CheckIfCanAddItem(openVendor.mainInventory, item))
                                {
                                    OpenInfoPanel("buy");
                                    DisableNavigation();
                                }
                                else
                                {
                                    soundNoReply.Play();
                                    warningNoInventorySpace.MenuOn();
                                    StartCoroutine(OffWarningNoInventorySpace());
                                }    
                            }
                        }
                        else if (_currentInventoryDisplay.TargetInventory.name == openVendor.mainInventory.name)
                        {
                            InventoryItem item = CurrentlySelectedInventorySlot.ParentInventoryDisplay.TargetInventory.Content[CurrentlySelectedInventorySlot.Index];
                            // Selling needs a nonzero list price and CanSell on the item; an empty slot does nothing.
                            if (item != null)
                            if (FindObjectOfType<ClunkyPriceList>().GetItemPrice(CurrentlySelectedInventorySlot.ParentInventoryDisplay.TargetInventory.Content[CurrentlySelectedInventorySlot.Index]) != 0 && item.CanSell)
                            {
                                OpenInfoPanel("sell");
                                DisableNavigation();
                            }
                            else
                            {
                                soundNoReply.Play();
                                warningCantSell.MenuOn();
                                StartCoroutine(OffWarningCantSell()); 
                            }
                        }
                    }
                }
			}
			// Switches to the previous display only while a vendor (and no confirmation panel) or
			// a storage is open. GoToInventory is called once to test the result and once more to
			// assign it.
			if ( Input.GetKeyDown(PrevInvKey) || Input.GetKeyDown(PrevInvAltKey) ) 
			{
                // FindObjectOfType gives just one Vendor and one Storage, so only those instances
                // are checked here.
                Vendor vendor = FindObjectOfType<Vendor>();
                Storage storage = FindObjectOfType<Storage>();
                if(vendor != null)
                {
                    if(!_isInfoPanelOpened && vendor.isOpen)
                    {
                        if(_currentInventoryDisplay.GoToInventory(-1) != null)
                        {
                            _currentInventoryDisplay = _currentInventoryDisplay.GoToInventory(-1);
                            // During a pending move, the selection jumps to the first free slot of
                            // the new display so the drop lands there.
                            if (_isMoving)
                            {
                                int freeSlot = FindFirstFreeSlot(_currentInventoryDisplay.TargetInventory);
                                ClunkyHeroInventorySelectionMarker selectionMarker = FindObjectOfType<ClunkyHeroInventorySelectionMarker>();
                                if(selectionMarker != null)
                                {
                                    selectionMarker.SelectSlotInInventory(_currentInventoryDisplay, freeSlot);
                                }
                            }
                        }
                    }
                }
                if(storage != null)
                {
                    if(storage.isOpen)
                    {
                        if(_currentInventoryDisplay.GoToInventory(-1) != null)
                        {
                            _currentInventoryDisplay = _currentInventoryDisplay.GoToInventory(-1);
                            if (_isMoving)
                            {
                                int freeSlot = FindFirstFreeSlot(_currentInventoryDisplay.TargetInventory);
                                ClunkyHeroInventorySelectionMarker selectionMarker = FindObjectOfType<ClunkyHeroInventorySelectionMarker>();
                                if(selectionMarker != null)
                                {
                                    selectionMarker.SelectSlotInInventory(_currentInventoryDisplay, freeSlot);
                                }
                            }
                        }
                    }
                }
			}
			// Same as the previous-inventory branch, stepping by +1.
			if ( Input.GetKeyDown(NextInvKey) || Input.GetKeyDown(NextInvAltKey) ) 
			{
                Vendor vendor = FindObjectOfType<Vendor>();
                Storage storage = FindObjectOfType<Storage>();
                if(vendor != null)
                {
                    if(!_isInfoPanelOpened && vendor.isOpen)
                    {
                        if(_currentInventoryDisplay.GoToInventory(1) != null)
                        {
                            _currentInventoryDisplay = _currentInventoryDisplay.GoToInventory(1);
                            if (_isMoving)
                            {
                                int freeSlot = FindFirstFreeSlot(_currentInventoryDisplay.TargetInventory);
                                ClunkyHeroInventorySelectionMarker selectionMarker = FindObjectOfType<ClunkyHeroInventorySelectionMarker>();
                                if(selectionMarker != null)
                                {
                                    selectionMarker.SelectSlotInInventory(_currentInventoryDisplay, freeSlot);
                                }
                            }
                        }
                    }
                }
                if(storage != null)
                {
                    if(storage.isOpen)
                    {
                        if(_currentInventoryDisplay.GoToInventory(1) != null)
                        {
                            _currentInventoryDisplay = _currentInventoryDisplay.GoToInventory(1);
                            if (_isMoving)
                            {
                                int freeSlot = FindFirstFreeSlot(_currentInventoryDisplay.TargetInventory);
                                ClunkyHeroInventorySelectionMarker selectionMarker = FindObjectOfType<ClunkyHeroInventorySelectionMarker>();
                                if(selectionMarker != null)
                                {
                                    selectionMarker.SelectSlotInInventory(_currentInventoryDisplay, freeSlot);
                                }
                            }
                        }
                    }
                }
			}

			// Move and equip/use need a selected slot and no vendor in use.
			if ( Input.GetKeyDown(MoveKey) || Input.GetKeyDown(MoveAltKey) ) 
			{
                if (!InputsActive) { return; }
				if ( (!_inVendor) && (CurrentlySelectedInventorySlot != null) )
				{
					MoveWithKeyboardJoypad();
				}
			}
			if ( Input.GetKeyDown(EquipOrUseKey) || Input.GetKeyDown(EquipOrUseAltKey) ) 
			{
                if (!InputsActive) { return; }
                if ( (!_inVendor) && (CurrentlySelectedInventorySlot != null) )
				{
					EquipOrUse();
					// Reselects after equip/use so the highlight stays on the slot, as long as one
					// is still selected.
					if (CurrentlySelectedInventorySlot != null)
					{
						CurrentlySelectedInventorySlot.Select();
					}
                }
			}
		}

        /// <summary>
        /// Returns true when inv has a free slot, or when any item in inv with the same ItemName
        /// has a Quantity below its MaximumStack; the quantity being added is not considered. For
        /// example, a full inventory holding Potion at 3 of 5 accepts another Potion, but with
        /// every Potion stack at 5 it returns false.
        /// </summary>
        public virtual bool CheckIfCanAddItem(Inventory inv, InventoryItem item)
        {
            
            // note that Content includes empty items
            if(inv.NumberOfFreeSlots > 0)
            {
                return true;
            }

            List<InventoryItem> existingItemWithSameId = new List<InventoryItem>();
            foreach (InventoryItem slot in inv.Content)
            {
                if (slot.ItemName == item.ItemName)
                {
                    existingItemWithSameId.Add(slot);
                }
            }

            // if we haven't found a corresponding item. i.e we have no stackable item
            if ((existingItemWithSameId.Count == 0) && (inv.NumberOfFreeSlots == 0))
            {
                return false;
            }

            // if we have at least one item of this kind already, do we have room left in its stack ?
            if (existingItemWithSameId.Count >= 1)
            {
                for (int i = 0; i <= existingItemWithSameId.Count - 1; i++)
                {
                    if (existingItemWithSameId[i].Quantity < existingItemWithSameId[i].MaximumStack)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Shows half of the list price, using integer division, in both priceText and the details
        /// panel's vendorPrice; a list price of 7 shows 3. It does nothing without the details
        /// panel, a selection, an item in the slot, or a price list.
        /// </summary>
        public virtual void UpdateItemPrice()
        {
            if(_itemDetails != null)
            {
                if (CurrentlySelectedInventorySlot != null)
                {
                    ClunkyPriceList priceList = FindObjectOfType<ClunkyPriceList>();
                    Inventory inv = CurrentlySelectedInventorySlot.ParentInventoryDisplay.TargetInventory;
                    int index = CurrentlySelectedInventorySlot.Index;
                    InventoryItem item = inv.Content[index];
                    if(item != null)
                    {
                        if (priceList != null)
                        {
                            int sellPrice = priceList.GetItemPrice(item) / 2;
                            priceText.text = sellPrice.ToString();
                            _itemDetails.vendorPrice.text = sellPrice.ToString();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Sets the navigation flag on every InventoryDisplay in the scene and then calls
        /// SetupInventoryDisplay on each one.
        /// </summary>
        public virtual void EnableNavigation()
        {
            // we loop through each existing inventory
            foreach (InventoryDisplay inventoryDisplay in FindObjectsOfType<InventoryDisplay>())
            {
               inventoryDisplay.EnableNavigation = true;
               inventoryDisplay.SetupInventoryDisplay();
            }
        }

        /// <summary>
        /// Used after a move: redraws the slot contents and rebuilds slot navigation for every
        /// display, turning navigation back on as well.
        /// </summary>
        public virtual void RedrawInventories()
        {
            // we loop through each existing inventory
            foreach (InventoryDisplay inventoryDisplay in FindObjectsOfType<InventoryDisplay>())
            {
               inventoryDisplay.EnableNavigation = true;
               inventoryDisplay.RedrawInventoryDisplay();
               inventoryDisplay.SetupSlotNavigation();
            }
        }

        /// <summary>
        /// Called right after the buy or sell panel opens; EnableNavigation undoes it.
        /// </summary>
        public virtual void DisableNavigation()
        {
            // we loop through each existing inventory
            foreach (InventoryDisplay inventoryDisplay in FindObjectsOfType<InventoryDisplay>())
            {
               inventoryDisplay.EnableNavigation = false;
               inventoryDisplay.SetupInventoryDisplay();
            }
        }

        /// <summary>
        /// Clearing _split sends the quantity keys back to the vendor. Reselection is delayed
        /// through RestoreNavigationAndReselect.
        /// </summary>
        public virtual void CloseInfoPanel(int index)
        {
            _isInfoPanelOpened = false;
            infoPanel.SetActive(false);
            _split = false;
            // index is the slot to reselect; CloseInventory passes 0.
            StartCoroutine(RestoreNavigationAndReselect(index));
        }

		/// <summary>
		/// Waits 0.1s, restores _currentInventoryDisplay and navigation, then waits 0.2s more and
		/// reselects index only if a Vendor is open (once for each open vendor it finds).
		/// </summary>
		IEnumerator RestoreNavigationAndReselect(int index) 
        {
			yield return new WaitForSeconds(0.1f);
            SetCurrentDisplay(_currentInventoryDisplay);
            EnableNavigation();
            yield return new WaitForSeconds(0.2f);
            ClunkyHeroInventorySelectionMarker selectionMarker = FindObjectOfType<ClunkyHeroInventorySelectionMarker>();
            if(selectionMarker != null)
            {
                foreach (Vendor vendor in FindObjectsOfType<Vendor>())
                {
                    if (vendor.isOpen)
                    {
                        selectionMarker.SelectSlotInInventory(_currentInventoryDisplay, index);
                    }
                }
            }
        }

        /// <summary>
        /// actionName picks a mode by exact string: "buy", "sell" or "split". Any other value does
        /// nothing beyond the ContentChanged event. Each mode replaces the confirm button's
        /// listeners, so only the latest mode's actions run on confirm.
        /// </summary>
        public virtual void OpenInfoPanel(string actionName)
        {
            // we loop through each Vendor to find the open one
            Vendor openVendor = null;
            foreach (Vendor vendor in FindObjectsOfType<Vendor>())
            {
                if (vendor.enabled)
                {
                    if (vendor.isOpen)
                    {
                        openVendor = vendor;
                    }
                }
            }

            Inventory inv = CurrentlySelectedInventorySlot.ParentInventoryDisplay.TargetInventory;
            InventorySlot clickedSlot = CurrentlySelectedInventorySlot;
            int index = clickedSlot.Index;
            InventoryItem item = inv.Content[index];

            // Whenever a vendor is open, a ContentChanged event for the vendor inventory is sent
            // before any mode is checked.
            if (openVendor != null)
                MMInventoryEvent.Trigger(MMInventoryEventType.ContentChanged, null, openVendor.vendorInventory.name, null, 0, 0);

            if (actionName == "buy")
            {
                if(openVendor != null)
                {
                    if (item != null)
                    {
                        _split = false;
                        ClunkyPriceList priceList = FindObjectOfType<ClunkyPriceList>();
                        int itemPrice = priceList.GetItemPrice(item);
                        GameManagerClunky gameManagerClunky = FindObjectOfType<GameManagerClunky>();
                        // Needs enough money for one unit at list price; with 40 money and a price
                        // of 50, the no-money warning appears instead of the panel.
                        if(gameManagerClunky.GetMoney() >= itemPrice)
                        {
                            _isInfoPanelOpened = true;
                            infoPanel.SetActive(true);
                            priceContainer.SetActive(true);
                            UpdateVendorItemDisplay();

                            // The +/- buttons are rewired only for stacks above 1; for a single
                            // item their listeners and active state stay as they were.
                            if(item.Quantity > 1)
                            {
                                increaseButton.GetComponent<Button>().onClick.RemoveAllListeners();
                                decreaseButton.GetComponent<Button>().onClick.RemoveAllListeners();
                                
                                increaseButton.SetActive(true);
                                increaseButton.GetComponent<Button>().onClick.AddListener(delegate{openVendor.IncreaseQuantity();});

                                decreaseButton.SetActive(true);
                                decreaseButton.GetComponent<Button>().onClick.AddListener(delegate{openVendor.DecreaseQuantity();});
                            }
                            // Listener order on confirm: buy, then close the panel and reselect
                            // index, then play the sound.
                            confirmButton.onClick.RemoveAllListeners();
                            confirmButton.onClick.AddListener(delegate{openVendor.BuyItem();});
                            confirmButton.onClick.AddListener(delegate{CloseInfoPanel(index);});
                            confirmButton.onClick.AddListener(delegate{soundBuySell.Play();});
                        }
                        else
                        {
                            soundNoReply.Play();
                            warningNoMoney.MenuOn();
                            StartCoroutine(OffWarningNoMoney());
                        }
                    }
                }
            }
            else if (actionName == "sell")
            {
                if(openVendor != null)
                {
                    // Sell makes no money check, and its confirm listeners are set up outside the
                    // item check.
                    _split = false;
                    if (item != null)
                    {		
                        _isInfoPanelOpened = true;
                        infoPanel.SetActive(true);
                        priceContainer.SetActive(true);
                        UpdateVendorItemDisplay();
                        if(item.Quantity > 1)
                        {
                            increaseButton.GetComponent<Button>().onClick.RemoveAllListeners();
                            decreaseButton.GetComponent<Button>().onClick.RemoveAllListeners();

                            increaseButton.SetActive(true);
                            increaseButton.GetComponent<Button>().onClick.AddListener(delegate{openVendor.IncreaseQuantity();});

                            decreaseButton.SetActive(true);
                            decreaseButton.GetComponent<Button>().onClick.AddListener(delegate{openVendor.DecreaseQuantity();});
                        }
                    }
                    confirmButton.onClick.RemoveAllListeners();
                    confirmButton.onClick.AddListener(delegate{openVendor.SellItem();});
                    confirmButton.onClick.AddListener(delegate{CloseInfoPanel(index);});
                    confirmButton.onClick.AddListener(delegate{soundBuySell.Play();});
                }
            }
            else if (actionName == "split")
            {
                // Split sets _split at once, so the quantity keys drive IncreaseQuantitySplit and
                // DecreaseQuantitySplit. The panel appears only for stacks above 1, with the price
                // hidden.
                _split = true;
                if (item != null)
                {
                    if (item.Quantity > 1)
                    {   
                        infoPanel.SetActive(true);
                        priceContainer.SetActive(false);
                        UpdateVendorItemDisplay();
                        if(item.Quantity > 1)
                        {
                            increaseButton.GetComponent<Button>().onClick.RemoveAllListeners();
                            decreaseButton.GetComponent<Button>().onClick.RemoveAllListeners();

                            increaseButton.SetActive(true);
                            increaseButton.GetComponent<Button>().onClick.AddListener(delegate{IncreaseQuantitySplit();});

                            decreaseButton.SetActive(true);
                            decreaseButton.GetComponent<Button>().onClick.AddListener(delegate{DecreaseQuantitySplit();});
                        }
                    }
                }
                // Confirm splits using the number in quantityText, then closes the panel, which
                // also clears _split.
                confirmButton.onClick.RemoveAllListeners();
                confirmButton.onClick.AddListener(
                   delegate{
                        SplitItemStack();
                        }); 
                        confirmButton.onClick.AddListener(delegate{CloseInfoPanel(index);});
            }
        }

        /// <summary>
        /// Plays the refusal sound, shows the popup and hides it again after 2s.
        /// </summary>
        public virtual void NoBonusSlotsMessage()
        {
            soundNoReply.Play();
            warningNoBonusSlots.MenuOn();
            StartCoroutine(OffWarningNoBonusSlots()); 
        }

        public virtual void NoBonusSlotsUnlockedMessage()
        {
            soundNoReply.Play();
            warningNoBonusSlotsUnlocked.MenuOn();
            StartCoroutine(OffWarningNoBonusSlotsUnlocked()); 
        }

        public virtual void BonusSlotUnlockedMessage()
        {
            warningBonusSlotUnlocked.MenuOn();
            StartCoroutine(OffWarningBonusSlotUnlocked());
        }

        /// <summary>
        /// Looks up the popup's Text under the GameObject named WarningBonusItemUnlocked and sets
        /// it to the localized prefix followed by the localized item name, through DialogueManager.
        /// </summary>
        public virtual void BonusItemUnlockedMessage(string ItemName)
        {
            warningBonusItemUnlocked.MenuOn();
            var warningText = GameObject.Find("WarningBonusItemUnlocked").gameObject.GetComponentInChildren<Text>();
            warningText.text = warningText.text.Replace("\\n", "\n");
            warningText.text = DialogueManager.GetLocalizedText("You have unlocked the bonus item: ") + DialogueManager.GetLocalizedText(ItemName);
            
            StartCoroutine(OffWarningBonusItemUnlocked());
        }

        /// <summary>
        /// Same pattern as the bonus item popup, using the GameObject named WarningMapUnlocked and
        /// the localized map name.
        /// </summary>
        public virtual void MapUnlockedMessage(string MapName)
        {
            warningMapUnlocked.MenuOn();
            GameObject.Find("WarningMapUnlocked").gameObject.GetComponentInChildren<Text>().text = DialogueManager.GetLocalizedText("You have unlocked the ") + DialogueManager.GetLocalizedText(MapName);
            StartCoroutine(OffMapUnlockedMessage()); // turns off itself after set time
        }

        /// <summary>
        /// Passes the name to the first TreasuresMaps found in the scene.
        /// </summary>
        public virtual void ShowTreasureMap(string TreasureName)
        {
            TreasuresMaps treasureMaps = FindObjectOfType<TreasuresMaps>();
            treasureMaps.OpenTreasureMap(TreasureName);
            
        }

        /// <summary>
        /// Shared warning shutdown sequence: after 1s it hides the popup and re-enables navigation;
        /// after 0.1s more it restores the titles of open vendors; after 0.2s more it reselects the
        /// current slot in _currentInventoryDisplay if PanelsSlider's activeMenu is 1.
        /// </summary>
        IEnumerator OffWarningNoMoney() 
        {
            yield return new WaitForSeconds(1f);
            warningNoMoney.MenuOff();
            EnableNavigation();
            yield return new WaitForSeconds(0.1f);
            foreach (Vendor vendor in FindObjectsOfType<Vendor>())
            {
                if (vendor.enabled)
                {
                    if (vendor.isOpen)
                    {
                        vendor.RestoreTitle();
                    }
                }
            }
            yield return new WaitForSeconds(0.2f);
            if(FindObjectOfType<PanelsSlider>().activeMenu == 1)
            {
                FindObjectOfType<ClunkyHeroInventorySelectionMarker>().SelectSlotInInventory(_currentInventoryDisplay, CurrentlySelectedInventorySlot.Index);
            }
        }

        /// <summary>
        /// Same sequence as the no-money warning, but it reselects in TargetInventoryDisplay rather
        /// than _currentInventoryDisplay.
        /// </summary>
        IEnumerator OffWarningCantSell() 
        {
            yield return new WaitForSeconds(1f);
            warningCantSell.MenuOff();
            EnableNavigation(); 
            yield return new WaitForSeconds(0.1f);
            foreach (Vendor vendor in FindObjectsOfType<Vendor>())
            {
                if (vendor.enabled)
                {
                    if (vendor.isOpen)
                    {
                        vendor.RestoreTitle();
                    }
                }
            }
            yield return new WaitForSeconds(0.2f);
            if(FindObjectOfType<PanelsSlider>().activeMenu == 1)
            {
                FindObjectOfType<ClunkyHeroInventorySelectionMarker>().SelectSlotInInventory(TargetInventoryDisplay, CurrentlySelectedInventorySlot.Index);
            }
        }

        /// <summary>
        /// Same sequence as the no-money warning with a longer first wait of 1.5s.
        /// </summary>
        IEnumerator OffWarningNoInventorySpace() 
        {
            yield return new WaitForSeconds(1.5f);
            warningNoInventorySpace.MenuOff();
            EnableNavigation(); 
            yield return new WaitForSeconds(0.1f);
            foreach (Vendor vendor in FindObjectsOfType<Vendor>())
            {
                if (vendor.enabled)
                {
                    if (vendor.isOpen)
                    {
                        vendor.RestoreTitle();
                    }
                }
            }
            yield return new WaitForSeconds(0.2f);
            if(FindObjectOfType<PanelsSlider>().activeMenu == 1)
            {
                FindObjectOfType<ClunkyHeroInventorySelectionMarker>().SelectSlotInInventory(_currentInventoryDisplay, CurrentlySelectedInventorySlot.Index);
            }
        }

        /// <summary>
        /// The bonus-slot warnings only wait 2s, hide and re-enable navigation, with no
        /// reselection.
        /// </summary>
        IEnumerator OffWarningNoBonusSlots() 
        {
            yield return new WaitForSeconds(2f);
            warningNoBonusSlots.MenuOff();
            EnableNavigation(); 
        }

        IEnumerator OffWarningNoBonusSlotsUnlocked() 
        {
            yield return new WaitForSeconds(2f);
            warningNoBonusSlotsUnlocked.MenuOff();
            EnableNavigation(); 
        }

        /// <summary>
        /// After 2s it hides the popup, re-enables navigation and schedules a reselection 0.2s
        /// later through LateCoroutine.
        /// </summary>
        IEnumerator OffWarningBonusSlotUnlocked() 
        {
            yield return new WaitForSeconds(2f);
            warningBonusSlotUnlocked.MenuOff();
            EnableNavigation();
            StartCoroutine(LateCoroutine(ReselectAfterBonusSlotUnlocked, 0.2f));
        }

        IEnumerator OffWarningBonusItemUnlocked() 
        {
            yield return new WaitForSeconds(2f);
            warningBonusItemUnlocked.MenuOff();
            EnableNavigation(); 
            StartCoroutine(LateCoroutine(ReselectAfterBonusItemUnlocked, 0.2f));
        }
		
		IEnumerator OffMapUnlockedMessage() 
        {
            yield return new WaitForSeconds(2f); 
            warningMapUnlocked.MenuOff();
            EnableNavigation(); 
            StartCoroutine(LateCoroutine(ReselectAfterMapUnlocked, 0.2f));
        }
		
		public void OffTreasureMap()
        {
        }
		
		/// <summary>
		/// Runs method once after delay seconds; used for deferred reselection after moves, storage
		/// transfers and popups.
		/// </summary>
		IEnumerator LateCoroutine(System.Action method,float delay)
		{
			yield return new WaitForSeconds(delay);
			method();
		}
		
		/// <summary>
		/// Reselects the current slot in TargetInventoryDisplay only when PanelsSlider's activeMenu
		/// is 1.
		/// </summary>
		void ReselectAfterBonusSlotUnlocked ()
		{
			if(FindObjectOfType<PanelsSlider>().activeMenu == 1)
             {
                FindObjectOfType<ClunkyHeroInventorySelectionMarker>().SelectSlotInInventory(TargetInventoryDisplay, CurrentlySelectedInventorySlot.Index);
             }
		}
		
		void ReselectAfterBonusItemUnlocked ()
		{
			if(FindObjectOfType<PanelsSlider>().activeMenu == 1)
             {
                FindObjectOfType<ClunkyHeroInventorySelectionMarker>().SelectSlotInInventory(TargetInventoryDisplay, CurrentlySelectedInventorySlot.Index);
             }
		}
		
		void ReselectAfterMapUnlocked ()
		{
			if(FindObjectOfType<PanelsSlider>().activeMenu == 1)
             {
                FindObjectOfType<ClunkyHeroInventorySelectionMarker>().SelectSlotInInventory(TargetInventoryDisplay, CurrentlySelectedInventorySlot.Index);
             }
		}

		/// <summary>
		/// Puts the marker on the drop slot of the last completed move, using _slotTo and _indexTo.
		/// </summary>
		void SelectMovedSlot ()
		{
			FindObjectOfType<ClunkyHeroInventorySelectionMarker>().SelectSlotInInventory(_slotTo.ParentInventoryDisplay, _indexTo);
		}

        /// <summary>
        /// Resets the quantity counter to 1 whenever the selected slot holds an item, so buy, sell
        /// and split all start from 1.
        /// </summary>
        public virtual void UpdateVendorItemDisplay()
        {
            if (CurrentlySelectedInventorySlot != null)
            {
                Inventory inv = CurrentlySelectedInventorySlot.ParentInventoryDisplay.TargetInventory;
                int index = CurrentlySelectedInventorySlot.Index;
                if (inv.Content[index] != null)
                {
					quantityText.text = "1";
                }
            }
        }
		
		/// <summary>
		/// Sets the display used by reselection and by the previous/next switches.
		/// </summary>
		public virtual void SetCurrentDisplay(InventoryDisplay inventoryDisplay)
		{
			_currentInventoryDisplay = inventoryDisplay;
		}

        /// <summary>
        /// Sets InventoryOpen, then fades in the container (0.3s) and the overlay to 0.85 alpha
        /// (0.2s). It blocks pausing, toggles the character pause, freezes Players[0], stops its
        /// animator and disables its button activation; CloseInventory reverses each of these. The
        /// InventoryOpens event passes slot 0 of the target inventory, so that inventory needs at
        /// least one slot.
        /// </summary>
        public override void OpenInventory ()
		{
			if (PreventInventory) { return; }
			if (_canvasGroup != null)
			{
				_canvasGroup.blocksRaycasts = true;
			}
            panelSliderScript.ReturnInventoryActive();
			_currentInventoryDisplay.SetupInventoryDisplay();
			MMInventoryEvent.Trigger(MMInventoryEventType.InventoryOpens, null, TargetInventoryDisplay.TargetInventoryName, TargetInventoryDisplay.TargetInventory.Content[0], 0,0);
            MMGameEvent.Trigger("inventoryOpens");
			InventoryOpen = true;
			StartCoroutine(MMFade.FadeCanvasGroup(TargetInventoryContainer,0.3f,1f)); 
			StartCoroutine(MMFade.FadeCanvasGroup(Overlay,0.2f,0.85f)); 
            FindObjectOfType<GameManagerClunky>().PreventPause = true;
			LevelManager.Instance.ToggleCharacterPause();
			LevelManager.Instance.Players[0].Freeze(); 
			LevelManager.Instance.Players[0].CharacterAnimator.speed = 0;
			LevelManager.Instance.Players[0].GetComponent<CharacterButtonActivation>().enabled = false;
            StartCoroutine(MMFade.FadeCanvasGroup(navigationArrows,0.2f,1f)); 
            StartCoroutine(MMFade.FadeCanvasGroup(canvasMap,0.2f,1f)); 
            StartCoroutine(MMFade.FadeCanvasGroup(canvasQuests,0.2f,1f)); 
            StartCoroutine(MMFade.FadeCanvasGroup(canvasSkills,0.2f,1f)); 
            EnableNavigation();

            Inventory tmpInv = GameObject.FindWithTag("MainInventory").GetComponent<Inventory>();
            // Slot selection is deferred so it runs after the displays have been set up.
            StartCoroutine(LateCoroutine());
		}

		/// <summary>
		/// In the vendor case it sets up the vendor display, focuses slot 0 of
		/// vendorInventoryDisplay and only 0.2s later marks the vendor open, so the isOpen-based
		/// lookups elsewhere skip it until then. Otherwise it selects slot 0 of the main display.
		/// </summary>
		IEnumerator LateCoroutine()
		{
			yield return new WaitForSeconds(0.05f);
            if (_inVendor)
            {
  				// The enabled vendor is the one opened, as in the screen's other vendor lookups.
  				Vendor openedVendor = null;
  				foreach (Vendor vendor in FindObjectsOfType<Vendor>()) { if (vendor.enabled) { openedVendor = vendor; } }
				openedVendor.SetupVendorDisplay();
				yield return new WaitForSeconds(0.05f);
				SetCurrentDisplay(openedVendor.vendorInventoryDisplay);
				FindObjectOfType<ClunkyHeroInventorySelectionMarker>().SelectSlotInInventory(openedVendor.vendorInventoryDisplay, 0);
				yield return new WaitForSeconds(0.2f);
                openedVendor.isOpen = true;
                openedVendor.UpdateVendorItemDisplay();
            }
			else
			{
				FindObjectOfType<ClunkyHeroInventorySelectionMarker>().SelectSlotInInventory(TargetInventoryDisplay, 0);
			}		
        }

        /// <summary>
        /// Drops any pending move first and runs the base close, then restores the player. It
        /// closes every enabled storage and vendor that is open, clears _inVendor, allows pausing
        /// again, closes the info panel (reselecting slot 0), resets the panel slides and reapplies
        /// the bonus effects.
        /// </summary>
        public override void CloseInventory ()
        {
            _isMoving = false;
			base.CloseInventory ();
			LevelManager.Instance.ToggleCharacterPause();
			LevelManager.Instance.Players[0].UnFreeze();
			LevelManager.Instance.Players[0].GetComponent<CharacterButtonActivation>().enabled = true;
			LevelManager.Instance.Players[0].CharacterAnimator.speed = 1;
            StartCoroutine(MMFade.FadeCanvasGroup(navigationArrows,0.2f,0f)); 
            StartCoroutine(MMFade.FadeCanvasGroup(canvasMap,0.2f,0f)); 
            StartCoroutine(MMFade.FadeCanvasGroup(canvasQuests,0.2f,0f)); 
            StartCoroutine(MMFade.FadeCanvasGroup(canvasSkills,0.2f,0f)); 

            foreach (Storage storage in FindObjectsOfType<Storage>())
            {
                if (storage.enabled)
                {
                    if (storage.isOpen)
                    {
                        storage.CloseStorage();
                    }
                }
            }
            foreach (Vendor vendor in FindObjectsOfType<Vendor>())
            {
                if (vendor.enabled)
                {
                    if (vendor.isOpen)
                    {
                        vendor.CloseVendor();
                    }
                }
            }
			
			_inVendor = false;
            FindObjectOfType<GameManagerClunky>().PreventPause = false;
            CloseInfoPanel(0);
            panelSliderScript.ResetSlidesStarter();
            FindObjectOfType<EnhancementInventorySystem>().SetBonusEffects();
        }

        /// <summary>
        /// Returns the index of the first null entry in Content, or -1 when there is none; Content
        /// [Sword, null, Shield, null] gives 1.
        /// </summary>
        public virtual int FindFirstFreeSlot(Inventory inventory)
        {
            int emptyIndex = -1;
            int i = 0;
            foreach (InventoryItem item in inventory.Content)
            {
                if (item == null)
                {
                    emptyIndex = i;
                    break;
                }    
                i++;
            }
            return emptyIndex;
        }

        

        /// <summary>
        /// Works only outside vendors, with no move pending, and with at least one free slot. For a
        /// stack of 10 with quantityText at 3, the original slot gets a copy holding 7 and the
        /// first free slot a copy holding 3. The split buttons keep the entered number between 1
        /// and Quantity - 1, so both parts stay at one or more.
        /// </summary>
        public virtual void SplitItemStack()
        {
            if (!_inVendor)
			{
				if(!_isMoving)
				{
					Inventory inv = CurrentlySelectedInventorySlot.ParentInventoryDisplay.TargetInventory;
					if(inv.NumberOfFreeSlots < 1)
					{
						return;
					}
						
					_slotFrom = CurrentlySelectedInventorySlot;
					_indexFrom = _slotFrom.Index;
					_inventoryItemFrom = inv.Content[_indexFrom];
					if (_inventoryItemFrom != null)
					{
						_quantityFrom = _inventoryItemFrom.Quantity;
						if(_quantityFrom > 1)
						{
                            int enteredQuantity = int.Parse(quantityText.text);
							int remainingQuantity = _quantityFrom - enteredQuantity;
							InventoryItem splitOffItem = _inventoryItemFrom.Copy();
							splitOffItem.Quantity = enteredQuantity;
							InventoryItem remainingItem = _inventoryItemFrom.Copy();
							remainingItem.Quantity = remainingQuantity;
							int freeSlotIndex = FindFirstFreeSlot(inv);
							// The free slot is found before anything is written, and the source
							// index holds the item, so the two writes land in different slots.
							inv.Content[_indexFrom] = remainingItem;
							inv.Content[freeSlotIndex] = splitOffItem;
							MMInventoryEvent.Trigger(MMInventoryEventType.ContentChanged, null, inv.name, null, 0,0);
						}	
					}
				}
			}

        }

        /// <summary>
        /// Mouse path: once a move is pending, selecting any other slot (or a slot in another
        /// inventory) completes it.
        /// </summary>
        protected virtual void CheckForSecondClick()
        {
			if ( (!_useKeyboardJoypad) && _isMoving )
			{
				Inventory inv = CurrentlySelectedInventorySlot.ParentInventoryDisplay.TargetInventory;
				if (_inventoryFrom == inv)
				{
					int index = CurrentlySelectedInventorySlot.Index;
					if (_indexFrom != index)
					{
						MultiInventoryMove(false);
					}
				}	
				else 
				{
					MultiInventoryMove(false);
				}
			}
        }

        /// <summary>
        /// Outside storage, a move takes two presses. The first press on an item picks it up and
        /// marks its slot with MovedSprite; the second press drops it on the selected slot as a
        /// move, a merge or a swap. In storage mode a single press transfers the whole stack
        /// between the storage and main inventories.
        /// </summary>
        protected virtual void MultiInventoryMove(bool keyboard)
        {
			if (!_inStorage) 
			{
                if (!_isMoving)
                {
                    _slotFrom = CurrentlySelectedInventorySlot;
                    _inventoryFrom = _slotFrom.ParentInventoryDisplay.TargetInventory;
                    _indexFrom = _slotFrom.Index;
                    _inventoryItemFrom = _inventoryFrom.Content[_indexFrom];
                    // A first press on an empty slot does nothing, so no move starts.
                    if (_inventoryItemFrom != null)
                    {
                        _quantityFrom = _inventoryItemFrom.Quantity;	
                        _oldSprite = CurrentlySelectedInventorySlot.GetComponent<Image>().sprite;
                        _slotFrom.GetComponent<Image>().sprite = _slotFrom.MovedSprite;
                        _isMoving = true;
						if(keyboard)
						{
							_useKeyboardJoypad = true;
						}
                    }
                }
                else
                {
                    _slotTo = CurrentlySelectedInventorySlot;
                    _inventoryTo = _slotTo.ParentInventoryDisplay.TargetInventory;
                    _indexTo = _slotTo.Index;
                    _inventoryItemTo = _inventoryTo.Content[_indexTo];

                    if ( (_inventoryTo.name==_inventoryFrom.name) && (_indexTo == _indexFrom) )
                    {
                        // Pressing on the source slot returns with _isMoving still set, so the
                        // item stays picked up.
                        return; // we're moving to the same spot, do nothing
                    }

                    // if our target spot is empty
                    if(_inventoryItemTo == null)
                    {
                        _slotFrom.GetComponent<Image>().sprite = _oldSprite;
                        _inventoryTo.Content[_indexTo] = _inventoryItemFrom.Copy();
                        _inventoryFrom.DestroyItem(_indexFrom);
                        _inventoryFrom.Content[_indexFrom] = null;
                    }
                    else // that target spot isn't empty
                    {
						_quantityTo = _inventoryItemTo.Quantity;
						// Items with the same ItemName merge into the target stack.
						if(_inventoryItemFrom.ItemName == _inventoryItemTo.ItemName)
						{
							//Adding items to fill a stack while the rest is put in a free slot
							int freeStackToSize = _inventoryItemTo.MaximumStack - _quantityTo;
							// Example: target at 7 of 10 with a source of 5 gives 3 free spaces,
							// so the target becomes 10 and 2 are left over. Those 2 go into the
							// first free slot of the target inventory as the source item itself,
							// and the source index is destroyed; with no free slot, the source
							// keeps the 2.
							if(_quantityFrom <= freeStackToSize)
							{
								_inventoryItemTo.Quantity = _inventoryItemTo.Quantity + _quantityFrom;
								_inventoryFrom.DestroyItem(_indexFrom);
							}
							else if(_quantityFrom > freeStackToSize)
							{
								_inventoryItemTo.Quantity = _inventoryItemTo.MaximumStack;
								int itemLeft = _quantityFrom  - freeStackToSize;

								if (_inventoryTo.NumberOfFreeSlots >= 1)
								{
									int freeSlotIndex = FindFirstFreeSlot(_inventoryTo);
									
									_inventoryTo.Content[freeSlotIndex] = _inventoryItemFrom;
									_inventoryTo.Content[freeSlotIndex].Quantity = (itemLeft);
									_inventoryFrom.DestroyItem(_indexFrom);

								}
								else
								{
									_inventoryFrom.Content[_indexFrom].Quantity = _inventoryFrom.Content[_indexFrom].Quantity - freeStackToSize;
								}
							}
						}
						else
						{
							//Standard item exchange
							InventoryItem ItemFrom = _inventoryItemFrom.Copy();
							InventoryItem ItemTo = _inventoryItemTo.Copy();
							
							_inventoryFrom.DestroyItem(_indexFrom);
							_inventoryTo.DestroyItem(_indexTo);
							_inventoryTo.Content[_indexTo] = ItemFrom.Copy();
							_inventoryFrom.Content[_indexFrom] = ItemTo.Copy();
						}	
                    }
                    _isMoving = false;
					if(keyboard)
					{
						_useKeyboardJoypad = false;
					}
                    // Both inventories get ContentChanged, every display redraws, and the drop
                    // slot is reselected 0.1s later.
                    MMInventoryEvent.Trigger(MMInventoryEventType.ContentChanged, null, _inventoryFrom.name, null, 0,0);
                    MMInventoryEvent.Trigger(MMInventoryEventType.ContentChanged, null, _inventoryTo.name, null, 0,0);
                    RedrawInventories();
                    StartCoroutine(LateCoroutine(SelectMovedSlot, 0.1f));
                }	
			} 
			else
			{
				// Storage transfer uses the FindObjectOfType Storage and the currently selected
				// slot; an empty slot does nothing.
				InventorySlot clickedSlot = CurrentlySelectedInventorySlot;
				Inventory inv = clickedSlot.ParentInventoryDisplay.TargetInventory;
				int index = clickedSlot.Index;
				InventoryItem item = inv.Content[index];
				
				Storage storage = FindObjectOfType<Storage>();
				if (item != null)
                {
					if (inv.name == storage.storageInventory.name)
                    {
						//We want to move the item from the original inventory to the new one
						int fromQuantity = item.Quantity;
						bool didAdded = false;

						// With a free slot, the transfer counts as done without checking AddItem's
						// result; with none, it counts only if AddItem returns true.
						if (storage.mainInventory.NumberOfFreeSlots >= 1) {
							storage.mainInventory.AddItem(item,fromQuantity);
							MMInventoryEvent.Trigger(MMInventoryEventType.ContentChanged, null, storage.mainInventory.name, null, 0,0);
							didAdded = true;
						}
						else 
						{
							if (storage.mainInventory.AddItem(item,fromQuantity))
							{
								MMInventoryEvent.Trigger(MMInventoryEventType.ContentChanged, null, storage.mainInventory.name, null, 0,0);
								didAdded = true;
							}
						}
						
						if (inv.name == storage.storageInventory.name)
						{
							if (didAdded)
							{
								// The source slot is destroyed only after a successful add. Both
								// displays are then rebuilt and the same index is reselected in
								// the storage display 0.2s later.
								storage.storageInventory.DestroyItem(index);
								storage.SetupStorageDispaly();
								TargetInventoryDisplay.SetupInventoryDisplay();
								StartCoroutine(LateCoroutine(() => 
                        							{ 
														FindObjectOfType<ClunkyHeroInventorySelectionMarker>().SelectSlotInInventory(storage.storageDisplay, index); 
										
													}, 0.2f)); 
								
							}
							
						}
                    }
                }
				if (item != null)
                {
					// Reverse direction: from the main inventory into storage, following the same
					// rules.
					if (inv.name == storage.mainInventory.name)
                    {
						//We want to move the item from the original inventory to the new one
						int fromQuantity = item.Quantity;
						bool didAdded = false;

						if (storage.storageInventory.NumberOfFreeSlots >= 1) {
							storage.storageInventory.AddItem(item,fromQuantity);
							MMInventoryEvent.Trigger(MMInventoryEventType.ContentChanged, null, storage.storageInventory.name, null, 0,0);
							didAdded = true;
						}
						else 
						{
							if (storage.storageInventory.AddItem(item,fromQuantity))
							{
								MMInventoryEvent.Trigger(MMInventoryEventType.ContentChanged, null, storage.storageInventory.name, null, 0,0);
								didAdded = true;
							}
						}
						
						if (inv.name == storage.mainInventory.name)
						{
							if (didAdded)
							{
								storage.mainInventory.DestroyItem(index);
								storage.SetupStorageDispaly();
								TargetInventoryDisplay.SetupInventoryDisplay();
								StartCoroutine(LateCoroutine(() => 
                        							{ 
														FindObjectOfType<ClunkyHeroInventorySelectionMarker>().SelectSlotInInventory(storage.mainInventoryDisplay, index); 
										
													}, 0.2f)); 
								
							}
							
						}
                    }
                }
			   
				
			}
        }

        /// <summary>
        /// Clears the keyboard flag so that the next selection change completes the move through
        /// CheckForSecondClick.
        /// </summary>
        public virtual void MoveWithMouse()
        {
			if (!_inVendor)
			{
				_useKeyboardJoypad = false;
				MultiInventoryMove(false);
			}
        }

        /// <summary>
        /// Both branches call MultiInventoryMove(true). The flag is set first so the mouse check in
        /// Update stays idle during a keyboard move.
        /// </summary>
        public virtual void MoveWithKeyboardJoypad()
        {
            _useKeyboardJoypad = true;
            if (!_isMoving && _useKeyboardJoypad)
            {		
                MultiInventoryMove(true);
            }
            else if(_isMoving && _useKeyboardJoypad) {		
                MultiInventoryMove(true);
            }

        }

		/// <summary>
		/// Caps the counter at Quantity - 1 so at least one item stays behind; a stack of 4 allows
		/// values 1 to 3.
		/// </summary>
		public virtual void IncreaseQuantitySplit()
		{
			InventorySlot clickedSlot = CurrentlySelectedInventorySlot;
			Inventory inv = clickedSlot.ParentInventoryDisplay.TargetInventory;
			int index = clickedSlot.Index;
			InventoryItem item = inv.Content[index];
			if (item != null)
			{
				int maxQuantity = item.Quantity;
				int actualQuantity = int.Parse (quantityText.text);
                if (actualQuantity < maxQuantity - 1)
                {
                    actualQuantity++;
                    quantityText.text = actualQuantity.ToString();
                }
			}
		}

        /// <summary>
        /// Stops at 1, so a split always moves at least one item.
        /// </summary>
        public virtual void DecreaseQuantitySplit()
		{
			InventorySlot clickedSlot = CurrentlySelectedInventorySlot;
			Inventory inv = clickedSlot.ParentInventoryDisplay.TargetInventory;
			int index = clickedSlot.Index;
			InventoryItem item = inv.Content[index];
			if (item != null)
			{
				int actualQuantity = int.Parse (quantityText.text);
                if (actualQuantity > 1)
                {
                    actualQuantity--;
                    quantityText.text = actualQuantity.ToString();
                }
			}
		}
    }
}
