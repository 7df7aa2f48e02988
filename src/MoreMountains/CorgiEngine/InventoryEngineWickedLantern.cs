using UnityEngine;
using MoreMountains.InventoryEngine;
using MoreMountains.Tools;

namespace MoreMountains.CorgiEngine
{
	/// <summary>
	/// This class manages the wicked lantern.
	/// When used, it will start the lantern effect
	/// </summary>
	[System.Serializable]
	[CreateAssetMenu(fileName = "InventoryEngineWickedLantern", menuName = "MoreMountains/CorgiEngine/InventoryEngineWickedLantern", order = 2)]
	public class InventoryEngineWickedLantern : InventoryItem
	{
		/// <summary>
		/// Found again on every use rather than cached across uses.
		/// </summary>
		private global::ClunkyTemporaryItemsEffects ctie;

		/// <summary>
		/// When using the item, we start the lantern effect
		/// </summary>
		public override bool Use()
		{
			base.Use();

			// The base use still runs before this check, so an item with no owner has already run
			// base behaviour when false is returned.
			if (TargetInventory.Owner == null)
			{
				return false;
			}

			// Needs an object named ClunkyHero_GameManagers holding the effects component.
			ctie = GameObject.Find("ClunkyHero_GameManagers").GetComponent<global::ClunkyTemporaryItemsEffects>();
			ctie.StartLanternEffect();

			return true;
		}
	}
}
