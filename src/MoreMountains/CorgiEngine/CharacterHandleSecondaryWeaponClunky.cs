/*
 * Fires the current weapon from the secondary shoot button or axis, but only while this
 * character's Mana is at least ManaCost. Nothing in this class subtracts the cost; it is only
 * compared. Reload, release and the stop during the delay between uses follow in the same
 * HandleInput pass. A failed mana check returns from the whole method, so those later checks do
 * not run that frame.
 */
using UnityEngine;
using MoreMountains.Tools;

namespace MoreMountains.CorgiEngine
{
	/// <summary>
	/// Add this component to a Character and it'll be able to use a weapon with the secondary shoot input, as long as the player has enough mana
	/// </summary>
	[RequireComponent(typeof(Mana))]
	[AddComponentMenu("Corgi Engine/Character/Abilities/Character Handle Secondary Weapon Clunky")]
	public class CharacterHandleSecondaryWeaponClunky : CharacterHandleWeapon
	{
		public float ManaCost = 10;
		protected Mana _mana;

		/// <summary>
		/// Mana has to be fetched before HandleInput runs, since every shot attempt reads _mana.
		/// </summary>
		public override void Setup()
		{
			// Mana is read from this character's own Mana component.
			_mana = GetComponent<Mana> ();
			base.Setup();
		}
		protected override void HandleInput()
		{
			if (_inputManager.SecondaryShootButton.State.CurrentState == MMInput.ButtonStates.ButtonDown || _inputManager.SecondaryShootAxis == MMInput.ButtonStates.ButtonDown)
			{
				// For example, with CurrentMana 8 and ManaCost 10, 8 is below 10, so the method
				// returns here and skips reload and release handling for this frame.
				if (_mana.CurrentMana < ManaCost) return;
				ShootStart();
			}

			if (CurrentWeapon != null)
			{
				// A held input refires only for Auto weapons when ContinuousPress is on. The
				// button and the axis are tested in separate blocks, so either one held alone
				// keeps firing.
				if (ContinuousPress && (CurrentWeapon.TriggerMode == Weapon.TriggerModes.Auto))
				{
					if (_inputManager.SecondaryShootButton.State.CurrentState == MMInput.ButtonStates.ButtonPressed)
					{
						if (_mana.CurrentMana < ManaCost) return;
						ShootStart();
					}
				}

				if (ContinuousPress && (CurrentWeapon.TriggerMode == Weapon.TriggerModes.Auto))
				{
					if (_inputManager.SecondaryShootAxis == MMInput.ButtonStates.ButtonPressed)
					{
						if (_mana.CurrentMana < ManaCost) return;
						ShootStart();
					}
				}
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
				// When the weapon is waiting between uses and both inputs are Off, WeaponInputStop
				// ends its input directly.
				if (CurrentWeapon.WeaponState.CurrentState == Weapon.WeaponStates.WeaponDelayBetweenUses)
				{
					if (_inputManager.SecondaryShootAxis == MMInput.ButtonStates.Off && _inputManager.SecondaryShootButton.State.CurrentState == MMInput.ButtonStates.Off)
					{
						CurrentWeapon.WeaponInputStop();
					}
				}
			}
		}
	}
}
