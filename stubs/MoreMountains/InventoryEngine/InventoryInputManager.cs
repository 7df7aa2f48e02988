// Stand-in for the Inventory Engine (MoreMountains.InventoryEngine), not that library: opens and closes the
// inventory screen and turns keys into inventory actions on the selected slot.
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
        protected InventorySlot _movedSlot;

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

        // Follows the EventSystem's selection; the display holding the selected slot becomes the current one.
        protected virtual void CheckCurrentlySelectedSlot()
        {
            GameObject selected = EventSystem.current != null ? EventSystem.current.currentSelectedGameObject : null;
            if (selected == null) return;
            CurrentlySelectedInventorySlot = selected.GetComponent<InventorySlot>();
            if (CurrentlySelectedInventorySlot != null && CurrentlySelectedInventorySlot.ParentInventoryDisplay != null)
            {
                _currentInventoryDisplay = CurrentlySelectedInventorySlot.ParentInventoryDisplay;
            }
        }

        protected virtual void HandleInventoryInput()
        {
            if (Input.GetKeyDown(ToggleInventoryKey) || Input.GetKeyDown(ToggleInventoryAltKey))
            {
                if (InventoryOpen) CloseInventory(); else OpenInventory();
            }
            if (InputOnlyWhenOpen && !InventoryOpen) return;
            if (Input.GetKeyDown(CancelKey)) CloseInventory();
            if ((Input.GetKeyDown(PrevInvKey) || Input.GetKeyDown(PrevInvAltKey)) && _currentInventoryDisplay != null)
            {
                InventoryDisplay display = _currentInventoryDisplay.GoToInventory(-1);
                if (display != null) _currentInventoryDisplay = display;
            }
            if ((Input.GetKeyDown(NextInvKey) || Input.GetKeyDown(NextInvAltKey)) && _currentInventoryDisplay != null)
            {
                InventoryDisplay display = _currentInventoryDisplay.GoToInventory(1);
                if (display != null) _currentInventoryDisplay = display;
            }
            if (CurrentlySelectedInventorySlot == null) return;
            if (Input.GetKeyDown(MoveKey) || Input.GetKeyDown(MoveAltKey)) Move();
            if (Input.GetKeyDown(EquipOrUseKey) || Input.GetKeyDown(EquipOrUseAltKey)) EquipOrUse();
        }

        public virtual void OpenInventory()
        {
            if (_canvasGroup != null) _canvasGroup.blocksRaycasts = true;
            InventoryOpen = true;
            Fade(TargetInventoryContainer, 0.2f, 1f);
            Fade(Overlay, 0.2f, 0.85f);
            if (TargetInventoryDisplay != null)
            {
                TargetInventoryDisplay.SetupInventoryDisplay();
                TargetInventoryDisplay.Focus();
            }
            MMInventoryEvent.Trigger(MMInventoryEventType.InventoryOpens, null, TargetInventoryDisplay != null ? TargetInventoryDisplay.TargetInventoryName : null, null, 0, 0);
        }

        public virtual void CloseInventory()
        {
            if (_canvasGroup != null) _canvasGroup.blocksRaycasts = false;
            InventoryOpen = false;
            _movedSlot = null;
            Fade(TargetInventoryContainer, 0.2f, 0f);
            Fade(Overlay, 0.2f, 0f);
            MMInventoryEvent.Trigger(MMInventoryEventType.InventoryCloses, null, TargetInventoryDisplay != null ? TargetInventoryDisplay.TargetInventoryName : null, null, 0, 0);
        }

        protected void Fade(CanvasGroup target, float duration, float alpha)
        {
            if (target != null) StartCoroutine(MMFade.FadeCanvasGroup(target, duration, alpha));
        }

        // First call marks the selected item, second call swaps it with the then selected slot.
        public virtual void Move()
        {
            InventorySlot slot = CurrentlySelectedInventorySlot;
            if (slot == null || slot.ParentInventoryDisplay == null) return;
            Inventory to = slot.ParentInventoryDisplay.TargetInventory;
            if (_movedSlot == null)
            {
                if (to != null && !InventoryItem.IsNull(to.Content[slot.Index])) _movedSlot = slot;
                return;
            }
            Inventory from = _movedSlot.ParentInventoryDisplay.TargetInventory;
            InventoryItem moved = from.Content[_movedSlot.Index];
            from.Content[_movedSlot.Index] = to.Content[slot.Index];
            to.Content[slot.Index] = moved;
            _movedSlot = null;
            MMInventoryEvent.Trigger(MMInventoryEventType.ContentChanged, null, from.name, null, 0, 0);
            if (to != from) MMInventoryEvent.Trigger(MMInventoryEventType.ContentChanged, null, to.name, null, 0, 0);
        }

        public virtual void EquipOrUse()
        {
            InventorySlot slot = CurrentlySelectedInventorySlot;
            if (slot == null || slot.ParentInventoryDisplay == null) return;
            Inventory inventory = slot.ParentInventoryDisplay.TargetInventory;
            if (inventory == null || slot.Index >= inventory.Content.Length) return;
            InventoryItem item = inventory.Content[slot.Index];
            if (InventoryItem.IsNull(item)) return;
            if (item.Equippable) inventory.EquipItem(slot.Index);
            else inventory.UseItem(slot.Index);
        }
    }
}
