/*
 * Keeps inventory contents in the _inventoryDictionary of the scene's ClunkyHeroSaveManager, keyed
 * by this GameObject's name. Saving serializes the contents and stores them there. Loading applies
 * the stored entry and then raises InventoryLoaded. The game-level save and load overrides just
 * call these.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using UnityEngine.Assertions;
using MoreMountains.Tools;
using MoreMountains.CorgiEngine;

namespace MoreMountains.InventoryEngine
{
    [System.Serializable]
	public class ClunkyInventory : Inventory
	{

		public override void SaveInventory()
		{
			SerializedInventory si = new SerializedInventory();
			FillSerializedInventory(si);
			GameObject saveManagerObject = GameObject.FindObjectOfType<ClunkyHeroSaveManager>().gameObject;
			ClunkyHeroSaveManager saveManager = saveManagerObject.GetComponent<ClunkyHeroSaveManager>();
			// Indexer assignment replaces any earlier entry, so inventories whose GameObjects
			// share a name overwrite each other.
			saveManager._inventoryDictionary[this.gameObject.name] = si;
		}

		public override void SaveGameInventory()
		{
			SaveInventory();
		}

		public override void LoadSavedInventory()
		{
			SerializedInventory si;
			// When no entry exists for this name, the contents stay as they are and no event
			// fires.
			if(GameObject.FindObjectOfType<ClunkyHeroSaveManager>()._inventoryDictionary.TryGetValue(this.gameObject.name, out si))
			{
				ExtractSerializedInventory(si);
				MMInventoryEvent.Trigger(MMInventoryEventType.InventoryLoaded, null, this.name, null, 0, 0);
			}
		}
		
		public override void LoadSavedGameInventory()
		{
			LoadSavedInventory();
		}

	}
}
