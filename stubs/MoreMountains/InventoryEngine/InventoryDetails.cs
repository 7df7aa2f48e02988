// Stand-in for the Inventory Engine (MoreMountains.InventoryEngine), not that library: the panel showing the
// selected item's details, which the project's subclass fills.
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

        // The project's subclass replaces these four: it picks the events and fills the fields.
        public virtual void OnMMEvent(MMInventoryEvent inventoryEvent) { }

        public virtual void DisplayDetails(InventoryItem item) { }

        protected virtual IEnumerator FillDetailFields(InventoryItem item, float initialDelay) { yield break; }

        protected virtual IEnumerator FillDetailFieldsWithDefaults(float initialDelay) { yield break; }
    }
}
