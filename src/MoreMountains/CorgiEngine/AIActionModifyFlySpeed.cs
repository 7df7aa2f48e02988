/*
 * Whenever the brain runs PerformAction, this sets the CharacterFly movement speed multiplier on
 * this object to SpeedMultiplier; the multiplier read at initialization is kept in
 * OriginalMultiplier.
 */
using UnityEngine;
using MoreMountains.Tools;

namespace MoreMountains.CorgiEngine
{
	public class AIActionModifyFlySpeed : AIAction
    {
        public float SpeedMultiplier;

		protected CharacterFly _flying;
        protected float OriginalMultiplier;
        
		protected override void Initialization()
		{
			_flying  = this.gameObject.GetComponent<CharacterFly>();
            OriginalMultiplier = _flying.MovementSpeedMultiplier;
        }

		public override void PerformAction()
		{
			_flying.MovementSpeedMultiplier = SpeedMultiplier;
        }
	}
}
