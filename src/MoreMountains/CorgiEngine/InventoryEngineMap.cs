/*
 * Unlocks a map by setting a dialogue-system variable to true and showing an unlock message, after
 * base use and an owner check.
 */
using UnityEngine;
using MoreMountains.InventoryEngine;
using MoreMountains.Tools;
using PixelCrushers.DialogueSystem;

namespace MoreMountains.CorgiEngine
{
	[System.Serializable]
	[CreateAssetMenu(fileName = "InventoryEngineMap", menuName = "MoreMountains/CorgiEngine/InventoryEngineMap", order = 2)]
	public class InventoryEngineMap : InventoryItem
	{
		/// <summary>
		/// Name of the dialogue-system variable set to true; UI_MapName is passed to the unlock
		/// message.
		/// </summary>
		public string DS_MapVariableName;
		public string UI_MapName;

	    public override bool Use()
	    {
			base.Use();
			if (TargetInventory.Owner == null)
	        {
				return false;
	        }
			else
	        {
				DialogueLua.SetVariable(DS_MapVariableName, true);
				FindObjectOfType<ClunkyHeroInventoryInputManager>().MapUnlockedMessage(UI_MapName);
			}

			return true;
		}
	}
}
