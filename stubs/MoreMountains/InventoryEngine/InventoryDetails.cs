// Stand-in for the Inventory Engine (MoreMountains.InventoryEngine), not that library: the panel showing the
// selected item's details.
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using MoreMountains.Tools;

namespace MoreMountains.InventoryEngine
{
    public class InventoryDetails : MonoBehaviour, MMEventListener<MMInventoryEvent>
    {
        public string TargetInventoryName = "MainInventory";
        public bool HideOnEmptySlot = true;
        public Image Icon;
        public Text Title;
        public Text ShortDescription;
        public Text Description;
        public Text Quantity;
        public Sprite DefaultIcon;
        public string DefaultTitle;
        public string DefaultShortDescription;
        public string DefaultDescription;
        public string DefaultQuantity;

        public bool Hidden { get; protected set; }

        protected CanvasGroup _canvasGroup;
        protected float _fadeDelay = 0.2f;

        protected virtual void Start()
        {
            _canvasGroup = GetComponent<CanvasGroup>();
            if (HideOnEmptySlot)
            {
                if (_canvasGroup != null) _canvasGroup.alpha = 0f;
                Hidden = true;
            }
        }

        protected virtual void OnEnable() { this.MMEventStartListening<MMInventoryEvent>(); }
        protected virtual void OnDisable() { this.MMEventStopListening<MMInventoryEvent>(); }

        public virtual void OnMMEvent(MMInventoryEvent inventoryEvent)
        {
            if (inventoryEvent.TargetInventoryName != TargetInventoryName) return;
            if (inventoryEvent.InventoryEventType == MMInventoryEventType.Select
                || inventoryEvent.InventoryEventType == MMInventoryEventType.InventoryOpens)
            {
                DisplayDetails(inventoryEvent.EventItem);
            }
        }

        public virtual void DisplayDetails(InventoryItem item)
        {
            if (InventoryItem.IsNull(item))
            {
                if (HideOnEmptySlot && !Hidden)
                {
                    StartCoroutine(MMFade.FadeCanvasGroup(_canvasGroup, _fadeDelay, 0f, true));
                    Hidden = true;
                }
                if (!HideOnEmptySlot) StartCoroutine(FillDetailFieldsWithDefaults(0f));
            }
            else
            {
                StartCoroutine(FillDetailFields(item, 0f));
                if (HideOnEmptySlot && Hidden)
                {
                    StartCoroutine(MMFade.FadeCanvasGroup(_canvasGroup, _fadeDelay, 1f, true));
                    Hidden = false;
                }
            }
        }

        protected virtual IEnumerator FillDetailFields(InventoryItem item, float initialDelay)
        {
            yield return new WaitForSeconds(initialDelay);
            if (Title != null) Title.text = item.ItemName;
            if (ShortDescription != null) ShortDescription.text = item.ShortDescription;
            if (Description != null) Description.text = item.Description;
            if (Quantity != null) Quantity.text = item.Quantity.ToString();
            if (Icon != null) Icon.sprite = item.Icon;
        }

        protected virtual IEnumerator FillDetailFieldsWithDefaults(float initialDelay)
        {
            yield return new WaitForSeconds(initialDelay);
            if (Title != null) Title.text = DefaultTitle;
            if (ShortDescription != null) ShortDescription.text = DefaultShortDescription;
            if (Description != null) Description.text = DefaultDescription;
            if (Quantity != null) Quantity.text = DefaultQuantity;
            if (Icon != null) Icon.sprite = DefaultIcon;
        }
    }
}
