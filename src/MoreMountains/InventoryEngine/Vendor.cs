using UnityEngine;
using UnityEngine.UI;
using MoreMountains.CorgiEngine;
using PixelCrushers.DialogueSystem;

namespace MoreMountains.InventoryEngine
{
    /// <summary>
    /// A shop. The hero buys from vendorInventory at the list price and sells from mainInventory at
    /// half of it (integer division, as the inventory screen shows it). The list price comes from
    /// the scene's ClunkyPriceList, as the inventory screen reads it; an item not on the list
    /// costs 0 and can't be sold. Money is GameManagerClunky's. The quantity and total price are the inventory screen's quantityText and
    /// priceText.
    /// </summary>
    public class Vendor : MonoBehaviour
    {
        public Inventory vendorInventory;
        public Inventory mainInventory;
        /// <summary>
        /// The screen's vendor display; SetupVendorDisplay points it at vendorInventory.
        /// </summary>
        public InventoryDisplay vendorInventoryDisplay;
        public Text vendorTitle;
        public string vendorName = "Vendor";

        /// <summary>
        /// Set by ClunkyHeroInventoryInputManager once the vendor display is up, cleared by CloseVendor.
        /// </summary>
        [HideInInspector]
        public bool isOpen = false;

        protected ClunkyHeroInventoryInputManager _inputManager;

        protected ClunkyHeroInventoryInputManager InputManager
        {
            get
            {
                if (_inputManager == null) _inputManager = FindObjectOfType<ClunkyHeroInventoryInputManager>();
                return _inputManager;
            }
        }

        /// <summary>
        /// Opens the inventory screen on this shop. Meant for a ButtonActivated's UnityEvent or a
        /// conversation. The screen's _inVendor makes OpenInventory set up the vendor display and set
        /// isOpen shortly after.
        /// </summary>
        public virtual void OpenVendor()
        {
            ClunkyHeroInventoryInputManager inputManager = InputManager;
            if (inputManager == null || inputManager.InventoryOpen || inputManager.PreventInventory) { return; }
            // The screen takes the enabled vendor for the one opened, so this one is the only one enabled.
            foreach (Vendor vendor in FindObjectsOfType<Vendor>()) { vendor.enabled = vendor == this; }
            inputManager._inVendor = true;
            inputManager.OpenInventory();
        }

        public virtual void SetupVendorDisplay()
        {
            vendorInventoryDisplay.TargetInventoryName = vendorInventory.name;
            vendorInventoryDisplay.gameObject.SetActive(true);
            // The switch keys go from the main display to this one and back.
            if (InputManager != null && InputManager.TargetInventoryDisplay != null)
            {
                InputManager.TargetInventoryDisplay.PreviousInventory = vendorInventoryDisplay;
                vendorInventoryDisplay.NextInventory = InputManager.TargetInventoryDisplay;
            }
            vendorInventoryDisplay.SetupInventoryDisplay();
            RestoreTitle();
        }

        public virtual void CloseVendor()
        {
            isOpen = false;
            vendorInventoryDisplay.gameObject.SetActive(false);
            ClunkyHeroInventoryDetails details = FindObjectOfType<ClunkyHeroInventoryDetails>();
            if (details != null && details.vendorUI != null)
            {
                details.vendorUI.SetActive(false);
            }
        }

        public virtual void RestoreTitle()
        {
            if (vendorTitle != null)
            {
                vendorTitle.text = DialogueManager.GetLocalizedText(vendorName);
            }
        }

        public virtual int GetListPrice(InventoryItem item)
        {
            ClunkyPriceList priceList = FindObjectOfType<ClunkyPriceList>();
            return priceList != null ? priceList.GetItemPrice(item) : 0;
        }

        public virtual int GetSellPrice(InventoryItem item)
        {
            return GetListPrice(item) / 2;
        }

        /// <summary>
        /// Shows the unit price of the selected item, for buying or selling depending on which of
        /// the two inventories holds it, and the matching buy or sell button of the details panel.
        /// </summary>
        public virtual void UpdateVendorItemDisplay()
        {
            if (!GetSelectedItem(out Inventory inventory, out int index, out InventoryItem item)) { return; }
            bool buying = inventory.name == vendorInventory.name;
            int unitPrice = buying ? GetListPrice(item) : GetSellPrice(item);
            if (InputManager.priceText != null)
            {
                InputManager.priceText.text = (unitPrice * GetChosenQuantity(item)).ToString();
            }
            ClunkyHeroInventoryDetails details = FindObjectOfType<ClunkyHeroInventoryDetails>();
            if (details != null)
            {
                if (details.vendorPrice != null) { details.vendorPrice.text = unitPrice.ToString(); }
                if (details.buyButton != null) { details.buyButton.SetActive(buying); }
                if (details.sellButton != null) { details.sellButton.SetActive(!buying && item.CanSell); }
            }
        }

        /// <summary>
        /// Steps the chosen quantity while the info panel shows. The quantity stays within the
        /// stack; when buying, also within what the money pays for and the main inventory holds.
        /// </summary>
        public virtual void IncreaseQuantity()
        {
            if (!InfoPanelShown() || !GetSelectedItem(out Inventory inventory, out int index, out InventoryItem item)) { return; }
            int maximum = item.Quantity;
            if (inventory.name == vendorInventory.name)
            {
                int unitPrice = GetListPrice(item);
                if (unitPrice > 0)
                {
                    maximum = Mathf.Min(maximum, FindObjectOfType<GameManagerClunky>().GetMoney() / unitPrice);
                }
                maximum = Mathf.Min(maximum, RoomFor(mainInventory, item));
            }
            int quantity = GetChosenQuantity(item);
            if (quantity < maximum)
            {
                SetChosenQuantity(quantity + 1);
            }
        }

