// Stand-in for the Inventory Engine (MoreMountains.InventoryEngine), not that library: the item asset,
// with the project's own additions (ClunkyItemClass and its enum, Damage, Range, BonusEffect, CanSell).
using UnityEngine;

namespace MoreMountains.InventoryEngine
{
    public enum ClunkyItemClasses { Consumables, RareItem, SlotUnlocker, TemporaryEffector, Useless, Weapon, Key, QuestItem, Map, BonusItem }

    [System.Serializable]
    public class InventoryItem : ScriptableObject
    {
        public string ItemID;
        public string TargetInventoryName = "MainInventory";
        public Sprite Icon;
        public string ItemName;
        public string ShortDescription;
        public string Description;
        public int Quantity = 1;
        public int MaximumStack = 1;
        public bool Usable;
        public bool Consumable = true;
        public int ConsumeQuantity = 1;
        public AudioClip UsedSound;

        public ClunkyItemClasses ClunkyItemClass;
        public int Damage;
        public float Range;
        public string BonusEffect;
        public bool CanSell = true;

        protected Inventory _targetInventory;

        public virtual Inventory TargetInventory
        {
            get
            {
                if (string.IsNullOrEmpty(TargetInventoryName)) return null;
                if (_targetInventory == null || _targetInventory.name != TargetInventoryName)
                {
                    _targetInventory = Inventory.FindInventory(TargetInventoryName);
                }
                return _targetInventory;
            }
        }

        public static bool IsNull(InventoryItem item) => item == null || string.IsNullOrEmpty(item.ItemID);

        // A clone keeps the asset's name, so copies still match by name (price lists, save files).
        public virtual InventoryItem Copy()
        {
            string originalName = name;
            InventoryItem clone = Instantiate(this);
            clone.name = originalName;
            return clone;
        }

        public virtual bool Use() => true;
    }
}
