// Stand-in for the Inventory Engine (MoreMountains.InventoryEngine), not that library: the display of an inventory
// as a grid of selectable slots (built as children), its title text, and the slot.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using MoreMountains.Tools;

namespace MoreMountains.InventoryEngine
{
    public class InventoryDisplayTitle : Text { }

    public class InventorySlot : Button
    {
        public Sprite MovedSprite;
        public InventoryDisplay ParentInventoryDisplay;
        public int Index;
        public Image IconImage;
        public Text QuantityText;

        protected override void Awake()
        {
            base.Awake();
            onClick.AddListener(Select);
        }

        public override void OnSelect(BaseEventData eventData)
        {
            base.OnSelect(eventData);
            if (ParentInventoryDisplay == null) return;
            Inventory inventory = ParentInventoryDisplay.TargetInventory;
            InventoryItem item = inventory != null && Index < inventory.Content.Length ? inventory.Content[Index] : null;
            MMInventoryEvent.Trigger(MMInventoryEventType.Select, this, ParentInventoryDisplay.TargetInventoryName, item, 0, Index);
        }

        public virtual void DrawIcon(InventoryItem item)
        {
            if (IconImage == null) IconImage = NewChild("Icon").AddComponent<Image>();
            if (QuantityText == null) QuantityText = NewChild("Quantity").AddComponent<Text>();
            bool empty = InventoryItem.IsNull(item);
            IconImage.sprite = empty ? null : item.Icon;
            IconImage.enabled = !empty;
            QuantityText.text = !empty && item.Quantity > 1 ? item.Quantity.ToString() : "";
        }

        GameObject NewChild(string childName)
        {
            GameObject child = new GameObject(childName);
            child.transform.SetParent(transform, false);
            return child;
        }
    }

    public class InventoryDisplay : MonoBehaviour, MMEventListener<MMInventoryEvent>
    {
        public string TargetInventoryName = "MainInventory";
        public int NumberOfColumns = 1;
        public bool EnableNavigation = true;
        public InventoryDisplay PreviousInventory;
        public InventoryDisplay NextInventory;
        public List<InventorySlot> SlotContainer = new List<InventorySlot>();

        public Inventory TargetInventory => Inventory.FindInventory(TargetInventoryName);

        protected virtual void Start() { SetupInventoryDisplay(); }
        protected virtual void OnEnable() { this.MMEventStartListening<MMInventoryEvent>(); }
        protected virtual void OnDisable() { this.MMEventStopListening<MMInventoryEvent>(); }

        // One slot a Content entry, reused while the size matches.
        public virtual void SetupInventoryDisplay()
        {
            Inventory inventory = TargetInventory;
            if (inventory == null) return;
            SlotContainer.RemoveAll(s => s == null);
            while (SlotContainer.Count > inventory.Content.Length)
            {
                Destroy(SlotContainer[SlotContainer.Count - 1].gameObject);
                SlotContainer.RemoveAt(SlotContainer.Count - 1);
            }
            for (int i = SlotContainer.Count; i < inventory.Content.Length; i++)
            {
                // Each slot here is a bare object with only an Image and no layout component. The
                // library's display builds its slots from a slot prefab and lays them out in a
                // grid of rows and columns.
                GameObject slotObject = new GameObject("Slot" + i);
                slotObject.transform.SetParent(transform, false);
                slotObject.AddComponent<Image>();
                InventorySlot slot = slotObject.AddComponent<InventorySlot>();
                slot.Index = i;
                slot.ParentInventoryDisplay = this;
                SlotContainer.Add(slot);
            }
            RedrawInventoryDisplay();
            SetupSlotNavigation();
        }

        public virtual void RedrawInventoryDisplay()
        {
            Inventory inventory = TargetInventory;
            if (inventory == null) return;
            for (int i = 0; i < SlotContainer.Count && i < inventory.Content.Length; i++)
            {
                if (SlotContainer[i] != null) SlotContainer[i].DrawIcon(inventory.Content[i]);
            }
        }

        // Explicit grid navigation between the slots; none while EnableNavigation is off.
        public virtual void SetupSlotNavigation()
        {
            int columns = Mathf.Max(1, NumberOfColumns);
            int count = SlotContainer.Count;
            for (int i = 0; i < count; i++)
            {
                Navigation navigation = new Navigation { mode = EnableNavigation ? Navigation.Mode.Explicit : Navigation.Mode.None };
                if (EnableNavigation)
                {
                    if (i % columns > 0) navigation.selectOnLeft = SlotContainer[i - 1];
                    if (i % columns < columns - 1 && i + 1 < count) navigation.selectOnRight = SlotContainer[i + 1];
                    if (i - columns >= 0) navigation.selectOnUp = SlotContainer[i - columns];
                    if (i + columns < count) navigation.selectOnDown = SlotContainer[i + columns];
                }
                SlotContainer[i].navigation = navigation;
            }
        }

        public virtual void Focus()
        {
            if (SlotContainer.Count == 0) SetupInventoryDisplay();
            if (SlotContainer.Count > 0 && SlotContainer[0] != null) SlotContainer[0].Select();
        }

        public virtual InventoryDisplay GoToInventory(int direction)
        {
            InventoryDisplay target = direction < 0 ? PreviousInventory : NextInventory;
            if (target == null) return null;
            target.Focus();
            return target;
        }

        public virtual void OnMMEvent(MMInventoryEvent inventoryEvent)
        {
            if (inventoryEvent.TargetInventoryName != TargetInventoryName) return;
            // Only content changes and loads trigger a rebuild or redraw here. The library's
            // display also reacts to other event types, such as Select, Click, Move and ItemUsed.
            if (inventoryEvent.InventoryEventType != MMInventoryEventType.ContentChanged
                && inventoryEvent.InventoryEventType != MMInventoryEventType.InventoryLoaded) return;
            Inventory inventory = TargetInventory;
            if (inventory != null && inventory.Content.Length != SlotContainer.Count) SetupInventoryDisplay();
            else RedrawInventoryDisplay();
        }
    }
}
