/*
 * Moves the character left or right toward the brain's target through CharacterHorizontalMovement,
 * at a boosted speed multiplier, and sets an animator bool while the action runs. It stops once
 * the horizontal gap is below MinimumDistance. Entering or leaving the state zeroes the horizontal
 * input and resets the multiplier to 1, and leaving also clears the animator bool.
 */
using UnityEngine;
using MoreMountains.Tools;

namespace MoreMountains.CorgiEngine
{
	/// <summary>
	/// Add this class to an AIBrain and it'll run towards its target until it's within a minimum horizontal distance
	/// </summary>
	[RequireComponent(typeof(CharacterHorizontalMovement))]
	[AddComponentMenu("Corgi Engine/Character/AI/Actions/AI Action Run Towards Target")]
	public class AIActionRunTowardsTarget : AIAction
	{
		public float MinimumDistance = 1;

		public float SpeedMultiplier = 1.3f;
		
		public string AnimatorParameter = "Running";

		protected CharacterHorizontalMovement _characterHorizontalMovement;
		protected Animator _characterAnimator;
		
		protected override void Initialization()
		{
			_characterHorizontalMovement = this.gameObject.GetComponent<CharacterHorizontalMovement>();
			_characterAnimator = this.gameObject.GetComponentInChildren<Animator> ();
		}

		/// <summary>
		/// On PerformAction we run towards the target
		/// </summary>
		public override void PerformAction()
		{
			Move();
			_characterAnimator.SetBool (AnimatorParameter, true);
		}

		/// <summary>
		/// Moves the object towards the target
		/// </summary>
		protected virtual void Move()
		{
			// The multiplier is written on every Move call, so it replaces the value of 1 that
			// OnEnterState set.
			_characterHorizontalMovement.MovementSpeedMultiplier = SpeedMultiplier;
			
			if (_brain.Target == null)
			{
				_characterHorizontalMovement.SetHorizontalMove(0);
				return;
			}

			// Only x is compared. With MinimumDistance 1, self at x 3 and target at x 3.6, the gap
			// is 0.6, which is below 1, so the character stops even if the target is far above or
			// below.
			if (Mathf.Abs(this.transform.position.x - _brain.Target.position.x) < MinimumDistance)
			{
				_characterHorizontalMovement.SetHorizontalMove(0);
				return;
			}

			// A target to the right gives +1. Any other case gives -1, and equal x only reaches
			// this branch when MinimumDistance is 0 or less.
			if (this.transform.position.x < _brain.Target.position.x)
			{
				_characterHorizontalMovement.SetHorizontalMove(1);
			}
			else
			{
				_characterHorizontalMovement.SetHorizontalMove(-1);
			}
		}

		public override void OnEnterState()
		{
			base.OnEnterState ();
			_characterHorizontalMovement.SetHorizontalMove(0);

			_characterHorizontalMovement.MovementSpeedMultiplier = 1;
		}

		public override void OnExitState()
		{
			base.OnExitState ();
			_characterHorizontalMovement.SetHorizontalMove(0);
			_characterAnimator.SetBool (AnimatorParameter, false);

			_characterHorizontalMovement.MovementSpeedMultiplier = 1;
		}
	}
}
