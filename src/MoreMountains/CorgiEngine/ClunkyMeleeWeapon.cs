using UnityEngine;

namespace MoreMountains.CorgiEngine
{
    /// <summary>
    /// A simple melee weapon class
    /// This will draw a gizmo giving you an idea of where the damage area is
    /// You need to specify a damage area size and offset, as well as a duration (in milliseconds), a delay before use and a weapon recoil duration
    /// </summary>
    [AddComponentMenu("Corgi Engine/Weapons/Clunky Melee Weapon")]
    public class ClunkyMeleeWeapon : MeleeWeapon
    {
        /// <summary>
        /// This builds the damage area as a child of the weapon and uses ClunkyDamageOnTouch in
        /// place of the base damage component.
        /// </summary>
        protected override void CreateDamageArea()
        {
            _damageArea = new GameObject();
            _damageArea.name = this.name + "DamageArea";
            _damageArea.transform.position = this.transform.position;
            _damageArea.transform.rotation = this.transform.rotation;
            // Parenting keeps the area moving and rotating with the weapon.
            _damageArea.transform.SetParent(this.transform);
            if (DamageAreaShape == MeleeDamageAreaShapes.Box)
            {
                _boxCollider2D = _damageArea.AddComponent<BoxCollider2D>();
                _boxCollider2D.offset = AreaOffset;
                _boxCollider2D.size = AreaSize;
                _damageAreaCollider = _boxCollider2D;
            }
            if (DamageAreaShape == MeleeDamageAreaShapes.Circle)
            {
                _circleCollider2D = _damageArea.AddComponent<CircleCollider2D>();
                // For a circle, the whole area object is moved by the offset rotated with the
                // weapon, rather than setting a collider offset.
                _circleCollider2D.transform.position = this.transform.position + (this.transform.rotation * AreaOffset);
                // AreaSize.x is treated as the diameter. For example, a width of 2 gives a radius
                // of 1.
                _circleCollider2D.radius = AreaSize.x / 2;
                _damageAreaCollider = _circleCollider2D;
            }
            _damageAreaCollider.isTrigger = true;
            // A kinematic body lets the trigger report overlaps while the area follows its parent
            // instead of physics.
            Rigidbody2D body = _damageArea.AddComponent<Rigidbody2D>();
            body.isKinematic = true;
            _damageOnTouch = _damageArea.AddComponent<ClunkyDamageOnTouch>();
            // The weapon's values are copied once, so later changes on the weapon do not reach an
            // area that already exists.
            _damageOnTouch.TargetLayerMask = TargetLayerMask;
            _damageOnTouch.DamageCaused = DamageCaused;
            _damageOnTouch.DamageCausedKnockbackType = Knockback;
            _damageOnTouch.DamageCausedKnockbackForce = KnockbackForce;
            _damageOnTouch.InvincibilityDuration = InvincibilityDuration;

        }
    }
}
