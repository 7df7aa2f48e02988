using UnityEngine;
using MoreMountains.CorgiEngine;
using MoreMountains.Feedbacks;
using MoreMountains.Tools;

namespace MoreMountains.CorgiEngine
{
/// <summary>
/// A class that applies damage when something comes into contact with it
/// </summary>
[AddComponentMenu("Corgi Engine/Character/Damage/ClunkyDamageOnTouch")]
	public class ClunkyDamageOnTouch : DamageOnTouch
	{
		/// <summary>
		/// Scales DamageCaused for every hit; at 1 damage is unchanged, at 2 a 10 damage contact
		/// deals 20.
		/// </summary>
		public float DamageMultiplier = 1f;
		
		/// <summary>
        /// Triggered when something collides with the damage area and is identified as a valid target
        /// </summary>
        /// <param name="health">Health.</param>
		protected override void OnCollideWithDamageable(Health health)
		{
			// if what we're colliding with has a CorgiController component 
			_colliderCorgiController = health.gameObject.MMGetComponentNoAlloc<CorgiController>();
			
			// if the object is damaged, we apply knockback
			if (
				(_colliderCorgiController != null) 
				&& (DamageCausedKnockbackForce != Vector2.zero)
				&& (!_colliderHealth.TemporaryInvulnerable)
				&& (!_colliderHealth.Invulnerable)
				&& (!_colliderHealth.ImmuneToKnockback)
				) 
			{
				// Horizontal knockback starts from the configured force and is then given a sign
				// by the direction rules below.
				_knockbackForce.x = DamageCausedKnockbackForce.x;

				if (DamageCausedKnockbackDirection == KnockbackDirections.BasedOnSpeed)
				{
					// Flips the force against the combined horizontal speed; a combined speed of
					// +3 turns a force of 5 into -5.
					Vector2 relativeVelocity = _colliderCorgiController.Speed + _velocity;
					_knockbackForce.x = _knockbackForce.x * -1f * Mathf.Sign(relativeVelocity.x);
				}

				if (DamagedTakenKnockbackDirection == KnockbackDirections.BasedOnOwnerPosition)
				{
					// Without an owner this object stands in, so the distance below is measured
					// from the damage area itself.
					if (Owner == null)
					{
						Owner = gameObject;
					}
					Vector2 relativeDistance = _colliderCorgiController.transform.position - Owner.transform.position;
					// Pushes the target away from the owner: a target to the left gets a negative
					// x force.
					_knockbackForce.x = _knockbackForce.x * Mathf.Sign(relativeDistance.x);
				}

				_knockbackForce.y = DamageCausedKnockbackForce.y;

				// SetForce replaces the target's current velocity, AddForce adds to it; other
				// styles apply no knockback.
				if (DamageCausedKnockbackType == KnockbackStyles.SetForce)
				{
					_colliderCorgiController.SetForce(_knockbackForce);
				}
				if (DamageCausedKnockbackType == KnockbackStyles.AddForce)
				{
					_colliderCorgiController.AddForce(_knockbackForce);
				}
			}

			HitDamageableFeedback?.PlayFeedbacks(this.transform.position, 1f);

			// we apply a freezeframe if needed
			if (FreezeFramesOnHitDuration > 0f)
			{
				MMFreezeFrameEvent.Trigger(FreezeFramesOnHitDuration);
			}
			
			// we make the player invincible for the duration of the invincibility
			_colliderHealth.Damage(DamageCaused * DamageMultiplier, gameObject, InvincibilityDuration, InvincibilityDuration);
			// The damager takes its per-touch damage plus the extra for hitting a damageable after
			// the target is hit.
			SelfDamage(DamageTakenEveryTime + DamageTakenDamageable);
		}
	}
}
