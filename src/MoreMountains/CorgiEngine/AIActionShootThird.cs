using UnityEngine;
using MoreMountains.Tools;

namespace MoreMountains.CorgiEngine
{
	/// <summary>
	/// Add this action to an AIBrain and it'll shoot with its third weapon, effectively making this character an enemy
	/// </summary>
	[AddComponentMenu("Corgi Engine/Character/AI/Actions/AI Action Shoot Third")]
	public class AIActionShootThird : AIActionShoot
	{
		/// <summary>
		/// On init, we grab our character and its third weapon handler
		/// </summary>
		protected override void Initialization()
		{
			// The base Initialization is not called, so the character is fetched here; shots then
			// go through the third weapon handler.
			_character = GetComponent<Character>();
			_characterHandleWeapon = this.gameObject.GetComponent<CharacterHandleThirdWeapon> ();
		}
	}
}
