/*
 * A Health that passes every hit to the Health of the nearest parent Character, so damage to this
 * object lands on its owner.
 */
using UnityEngine;
using UnityEngine.Events;
using MoreMountains.Tools;
using MoreMountains.Feedbacks;
using UnityEngine.Serialization;


namespace MoreMountains.CorgiEngine
{
    /// <summary>
    /// Add this script to an object and it'll be able to receive damage
    /// </summary>
    [AddComponentMenu("Corgi Engine/Character/Core/Damage Parent Health")]
    public class DamageParentHealth : Health
    {
        private Health _parentHealth;
        private Character _parentCharacter;

        protected override void Start()
        {
            base.Start();
            _parentCharacter = GetComponentInParent<Character>();
            _parentHealth = _parentCharacter.GetComponent<Health>();
        }

        /// <summary>
        /// This method only forwards the hit; base.Damage is not called, so this component's own
        /// health state does not change here.
        /// </summary>
        public override void Damage(float damage, GameObject instigator, float flickerDuration, float invincibilityDuration)
        {
            _parentHealth.Damage(damage, instigator, flickerDuration, invincibilityDuration);
        }
    }
}
