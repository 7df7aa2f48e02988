using System.Collections;
using UnityEngine;
using MoreMountains.Tools;

namespace MoreMountains.CorgiEngine
{
    /// <summary>
    /// The hero's dive skill: in the air, down + dash plunges straight down at DiveSpeed. The DamageArea
    /// (a child holding a trigger and a DamageOnTouch) is on during the dive and for DamageAreaDuration
    /// seconds after landing, so whatever is under the hero gets hit.
    /// </summary>
    [AddComponentMenu("Corgi Engine/Character/Abilities/Character Dive Damage")]
    public class CharacterDiveDamage : CharacterAbility
    {
        public float DiveSpeed = 30f;
        public GameObject DamageArea;
        public float DamageAreaDuration = 0.2f;

        protected bool _diving;

        protected override void Initialization()
        {
            base.Initialization();
            if (DamageArea != null) DamageArea.SetActive(false);
        }

        protected override void HandleInput()
        {
            if (_controller != null && !_controller.State.IsGrounded && _verticalInput < -_inputManager.Threshold.y
                && _inputManager.DashButton.State.CurrentState == MMInput.ButtonStates.ButtonDown)
            {
                InitiateDive();
            }
        }

        public virtual void InitiateDive()
        {
            if (!AbilityAuthorized || _diving || _controller == null || _controller.State.IsGrounded) return;
            _diving = true;
            _controller.SetForce(new Vector2(0f, -DiveSpeed));
            _character.MovementState.ChangeState(CharacterStates.MovementStates.Diving);
            if (DamageArea != null) DamageArea.SetActive(true);
        }

        public override void ProcessAbility()
        {
            if (!_diving) return;
            if (_controller.State.IsGrounded)
            {
                _diving = false;
                _character.MovementState.ChangeState(CharacterStates.MovementStates.Idle);
                if (DamageArea != null) StartCoroutine(StopDamageArea());
            }
            else
            {
                _controller.SetForce(new Vector2(0f, -DiveSpeed));
            }
        }

        protected virtual IEnumerator StopDamageArea()
        {
            yield return new WaitForSeconds(DamageAreaDuration);
            if (!_diving) DamageArea.SetActive(false);
        }

        public override void UpdateAnimator()
        {
            if (_animator != null) _animator.SetBool("Diving", _diving);
        }
    }
}
