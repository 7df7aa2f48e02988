using UnityEngine;
using MoreMountains.Tools;

namespace MoreMountains.CorgiEngine
{
	/// <summary>
	/// Add this action to an AIBrain and it'll set an animator bool parameter on this character
	/// </summary>
	[AddComponentMenu("Corgi Engine/Character/AI/Actions/AI Action Change Animator Parameter")]
	public class AIActionChangeAnimatorParameter : AIAction
	{
		public string AnimatorParameter;
		public bool SetTrue;

		protected Animator _characterAnimator;
		
		/// <summary>
		/// On init, we grab our animator
		/// </summary>
		protected override void Initialization()
		{
			_characterAnimator = this.gameObject.GetComponentInChildren<Animator> ();
		}

		/// <summary>
		/// On PerformAction we set the parameter to true or false
		/// </summary>
		public override void PerformAction()
		{
			// Each call writes SetTrue's value, which overrides any other script setting this
			// parameter while the action runs.
			if(SetTrue){
				_characterAnimator.SetBool(AnimatorParameter, true);
				return;
			}

			_characterAnimator.SetBool(AnimatorParameter, false);
		}

		/// <summary>
		/// Entering the state clears the flag, so it stays false until PerformAction runs with
		/// SetTrue on.
		/// </summary>
		public override void OnEnterState()
		{
			base.OnEnterState ();

			_characterAnimator.SetBool(AnimatorParameter, false);
		}

		public override void OnExitState()
		{
			base.OnExitState ();

			_characterAnimator.SetBool(AnimatorParameter, false);
		}
	}
}
