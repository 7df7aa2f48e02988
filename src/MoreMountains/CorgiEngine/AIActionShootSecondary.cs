using MoreMountains.Tools;
using UnityEngine;

namespace MoreMountains.CorgiEngine
{
	/// <summary>
	/// Add this action to an AIBrain and it'll shoot with its secondary weapon, effectively making this character an enemy
	/// </summary>
	[AddComponentMenu("Corgi Engine/Character/AI/Actions/AI Action Shoot Secondary")]
	public class AIActionShootSecondary : AIActionShoot
	{
		/// <summary>
		/// On init, we grab our character and its secondary weapon handler
		/// </summary>
		protected override void Initialization()
		{
			// The base Initialization is not called, so the character is fetched here; shots then
			// go through the secondary weapon handler.
			_character = GetComponent<Character>();
			_characterHandleWeapon = this.gameObject.GetComponent<CharacterHandleSecondaryWeapon> ();
		}
	}
}
