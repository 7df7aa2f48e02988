// Stand-in for the Corgi Engine (MoreMountains.CorgiEngine), not that library.
using MoreMountains.Feedbacks;
using MoreMountains.Tools;
using UnityEngine;

namespace MoreMountains.CorgiEngine
{
    // Damages (and knocks back) the Health of whatever on TargetLayerMask enters or stays in its trigger.
    public class DamageOnTouch : MonoBehaviour
    {
        public enum KnockbackStyles { NoKnockback, SetForce, AddForce }
        public enum KnockbackDirections { BasedOnOwnerPosition, BasedOnSpeed }

        public LayerMask TargetLayerMask;
        public int DamageCaused = 10;
        public KnockbackStyles DamageCausedKnockbackType = KnockbackStyles.SetForce;
        public KnockbackDirections DamageCausedKnockbackDirection = KnockbackDirections.BasedOnOwnerPosition;
        public Vector2 DamageCausedKnockbackForce = new Vector2(10f, 2f);
        public float InvincibilityDuration = 0.5f;
        public float FreezeFramesOnHitDuration = 0f;
        public float DamageTakenEveryTime = 0f;
        public float DamageTakenDamageable = 0f;
        public float DamageTakenNonDamageable = 0f;
        public KnockbackDirections DamagedTakenKnockbackDirection = KnockbackDirections.BasedOnOwnerPosition;
        public float DamageTakenInvincibilityDuration = 0.5f;
        public MMFeedbacks HitDamageableFeedback;
        public MMFeedbacks HitNonDamageableFeedback;
        public GameObject Owner;

        protected Health _health;
        protected Health _colliderHealth;
        protected CorgiController _colliderCorgiController;
        protected Vector2 _knockbackForce;
        // read only by the BasedOnSpeed knockback, which no damager uses; not tracked, so it stays zero
        protected Vector2 _velocity;
        protected Collider2D _collider;

        protected virtual void Awake()
        {
            _health = GetComponent<Health>();
            _collider = GetComponent<Collider2D>();
        }

        protected virtual void OnTriggerEnter2D(Collider2D collider) { Colliding(collider); }

        protected virtual void OnTriggerStay2D(Collider2D collider) { Colliding(collider); }

        protected virtual void Colliding(Collider2D collider)
        {
            if (!isActiveAndEnabled || collider == null) return;
            if (_collider == null) _collider = GetComponent<Collider2D>();
            if (_collider != null && !_collider.enabled) return;
            GameObject other = collider.gameObject;
            // Only this object and Owner are skipped in this stub; the Corgi Engine's
            // DamageOnTouch also skips the objects handed to its IgnoreGameObject method.
            if (other == gameObject || (Owner != null && other == Owner)) return;
            if (((1 << other.layer) & TargetLayerMask.value) == 0) return;
            _colliderHealth = other.GetComponent<Health>();
            if (_colliderHealth != null)
            {
                if (_colliderHealth.CurrentHealth > 0f) OnCollideWithDamageable(_colliderHealth);
            }
            else
            {
                OnCollideWithNonDamageable();
            }
        }

        protected virtual void OnCollideWithDamageable(Health health)
        {
            _colliderCorgiController = health.gameObject.MMGetComponentNoAlloc<CorgiController>();
            if (_colliderCorgiController != null && DamageCausedKnockbackType != KnockbackStyles.NoKnockback
                && DamageCausedKnockbackForce != Vector2.zero && !health.TemporaryInvulnerable && !health.Invulnerable && !health.ImmuneToKnockback)
            {
                _knockbackForce = DamageCausedKnockbackForce;
                if (DamageCausedKnockbackDirection == KnockbackDirections.BasedOnSpeed)
                {
                    Vector2 relativeVelocity = _colliderCorgiController.Speed + _velocity;
                    _knockbackForce.x *= -Mathf.Sign(relativeVelocity.x);
                }
                else
                {
                    GameObject from = Owner != null ? Owner : gameObject;
                    _knockbackForce.x *= Mathf.Sign(_colliderCorgiController.transform.position.x - from.transform.position.x);
                }
                if (DamageCausedKnockbackType == KnockbackStyles.SetForce) _colliderCorgiController.SetForce(_knockbackForce);
                else _colliderCorgiController.AddForce(_knockbackForce);
            }
            HitDamageableFeedback?.PlayFeedbacks(transform.position, 1f);
            if (FreezeFramesOnHitDuration > 0f) MMFreezeFrameEvent.Trigger(FreezeFramesOnHitDuration);
            health.Damage(DamageCaused, gameObject, InvincibilityDuration, InvincibilityDuration);
            SelfDamage(DamageTakenEveryTime + DamageTakenDamageable);
        }

        protected virtual void OnCollideWithNonDamageable()
        {
            HitNonDamageableFeedback?.PlayFeedbacks(transform.position, 1f);
            SelfDamage(DamageTakenEveryTime + DamageTakenNonDamageable);
        }

        // Hurts this object's own Health (a projectile that breaks on impact, for instance).
        protected virtual void SelfDamage(float damage)
        {
            if (_health != null && damage > 0f) _health.Damage(damage, gameObject, 0f, DamageTakenInvincibilityDuration);
        }
    }
}
