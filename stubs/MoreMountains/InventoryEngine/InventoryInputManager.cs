// Stand-in for the Inventory Engine (MoreMountains.InventoryEngine), not that library: closes the inventory
// screen and uses the selected slot's item; reading the keys, opening the screen and moving items are left to the
// project's subclass.
using UnityEngine;
using UnityEngine.EventSystems;
using MoreMountains.Tools;

namespace MoreMountains.InventoryEngine
{
    public class InventoryInputManager : MonoBehaviour
    {
        public CanvasGroup TargetInventoryContainer;
        public InventoryDisplay TargetInventoryDisplay;
        public CanvasGroup Overlay;
        public bool InputOnlyWhenOpen = true;

        public string ToggleInventoryKey = "i";
        public string ToggleInventoryAltKey = "joystick button 6";
        public string CancelKey = "escape";
        public string MoveKey = "insert";
        public string MoveAltKey = "joystick button 2";
        public string EquipOrUseKey = "space";
        public string EquipOrUseAltKey = "joystick button 0";
        public string PrevInvKey = "page up";
        public string PrevInvAltKey = "joystick button 4";
        public string NextInvKey = "page down";
        public string NextInvAltKey = "joystick button 5";

        public InventorySlot CurrentlySelectedInventorySlot { get; set; }
        public bool InventoryOpen { get; protected set; }

        protected CanvasGroup _canvasGroup;
        protected InventoryDisplay _currentInventoryDisplay;

        protected virtual void Start()
        {
            _canvasGroup = GetComponent<CanvasGroup>();
            _currentInventoryDisplay = TargetInventoryDisplay;
            if (_canvasGroup != null) _canvasGroup.blocksRaycasts = false;
            if (TargetInventoryContainer != null) TargetInventoryContainer.alpha = 0f;
            if (Overlay != null) Overlay.alpha = 0f;
            InventoryOpen = false;
        }

        protected virtual void Update()
        {
            CheckCurrentlySelectedSlot();
            HandleInventoryInput();
        }

        // Follows the EventSystem's selection when it is a slot (any other selection keeps the last slot); the display
        // holding the selected slot becomes the current one.
        protected virtual void CheckCurrentlySelectedSlot()
        {
            GameObject selected = EventSystem.current != null ? EventSystem.current.currentSelectedGameObject : null;
            InventorySlot slot = selected != null ? selected.GetComponent<InventorySlot>() : null;
            if (slot == null) return;
            CurrentlySelectedInventorySlot = slot;
            if (CurrentlySelectedInventorySlot.ParentInventoryDisplay != null)
            {
                _currentInventoryDisplay = CurrentlySelectedInventorySlot.ParentInventoryDisplay;
            }
        }

        // The project's subclass replaces these two and Move.
        protected virtual void HandleInventoryInput() { }

        public virtual void OpenInventory() { }

        public virtual void CloseInventory()
        {
            if (_canvasGroup != null) _canvasGroup.blocksRaycasts = false;
            InventoryOpen = false;
            Fade(TargetInventoryContainer, 0.2f, 0f);
            Fade(Overlay, 0.2f, 0f);
            MMInventoryEvent.Trigger(MMInventoryEventType.InventoryCloses, null, TargetInventoryDisplay != null ? TargetInventoryDisplay.TargetInventoryName : null, null, 0, 0);
        }

        protected void Fade(CanvasGroup target, float duration, float alpha)
        {
            if (target != null) StartCoroutine(MMFade.FadeCanvasGroup(target, duration, alpha));
        }

        public virtual void Move() { }

        public virtual void EquipOrUse()
        {
            // This stub only uses the item at the selected slot's index. The library's version
            // equips items that are equippable and goes through the selected slot.
            InventorySlot slot = CurrentlySelectedInventorySlot;
            if (slot == null || slot.ParentInventoryDisplay == null) return;
            Inventory inventory = slot.ParentInventoryDisplay.TargetInventory;
            if (inventory != null) inventory.UseItem(slot.Index);
        }
    }
}
