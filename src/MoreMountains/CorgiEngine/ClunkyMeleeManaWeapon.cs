using UnityEngine;

namespace MoreMountains.CorgiEngine
{
    /// <summary>
    /// A simple melee weapon class
    /// This will draw a gizmo giving you an idea of where the damage area is
    /// You need to specify a damage area size and offset, as well as a duration (in milliseconds), a delay before use and a weapon recoil duration
    /// </summary>
    [AddComponentMenu("Corgi Engine/Weapons/Clunky Melee Mana Weapon")]
    public class ClunkyMeleeManaWeapon : ClunkyMeleeWeapon
    {
        /// the mana to consume per use (can be 0)
        public float ManaCost = 10f;
        public float ManaCostMultiplier = 1;
        protected Mana _mana;
        

        public override void Initialization()
        {
            base.Initialization();

            // The area is built here only if the base initialization did not already create one,
            // and it starts disabled.
            if (_damageArea == null)
            {
                CreateDamageArea();
                DisableDamageArea();
            }
            _damageOnTouch.Owner = Owner.gameObject;
            // Mana is read from the first player in the LevelManager, not from Owner, so at least
            // one player with a Mana component must exist.
            _mana = LevelManager.Instance.Players[0].GetComponent<Mana>();
        }
        

        /// <summary>
        /// When that weapon is used, triggers the damage area activation coroutine
        /// </summary>
        protected override void WeaponUse()
        {
            base.WeaponUse();
            StartCoroutine(MeleeWeaponAttack());
            // The cost is deducted on every use. For example, 10 × 1.5 = 15 mana.
            _mana.ManaConsumed(ManaCost * ManaCostMultiplier);
        }
    }
}
