// Stand-in for the Corgi Engine (MoreMountains.CorgiEngine), not that library.
using System.Collections.Generic;
using MoreMountains.Tools;
using UnityEngine;

namespace MoreMountains.CorgiEngine
{
    public class CharacterStates
    {
        public enum CharacterConditions { Normal, Frozen, Paused, Dead }
        public enum MovementStates { Null, Idle, Walking, Falling, Jumping, DoubleJumping, Dashing, WallClinging, Diving, Flying }
    }

    // Runs its abilities every frame (input, then processing, then animator parameters).
    public class Character : MonoBehaviour
    {
        public enum CharacterTypes { Player, AI }
        public enum FacingDirections { Left, Right }

        public CharacterTypes CharacterType = CharacterTypes.AI;
        public string PlayerID = "";
        public FacingDirections InitialFacingDirection = FacingDirections.Right;
        public Animator CharacterAnimator;
        public GameObject CharacterModel;
        public GameObject CameraTarget;
        public bool FlipModelOnDirectionChange = true;
        public bool RotateModelOnDirectionChange;

        public MMStateMachine<CharacterStates.MovementStates> MovementState;
        public MMStateMachine<CharacterStates.CharacterConditions> ConditionState;
        public bool IsFacingRight { get; set; }

        protected CorgiController _controller;
        protected InputManager _linkedInputManager;
        protected readonly List<CharacterAbility> _abilities = new List<CharacterAbility>();

        // The InputManager whose PlayerID matches this player's (the scene's first one otherwise).
        public InputManager LinkedInputManager
        {
            get
            {
                if (CharacterType != CharacterTypes.Player) return null;
                if (_linkedInputManager == null)
                {
                    foreach (InputManager manager in FindObjectsOfType<InputManager>())
                    {
                        if (_linkedInputManager == null || manager.PlayerID == PlayerID) _linkedInputManager = manager;
                    }
                }
                return _linkedInputManager;
            }
        }

        protected virtual void Awake()
        {
            MovementState = new MMStateMachine<CharacterStates.MovementStates>(gameObject, true);
            ConditionState = new MMStateMachine<CharacterStates.CharacterConditions>(gameObject, true);
            MovementState.ChangeState(CharacterStates.MovementStates.Idle);
            ConditionState.ChangeState(CharacterStates.CharacterConditions.Normal);
            IsFacingRight = InitialFacingDirection == FacingDirections.Right;
            _controller = GetComponent<CorgiController>();
            if (CharacterAnimator == null) CharacterAnimator = GetComponentInChildren<Animator>();
            if (CameraTarget == null)
            {
                CameraTarget = new GameObject("CameraTarget");
                CameraTarget.transform.SetParent(transform);
                CameraTarget.transform.localPosition = Vector3.zero;
            }
        }

        // The abilities are all added while the scene is built, so they are collected once.
        protected virtual void Start()
        {
            _abilities.AddRange(GetComponents<CharacterAbility>());
        }

        protected virtual void Update()
        {
            UpdateGroundedStates();
            foreach (CharacterAbility ability in _abilities) if (ability.isActiveAndEnabled) ability.EarlyProcessAbility();
            foreach (CharacterAbility ability in _abilities) if (ability.isActiveAndEnabled && ability.AbilityPermitted) ability.ProcessAbility();
            foreach (CharacterAbility ability in _abilities) if (ability.isActiveAndEnabled) ability.LateProcessAbility();
            UpdateAnimators();
        }

        // Leaving the ground turns walking/jumping into falling once going down; landing turns it back to idle.
        protected virtual void UpdateGroundedStates()
        {
            if (_controller == null || !_controller.enabled) return;
            CharacterStates.MovementStates state = MovementState.CurrentState;
            if (!_controller.State.IsGrounded && _controller.Speed.y < 0f
                && (state == CharacterStates.MovementStates.Idle || state == CharacterStates.MovementStates.Walking
                    || state == CharacterStates.MovementStates.Jumping || state == CharacterStates.MovementStates.DoubleJumping))
            {
                MovementState.ChangeState(CharacterStates.MovementStates.Falling);
            }
            if (_controller.State.IsGrounded && (state == CharacterStates.MovementStates.Falling
                || state == CharacterStates.MovementStates.Jumping || state == CharacterStates.MovementStates.DoubleJumping)
                && _controller.Speed.y <= 0f)
            {
                MovementState.ChangeState(CharacterStates.MovementStates.Idle);
            }
        }

        protected virtual void UpdateAnimators()
        {
            if (CharacterAnimator == null) return;
            CharacterAnimator.SetBool("Alive", ConditionState.CurrentState != CharacterStates.CharacterConditions.Dead);
            if (_controller != null)
            {
                CharacterAnimator.SetBool("Grounded", _controller.State.IsGrounded);
                CharacterAnimator.SetFloat("xSpeed", _controller.Speed.x);
                CharacterAnimator.SetFloat("ySpeed", _controller.Speed.y);
            }
            CharacterAnimator.SetBool("Idle", MovementState.CurrentState == CharacterStates.MovementStates.Idle);
            foreach (CharacterAbility ability in _abilities) if (ability.isActiveAndEnabled) ability.UpdateAnimator();
        }

        // Turns the character around: the model (or the character itself) is mirrored and the weapons follow.
        public virtual void Flip()
        {
            IsFacingRight = !IsFacingRight;
            Transform model = CharacterModel != null ? CharacterModel.transform : transform;
            // RotateModelOnDirectionChange is never read here. The Corgi Engine's Character can
            // rotate the model instead of mirroring its scale.
            if (FlipModelOnDirectionChange)
            {
                Vector3 scale = model.localScale;
                model.localScale = new Vector3(-scale.x, scale.y, scale.z);
            }
            foreach (CharacterHandleWeapon handler in GetComponents<CharacterHandleWeapon>())
            {
                if (handler.CurrentWeapon != null) handler.CurrentWeapon.FlipWeapon();
            }
        }

        public virtual void Face(FacingDirections direction)
        {
            if ((direction == FacingDirections.Right) != IsFacingRight) Flip();
        }

        // Stops the character where it is and keeps its abilities from acting until UnFreeze.
        public virtual void Freeze()
        {
            if (_controller != null)
            {
                _controller.GravityActive(false);
                _controller.SetForce(Vector2.zero);
            }
            ConditionState.ChangeState(CharacterStates.CharacterConditions.Frozen);
        }

        public virtual void UnFreeze()
        {
            if (ConditionState.CurrentState == CharacterStates.CharacterConditions.Dead) return;
            if (_controller != null) _controller.GravityActive(true);
            ConditionState.ChangeState(CharacterStates.CharacterConditions.Normal);
        }

        // Takes the character out of play (no abilities, no movement, no collisions).
        public virtual void Disable()
        {
            enabled = false;
            if (_controller != null) _controller.enabled = false;
            Collider2D collider = GetComponent<Collider2D>();
            if (collider != null) collider.enabled = false;
        }
    }
}
