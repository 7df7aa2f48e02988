/*
 * Fires an additional weapon from the secondary shoot button or axis, with no mana check. A press
 * starts shooting, and so does a held input on an Auto weapon when ContinuousPress is on.
 * Releasing either input calls ShootStop, and the reload button triggers Reload.
 */
using UnityEngine;
using MoreMountains.Tools;

namespace MoreMountains.CorgiEngine
{
	/// <summary>
	/// Add this component to a Character and it'll be able to use an additional weapon with the secondary shoot input
	/// </summary>
	[AddComponentMenu("Corgi Engine/Character/Abilities/Character Handle Third Weapon")]
	public class CharacterHandleThirdWeapon : CharacterHandleWeapon
	{
		protected override void HandleInput()
		{
			if ((_inputManager.SecondaryShootButton.State.CurrentState == MMInput.ButtonStates.ButtonDown)
				|| (ContinuousPress && (CurrentWeapon != null) && (CurrentWeapon.TriggerMode == Weapon.TriggerModes.Auto) && (_inputManager.SecondaryShootButton.State.CurrentState == MMInput.ButtonStates.ButtonPressed)))
			{
				ShootStart();
			}

			// The axis is tested apart from the button, so a press on both in the same frame calls
			// ShootStart twice.
			if ((_inputManager.SecondaryShootAxis == MMInput.ButtonStates.ButtonDown)
				|| (ContinuousPress && (CurrentWeapon != null) && (CurrentWeapon.TriggerMode == Weapon.TriggerModes.Auto) && (_inputManager.SecondaryShootAxis == MMInput.ButtonStates.ButtonPressed)))
			{
				ShootStart();
			}

			if (_inputManager.ReloadButton.State.CurrentState == MMInput.ButtonStates.ButtonDown)
			{
				Reload();
			}

			if (_inputManager.SecondaryShootButton.State.CurrentState == MMInput.ButtonStates.ButtonUp || _inputManager.SecondaryShootAxis == MMInput.ButtonStates.ButtonUp)
			{
				ShootStop();
			}

			if (CurrentWeapon != null)
			{
				// While the weapon waits between uses and both inputs are Off, this calls
				// ShootStop rather than the WeaponInputStop used by the Clunky handlers.
				if (CurrentWeapon.WeaponState.CurrentState == Weapon.WeaponStates.WeaponDelayBetweenUses)
				{
					if (_inputManager.SecondaryShootAxis == MMInput.ButtonStates.Off && _inputManager.SecondaryShootButton.State.CurrentState == MMInput.ButtonStates.Off)
					{
						ShootStop();
					}
				}
			}

		}
	}
}
