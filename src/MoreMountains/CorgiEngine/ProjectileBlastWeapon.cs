using UnityEngine;

namespace MoreMountains.CorgiEngine
{
    /// <summary>
    /// The blast skill's weapon: shoots its projectiles like any ProjectileWeapon and spends ManaCost mana
    /// from its owner on every shot (the tertiary handler checks the mana before firing).
    /// </summary>
    [AddComponentMenu("Corgi Engine/Weapons/Projectile Blast Weapon")]
    public class ProjectileBlastWeapon : ProjectileWeapon
    {
        /// the mana spent per shot
        public float ManaCost = 30f;
        protected Mana _mana;

        public override void Initialization()
        {
            base.Initialization();
            if (Owner != null)
            {
                _mana = Owner.GetComponent<Mana>();
            }
        }

        protected override void WeaponUse()
        {
            base.WeaponUse();
            if (_mana != null)
            {
                _mana.ManaConsumed(ManaCost);
            }
        }
    }
}
