using UnityEngine;
using MoreMountains.Tools;

namespace MoreMountains.CorgiEngine
{
    /// <summary>
    /// The hero's upward attack: the primary shoot input while the vertical input points up.
    /// </summary>
    [AddComponentMenu("Corgi Engine/Character/Abilities/Character Handle Weapon Up")]
    public class CharacterHandleWeaponUp : CharacterHandleWeapon
    {
        protected override void HandleInput()
        {
            if (_verticalInput > _inputManager.Threshold.y)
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