        public virtual void DecreaseQuantity()
        {
            if (!InfoPanelShown() || !GetSelectedItem(out Inventory inventory, out int index, out InventoryItem item)) { return; }
            int quantity = GetChosenQuantity(item);
            if (quantity > 1)
            {
                SetChosenQuantity(quantity - 1);
            }
        }

        /// <summary>
        /// Buys the chosen quantity of the selected vendor item: the money goes down by the list
        /// price times the quantity, the items move into the main inventory.
        /// </summary>
        public virtual void BuyItem()
        {
            if (!GetSelectedItem(out Inventory inventory, out int index, out InventoryItem item) || inventory.name != vendorInventory.name) { return; }
            int quantity = GetChosenQuantity(item);
            int total = GetListPrice(item) * quantity;
            GameManagerClunky gameManager = FindObjectOfType<GameManagerClunky>();
            if (gameManager.GetMoney() < total)
            {
                Warn(InputManager.warningNoMoney, "OffWarningNoMoney");
                return;
            }
            if (!mainInventory.AddItem(item, quantity))
            {
                Warn(InputManager.warningNoInventorySpace, "OffWarningNoInventorySpace");
                return;
            }
            gameManager.AddMoney(-total);
            vendorInventory.RemoveItem(index, quantity);
            AfterTrade(inventory, index);
        }

        /// <summary>
        /// Sells the chosen quantity of the selected main inventory item for half the list price
        /// each. The vendor keeps what it has room for.
        /// </summary>
        public virtual void SellItem()
        {
            if (!GetSelectedItem(out Inventory inventory, out int index, out InventoryItem item) || inventory.name != mainInventory.name) { return; }
            if (!item.CanSell || GetListPrice(item) == 0)
            {
                Warn(InputManager.warningCantSell, "OffWarningCantSell");
                return;
            }
            int quantity = GetChosenQuantity(item);
            int total = GetSellPrice(item) * quantity;
            vendorInventory.AddItem(item, quantity);
            mainInventory.RemoveItem(index, quantity);
            FindObjectOfType<GameManagerClunky>().AddMoney(total);
            AfterTrade(inventory, index);
        }

        /// <summary>
        /// The slot stays selected, so its new content is announced for the details panel.
        /// </summary>
        protected virtual void AfterTrade(Inventory inventory, int index)
        {
            MMInventoryEvent.Trigger(MMInventoryEventType.ContentChanged, null, vendorInventory.name, null, 0, 0);
            MMInventoryEvent.Trigger(MMInventoryEventType.ContentChanged, null, mainInventory.name, null, 0, 0);
            MMInventoryEvent.Trigger(MMInventoryEventType.Select, InputManager.CurrentlySelectedInventorySlot, inventory.name, inventory.Content[index], 0, index);
        }

        protected virtual bool GetSelectedItem(out Inventory inventory, out int index, out InventoryItem item)
        {
            inventory = null;
            index = -1;
            item = null;
            if (InputManager == null) { return false; }
            InventorySlot slot = InputManager.CurrentlySelectedInventorySlot;
            if (slot == null || slot.ParentInventoryDisplay == null) { return false; }
            inventory = slot.ParentInventoryDisplay.TargetInventory;
            index = slot.Index;
            if (inventory == null || index < 0 || index >= inventory.Content.Length) { return false; }
            item = inventory.Content[index];
            return !InventoryItem.IsNull(item);
        }

        protected virtual bool InfoPanelShown()
        {
            return InputManager != null && InputManager.infoPanel != null && InputManager.infoPanel.activeSelf;
        }

        /// <summary>
        /// The quantity shown on the info panel while it shows, 1 otherwise, kept within the stack.
        /// </summary>
        protected virtual int GetChosenQuantity(InventoryItem item)
        {
            int quantity = 1;
            if (InfoPanelShown() && InputManager.quantityText != null)
            {
                int.TryParse(InputManager.quantityText.text, out quantity);
            }
            return Mathf.Clamp(quantity, 1, Mathf.Max(1, item.Quantity));
        }

        protected virtual void SetChosenQuantity(int quantity)
        {
            if (InputManager.quantityText != null)
            {
                InputManager.quantityText.text = quantity.ToString();
            }
            UpdateVendorItemDisplay();
        }

        /// <summary>
        /// How many of this item the inventory can still take: the free room of its stacks plus
        /// whole stacks in the free slots.
        /// </summary>
        protected virtual int RoomFor(Inventory inventory, InventoryItem item)
        {
            int maximumStack = Mathf.Max(1, item.MaximumStack);
            int room = 0;
            foreach (InventoryItem slotItem in inventory.Content)
            {
                if (slotItem == null) { room += maximumStack; }
                else if (slotItem.ItemID == item.ItemID) { room += Mathf.Max(0, maximumStack - slotItem.Quantity); }
            }
            return room;
        }

        /// <summary>
        /// Shows a warning of the inventory screen; the screen's own coroutine offWarning hides it again.
        /// </summary>
        protected virtual void Warn(MenuFade warning, string offWarning)
        {
            InputManager.soundNoReply.Play();
            warning.MenuOn();
            InputManager.StartCoroutine(offWarning);
        }
    }
}
