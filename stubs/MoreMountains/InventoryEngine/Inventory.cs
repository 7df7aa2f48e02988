// Stand-in for the Inventory Engine (MoreMountains.InventoryEngine), not that library: an inventory of item slots;
// the project's subclass saves and loads it (SaveGameInventory/LoadSavedGameInventory are the project's own additions).
using System.Collections.Generic;
using UnityEngine;
using MoreMountains.Tools;

namespace MoreMountains.InventoryEngine
{
    [System.Serializable]
    public class SerializedInventory
    {
        public string[] ContentType;
        public int[] ContentQuantity;
    }

    public class Inventory : MonoBehaviour
    {
        public InventoryItem[] Content = new InventoryItem[0];
        public GameObject Owner { get; set; }

        protected const string _resourceItemPath = "Items/";
        protected const string _saveFolderName = "InventoryEngine/";
        protected const string _saveFileExtension = ".inventory";

        public static Inventory FindInventory(string inventoryName)
        {
            foreach (Inventory inventory in FindObjectsOfType<Inventory>())
            {
                if (inventory.name == inventoryName) return inventory;
            }
            return null;
        }

        public int NumberOfFreeSlots
        {
            get
            {
                int free = 0;
                foreach (InventoryItem item in Content) { if (item == null) free++; }
                return free;
            }
        }

        // All or nothing: fills the stacks of the same ItemID up to MaximumStack, then free slots with copies;
        // refuses (adding nothing) when the whole quantity does not fit.
        public virtual bool AddItem(InventoryItem itemToAdd, int quantity)
        {
            if (InventoryItem.IsNull(itemToAdd) || quantity <= 0) return false;
            int maxStack = Mathf.Max(1, itemToAdd.MaximumStack);
            int room = 0;
            foreach (InventoryItem item in Content)
            {
                if (item == null) room += maxStack;
                else if (item.ItemID == itemToAdd.ItemID) room += Mathf.Max(0, maxStack - item.Quantity);
            }
            if (room < quantity) return false;

            int left = quantity;
            for (int i = 0; i < Content.Length && left > 0; i++)
            {
                InventoryItem item = Content[i];
                if (item == null || item.ItemID != itemToAdd.ItemID || item.Quantity >= maxStack) continue;
                int added = Mathf.Min(left, maxStack - item.Quantity);
                item.Quantity += added;
                left -= added;
            }
            for (int i = 0; i < Content.Length && left > 0; i++)
            {
                if (Content[i] != null) continue;
                InventoryItem copy = itemToAdd.Copy();
                copy.Quantity = Mathf.Min(left, maxStack);
                Content[i] = copy;
                left -= copy.Quantity;
            }
            MMInventoryEvent.Trigger(MMInventoryEventType.ContentChanged, null, name, itemToAdd, quantity, 0);
            return true;
        }

        public virtual bool RemoveItem(int i, int quantity)
        {
            if (i < 0 || i >= Content.Length || InventoryItem.IsNull(Content[i])) return false;
            Content[i].Quantity -= quantity;
            if (Content[i].Quantity <= 0) Content[i] = null;
            MMInventoryEvent.Trigger(MMInventoryEventType.ContentChanged, null, name, null, 0, i);
            return true;
        }

        public virtual bool DestroyItem(int i)
        {
            if (i < 0 || i >= Content.Length) return false;
            Content[i] = null;
            MMInventoryEvent.Trigger(MMInventoryEventType.ContentChanged, null, name, null, 0, i);
            return true;
        }

        public virtual List<int> InventoryContains(string searchedItemID)
        {
            List<int> list = new List<int>();
            for (int i = 0; i < Content.Length; i++)
            {
                if (!InventoryItem.IsNull(Content[i]) && Content[i].ItemID == searchedItemID) list.Add(i);
            }
            return list;
        }

        public virtual int GetQuantity(string searchedItemID)
        {
            int total = 0;
            foreach (int i in InventoryContains(searchedItemID)) total += Content[i].Quantity;
            return total;
        }

        // A used consumable loses ConsumeQuantity.
        public virtual bool UseItem(int i)
        {
            if (i < 0 || i >= Content.Length) return false;
            InventoryItem item = Content[i];
            if (InventoryItem.IsNull(item) || !item.Usable) return false;
            if (!item.Use()) return false;
            MMInventoryEvent.Trigger(MMInventoryEventType.ItemUsed, null, name, item, 0, i);
            if (item.Consumable) RemoveItem(i, item.ConsumeQuantity);
            return true;
        }

        // The project's subclass replaces these four and keeps its saves in its save manager.
        public virtual void SaveInventory() { }

        /// <summary>
        /// Empty in this stub, unlike the Inventory Engine, whose LoadSavedInventory reads the file
        /// saved under the object's name through MMSaveLoadManager and rebuilds Content from it.
        /// </summary>
        public virtual void LoadSavedInventory() { }

        public virtual void SaveGameInventory() { }

        public virtual void LoadSavedGameInventory() { }

        public virtual void ResetSavedInventory()
        {
            MMSaveLoadManager.DeleteSave(gameObject.name + _saveFileExtension, _saveFolderName);
        }

        protected virtual void FillSerializedInventory(SerializedInventory serializedInventory)
        {
            serializedInventory.ContentType = new string[Content.Length];
            serializedInventory.ContentQuantity = new int[Content.Length];
            for (int i = 0; i < Content.Length; i++)
            {
                bool empty = InventoryItem.IsNull(Content[i]);
                serializedInventory.ContentType[i] = empty ? "" : Content[i].ItemID;
                serializedInventory.ContentQuantity[i] = empty ? 0 : Content[i].Quantity;
            }
        }

        // Items come back from their assets, loaded by ItemID from Resources/Items/.
        protected virtual void ExtractSerializedInventory(SerializedInventory serializedInventory)
        {
            if (serializedInventory == null || serializedInventory.ContentType == null) return;
            Content = new InventoryItem[serializedInventory.ContentType.Length];
            for (int i = 0; i < Content.Length; i++)
            {
                string id = serializedInventory.ContentType[i];
                if (string.IsNullOrEmpty(id)) continue;
                InventoryItem asset = Resources.Load<InventoryItem>(_resourceItemPath + id);
                if (asset == null)
                {
                    Debug.LogWarning("Inventory " + name + ": no item asset " + _resourceItemPath + id);
                    continue;
                }
                Content[i] = asset.Copy();
                Content[i].Quantity = serializedInventory.ContentQuantity[i];
            }
        }
    }
}
