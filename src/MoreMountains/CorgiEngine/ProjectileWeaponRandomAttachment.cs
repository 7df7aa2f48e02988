using UnityEngine;
using MoreMountains.Tools;

namespace MoreMountains.CorgiEngine
{	
	/// <summary>
	/// A ProjectileWeapon that gets a random horizontal offset and a random rotation whenever its offset is applied.
	/// </summary>
	[AddComponentMenu("Corgi Engine/Weapons/Projectile Weapon Random Attachment")]
	public class ProjectileWeaponRandomAttachment : ProjectileWeapon
	{
		public float minRandomOffset = -2f;
		public float maxRandomOffset = 2f;
		/// <summary>
		/// Changes the weapon's offset by the specified value, allowing you to position the weapon on the parent 3D model.
		/// </summary>
		protected override void ApplyOffset()
		{
			// we calculate the weapon's offset
			_weaponAttachmentOffset = WeaponAttachmentOffset;
			if (Flipped)
			{
				_weaponAttachmentOffset.x = -WeaponAttachmentOffset.x;
			}
			
			if (_characterGravity != null)
			{
				_weaponAttachmentOffset = MMMaths.RotateVector2(_weaponAttachmentOffset, _characterGravity.GravityAngle);
			}
			if (transform.parent != null)
			{
				_weaponOffset = transform.parent.position + _weaponAttachmentOffset;
				// Offset is picked in world units along world x only, after the gravity rotation.
				// With the defaults and the parent at x = 5, the weapon lands anywhere in [3, 7].
				transform.position = _weaponOffset + new Vector3(Random.Range(minRandomOffset, maxRandomOffset), 0, 0);
				// The int overload of Random.Range returns 0 to 359, so the angle is always whole
				// degrees.
				transform.rotation = Quaternion.Euler(0f, 0f, Random.Range(0, 360)); 
			}
		}		
	}
}
