using UnityEngine;
using MoreMountains.Tools;

namespace MoreMountains.CorgiEngine
{
    /// <summary>
    /// The hero's forward attack: the primary shoot input while the vertical input is neutral. The up and
    /// down attacks (CharacterHandleWeaponUp / CharacterHandleWeaponDown) share the same input.
    /// </summary>
    [AddComponentMenu("Corgi Engine/Character/Abilities/Character Handle Weapon Clunky")]
    public class CharacterHandleWeaponClunky : CharacterHandleWeapon
    {
        protected override void HandleInput()
        {
            if (Mathf.Abs(_verticalInput) <= _inputManager.Threshold.y)
            {
                base.HandleInput();
            }
            else if (_inputManager.ShootButton.State.CurrentState == MMInput.ButtonStates.ButtonUp || _inputManager.ShootAxis == MMInput.ButtonStates.ButtonUp)
            {
                ShootStop();
            }
        }
    }
}
