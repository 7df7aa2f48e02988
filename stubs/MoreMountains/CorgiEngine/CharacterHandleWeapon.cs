// Stand-in for the Corgi Engine (MoreMountains.CorgiEngine), not that library.
using MoreMountains.Tools;
using UnityEngine;

namespace MoreMountains.CorgiEngine
{
    // Equips a copy of a weapon prefab under WeaponAttachment and fires it with the Shoot input.
    public class CharacterHandleWeapon : CharacterAbility
    {
        public Weapon InitialWeapon;
        public Transform WeaponAttachment;
        public bool ContinuousPress = false;

        public Weapon CurrentWeapon { get; set; }

        protected override void Initialization()
        {
            base.Initialization();
            Setup();
        }

        // Equips InitialWeapon (replacing the current one).
        public virtual void Setup()
        {
            _character = GetComponent<Character>();
            if (WeaponAttachment == null) WeaponAttachment = transform;
            if (InitialWeapon != null) ChangeWeapon(InitialWeapon, InitialWeapon.WeaponName, false);
        }

        protected override void HandleInput()
        {
            MMInput.ButtonStates button = _inputManager.ShootButton.State.CurrentState;
            MMInput.ButtonStates axis = _inputManager.ShootAxis;
            if (button == MMInput.ButtonStates.ButtonDown || axis == MMInput.ButtonStates.ButtonDown) ShootStart();
            if (CurrentWeapon != null && ContinuousPress && CurrentWeapon.TriggerMode == Weapon.TriggerModes.Auto
                && (button == MMInput.ButtonStates.ButtonPressed || axis == MMInput.ButtonStates.ButtonPressed)) ShootStart();
            if (_inputManager.ReloadButton.State.CurrentState == MMInput.ButtonStates.ButtonDown) Reload();
            if (button == MMInput.ButtonStates.ButtonUp || axis == MMInput.ButtonStates.ButtonUp) ShootStop();
        }

        public virtual void ShootStart()
        {
            if (!AbilityAuthorized || CurrentWeapon == null) return;
            CurrentWeapon.WeaponInputStart();
        }

        public virtual void ShootStop()
        {
            if (CurrentWeapon != null) CurrentWeapon.WeaponInputStop();
        }

        // The weapons here carry no magazine, so there is never anything to reload.
        public virtual void Reload() { }

        public virtual void ChangeWeapon(Weapon newWeapon, string weaponID, bool combo = false)
        {
            if (CurrentWeapon != null)
            {
                CurrentWeapon.gameObject.SetActive(false);
                Destroy(CurrentWeapon.gameObject);
                CurrentWeapon = null;
            }
            if (newWeapon == null) return;
            if (WeaponAttachment == null) WeaponAttachment = transform;
            CurrentWeapon = Instantiate(newWeapon, WeaponAttachment.position + newWeapon.WeaponAttachmentOffset, WeaponAttachment.rotation);
            CurrentWeapon.name = newWeapon.name;
            CurrentWeapon.transform.SetParent(WeaponAttachment);
            CurrentWeapon.WeaponID = weaponID;
            CurrentWeapon.SetOwner(_character, this);
            CurrentWeapon.Initialization();
            if (_character != null && !_character.IsFacingRight) CurrentWeapon.FlipWeapon();
        }
    }

    // A second weapon handler, fired by AIActionShootSecondary (only AI characters have one, and they read no input).
    public class CharacterHandleSecondaryWeapon : CharacterHandleWeapon { }
}
