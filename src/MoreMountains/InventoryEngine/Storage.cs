using UnityEngine;

namespace MoreMountains.InventoryEngine
{
    /// <summary>
    /// A chest the hero keeps items in. While it is open, the inventory screen's Move key sends whole
    /// stacks between storageInventory and mainInventory (ClunkyHeroInventoryInputManager._inStorage).
    /// </summary>
    public class Storage : MonoBehaviour
    {
        public Inventory storageInventory;
        public Inventory mainInventory;
        /// <summary>
        /// The screen's display for the storage; SetupStorageDispaly points it at storageInventory.
        /// </summary>
        public InventoryDisplay storageDisplay;
        public InventoryDisplay mainInventoryDisplay;

        [HideInInspector]
        public bool isOpen = false;

        protected ClunkyHeroInventoryInputManager InputManager => FindObjectOfType<ClunkyHeroInventoryInputManager>();

        /// <summary>
        /// Opens the inventory screen on this storage. Meant for a ButtonActivated's UnityEvent or a
        /// conversation. Closing the screen closes the storage.
        /// </summary>
        public virtual void OpenStorage()
        {
            ClunkyHeroInventoryInputManager inputManager = InputManager;
            if (inputManager == null || inputManager.InventoryOpen || inputManager.PreventInventory) { return; }
            isOpen = true;
            inputManager._inStorage = true;
            SetupStorageDispaly();
            inputManager.OpenInventory();
        }

        public virtual void SetupStorageDispaly()
        {
            storageDisplay.TargetInventoryName = storageInventory.name;
            storageDisplay.gameObject.SetActive(true);
            // The switch keys go from the main display to this one and back.
            mainInventoryDisplay.PreviousInventory = storageDisplay;
            storageDisplay.NextInventory = mainInventoryDisplay;
            storageDisplay.SetupInventoryDisplay();
            mainInventoryDisplay.SetupInventoryDisplay();
        }

        public virtual void CloseStorage()
        {
            isOpen = false;
            ClunkyHeroInventoryInputManager inputManager = InputManager;
            if (inputManager != null) { inputManager._inStorage = false; }
            storageDisplay.gameObject.SetActive(false);
        }
    }
}
