// Stand-in for the Corgi Engine (MoreMountains.CorgiEngine), not that library.
using MoreMountains.Tools;
using UnityEngine;

namespace MoreMountains.CorgiEngine
{
    // Base of the character's abilities. Its Character calls EarlyProcessAbility (input, for players, when
    // authorized), then ProcessAbility while permitted, then LateProcessAbility and UpdateAnimator, every frame.
    public class CharacterAbility : MonoBehaviour
    {
        public bool AbilityPermitted = true;

        protected Character _character;
        protected CorgiController _controller;
        protected InputManager _inputManager;
        protected Health _health;
        protected Animator _animator;
        protected float _horizontalInput;
        protected float _verticalInput;

        // Permitted, and the character in its normal condition (not frozen, paused or dead).
        public virtual bool AbilityAuthorized => AbilityPermitted && _character != null
            && _character.ConditionState.CurrentState == CharacterStates.CharacterConditions.Normal;

        protected virtual void Start()
        {
            Initialization();
        }

        protected virtual void Initialization()
        {
            _character = GetComponent<Character>();
            _controller = GetComponent<CorgiController>();
            _health = GetComponent<Health>();
            _animator = _character != null ? _character.CharacterAnimator : GetComponentInChildren<Animator>();
        }

        public virtual void EarlyProcessAbility()
        {
            InternalHandleInput();
        }

        public virtual void ProcessAbility() { }

        public virtual void LateProcessAbility() { }

        public virtual void UpdateAnimator() { }

        protected virtual void InternalHandleInput()
        {
            if (_character == null || _character.CharacterType != Character.CharacterTypes.Player) return;
            _inputManager = _character.LinkedInputManager;
            if (_inputManager == null || !AbilityAuthorized) return;
            _horizontalInput = _inputManager.PrimaryMovement.x;
            _verticalInput = _inputManager.PrimaryMovement.y;
            HandleInput();
        }

        protected virtual void HandleInput() { }

        protected bool Is(CharacterStates.MovementStates state) => _character != null && _character.MovementState.CurrentState == state;
    }

    public class CharacterHorizontalMovement : CharacterAbility
    {
        public float WalkSpeed = 6f;
        public float MovementSpeed { get; set; }
        public float MovementSpeedMultiplier { get; set; } = 1f;
        public bool MovementForbidden { get; set; }

        protected float _horizontalMovement;

        protected override void Initialization()
        {
            base.Initialization();
            MovementSpeed = WalkSpeed;
        }

        public virtual void ResetHorizontalSpeed() { MovementSpeed = WalkSpeed; }

        public virtual void SetHorizontalMove(float value) { _horizontalMovement = value; }

        protected override void HandleInput()
        {
            _horizontalMovement = Mathf.Abs(_horizontalInput) > _inputManager.Threshold.x ? _horizontalInput : 0f;
        }

        public override void ProcessAbility()
        {
            if (!AbilityAuthorized || _controller == null || Is(CharacterStates.MovementStates.Dashing) || Is(CharacterStates.MovementStates.Diving)) return;
            float move = MovementForbidden ? 0f : _horizontalMovement;
            if ((move > 0f && !_character.IsFacingRight) || (move < 0f && _character.IsFacingRight)) _character.Flip();
            // The horizontal force is set outright, with no acceleration. The Corgi Engine instead
            // eases the speed toward this value by its ground or air acceleration.
            _controller.SetHorizontalForce(move * MovementSpeed * MovementSpeedMultiplier);
            if (_controller.State.IsGrounded && (Is(CharacterStates.MovementStates.Idle) || Is(CharacterStates.MovementStates.Walking)))
            {
                _character.MovementState.ChangeState(move != 0f ? CharacterStates.MovementStates.Walking : CharacterStates.MovementStates.Idle);
            }
        }

        public override void UpdateAnimator()
        {
            if (_animator == null) return;
            _animator.SetBool("Walking", Is(CharacterStates.MovementStates.Walking));
            _animator.SetFloat("Speed", _controller != null ? Mathf.Abs(_controller.Speed.x) : 0f);
        }
    }

    public class CharacterJump : CharacterAbility
    {
        public int NumberOfJumps = 2;
        public float JumpHeight = 3.025f;
        public int NumberOfJumpsLeft { get; set; }

        protected override void Initialization()
        {
            base.Initialization();
            ResetNumberOfJumps();
        }

        public virtual void ResetNumberOfJumps() { NumberOfJumpsLeft = NumberOfJumps; }

        protected override void HandleInput()
        {
            if (_inputManager.JumpButton.State.CurrentState == MMInput.ButtonStates.ButtonDown) JumpStart();
        }

        // Jumps high enough to rise JumpHeight under the controller's gravity; in the air it uses the extra jumps.
        public virtual void JumpStart()
        {
            if (!AbilityAuthorized || _controller == null || NumberOfJumpsLeft <= 0 || Is(CharacterStates.MovementStates.Dashing)) return;
            if (!_controller.State.IsGrounded && NumberOfJumpsLeft == NumberOfJumps) NumberOfJumpsLeft--;
            if (NumberOfJumpsLeft <= 0) return;
            NumberOfJumpsLeft--;
            _controller.SetVerticalForce(Mathf.Sqrt(2f * JumpHeight * Mathf.Abs(_controller.Parameters.Gravity)));
            _character.MovementState.ChangeState(NumberOfJumpsLeft < NumberOfJumps - 1 ? CharacterStates.MovementStates.DoubleJumping : CharacterStates.MovementStates.Jumping);
        }

        public override void ProcessAbility()
        {
            if (_controller != null && _controller.State.IsGrounded && _controller.Speed.y <= 0f && NumberOfJumpsLeft != NumberOfJumps) ResetNumberOfJumps();
        }

        public override void UpdateAnimator()
        {
            if (_animator == null) return;
            _animator.SetBool("Jumping", Is(CharacterStates.MovementStates.Jumping));
            _animator.SetBool("DoubleJumping", Is(CharacterStates.MovementStates.DoubleJumping));
        }
    }

    // Rushes DashDistance units in the facing (or pushed) direction at DashForce units per second, without gravity.
    public class CharacterDash : CharacterAbility
    {
        public float DashDistance = 3f;
        public float DashForce = 40f;
        public float DashCooldown = 1f;

        protected bool _dashing;
        protected float _cooldownTimeStamp = -1000f;
        protected float _dashTimer;
        protected float _startX;
        protected float _direction;

        protected override void HandleInput()
        {
            if (_inputManager.DashButton.State.CurrentState == MMInput.ButtonStates.ButtonDown) StartDash();
        }

        public virtual void StartDash()
        {
            if (!AbilityAuthorized || _dashing || _controller == null || Time.time - _cooldownTimeStamp < DashCooldown || Is(CharacterStates.MovementStates.Diving)) return;
            if (Mathf.Abs(_horizontalInput) > 0.1f && (_horizontalInput > 0f) != _character.IsFacingRight) _character.Flip();
            _direction = _character.IsFacingRight ? 1f : -1f;
            _dashing = true;
            _dashTimer = 0f;
            _startX = transform.position.x;
            _cooldownTimeStamp = Time.time;
            _controller.GravityActive(false);
            _controller.SetForce(new Vector2(_direction * DashForce, 0f));
            _character.MovementState.ChangeState(CharacterStates.MovementStates.Dashing);
        }

        public override void ProcessAbility()
        {
            if (!_dashing) return;
            _dashTimer += Time.deltaTime;
            bool done = Mathf.Abs(transform.position.x - _startX) >= DashDistance
                || _dashTimer > 2f * DashDistance / Mathf.Max(DashForce, 0.01f) || !AbilityAuthorized || !Is(CharacterStates.MovementStates.Dashing);
            if (done) StopDash();
            else _controller.SetForce(new Vector2(_direction * DashForce, 0f));
        }

        public virtual void StopDash()
        {
            _dashing = false;
            _controller.GravityActive(true);
            _controller.SetHorizontalForce(0f);
            if (Is(CharacterStates.MovementStates.Dashing))
                _character.MovementState.ChangeState(_controller.State.IsGrounded ? CharacterStates.MovementStates.Idle : CharacterStates.MovementStates.Falling);
        }

        public override void UpdateAnimator()
        {
            if (_animator != null) _animator.SetBool("Dashing", Is(CharacterStates.MovementStates.Dashing));
        }
    }

    // Flight without gravity at FlySpeed × MovementSpeedMultiplier, in the direction its AI action sets (only AI
    // characters fly here, and they read no input).
    public class CharacterFly : CharacterAbility
    {
        public float FlySpeed = 6f;
        public float MovementSpeedMultiplier { get; set; } = 1f;

        protected Vector2 _movement;

        public virtual void SetHorizontalMove(float value) { _movement.x = value; }
        public virtual void SetVerticalMove(float value) { _movement.y = value; }

        /// <summary>
        /// The character flies whenever the ability is authorized, and there is no HandleInput
        /// override, so a player gets no flight from input. The Corgi Engine's CharacterFly reads
        /// movement input and needs a flight start unless it is set to always fly.
        /// </summary>
        public override void ProcessAbility()
        {
            if (!AbilityAuthorized || _controller == null) return;
            _controller.GravityActive(false);
            _controller.SetForce(_movement * FlySpeed * MovementSpeedMultiplier);
            _character.MovementState.ChangeState(CharacterStates.MovementStates.Flying);
        }
    }

    // Holding toward a wall while falling beside it slows the fall by WallClingingSlowFactor
    // (a WallClingingOverride on the wall can forbid it or change the factor).
    public class CharacterWallClinging : CharacterAbility
    {
        public float WallClingingSlowFactor = 0.6f;

        public override void ProcessAbility()
        {
            bool clinging = false;
            if (AbilityAuthorized && _controller != null && !_controller.State.IsGrounded && _controller.Speed.y <= 0f
                && ((_controller.State.IsCollidingRight && _horizontalInput > 0.1f) || (_controller.State.IsCollidingLeft && _horizontalInput < -0.1f)))
            {
                WallClingingOverride wallOverride = _controller.CurrentWall != null ? _controller.CurrentWall.GetComponent<WallClingingOverride>() : null;
                if (wallOverride == null || wallOverride.CanWallClingToThis)
                {
                    clinging = true;
                    _controller.SlowFall(wallOverride != null ? wallOverride.WallClingingSlowFactor : WallClingingSlowFactor);
                    _character.MovementState.ChangeState(CharacterStates.MovementStates.WallClinging);
                }
            }
            if (!clinging && Is(CharacterStates.MovementStates.WallClinging))
            {
                _character.MovementState.ChangeState(_controller.State.IsGrounded ? CharacterStates.MovementStates.Idle : CharacterStates.MovementStates.Falling);
            }
        }

        public override void UpdateAnimator()
        {
            if (_animator != null) _animator.SetBool("WallClinging", Is(CharacterStates.MovementStates.WallClinging));
        }
    }

    public class WallClingingOverride : MonoBehaviour
    {
        public bool CanWallClingToThis = true;
        [Range(0, 2)] public float WallClingingSlowFactor = 1f;
    }

    // Lets a player use the ButtonActivated zone it stands in with the Interact button.
    public class CharacterButtonActivation : CharacterAbility
    {
        public bool InButtonActivatedZone { get; set; }
        public ButtonActivated ButtonActivatedZone { get; set; }

        protected override void HandleInput()
        {
            if (InButtonActivatedZone && ButtonActivatedZone != null
                && _inputManager.InteractButton.State.CurrentState == MMInput.ButtonStates.ButtonDown)
            {
                ButtonActivatedZone.TriggerButtonAction();
            }
        }
    }

    // Sends the pause request of the Pause button (the GameManager pauses or resumes).
    public class CharacterPause : CharacterAbility
    {
        public override bool AbilityAuthorized => AbilityPermitted && _character != null
            && _character.ConditionState.CurrentState != CharacterStates.CharacterConditions.Dead;

        protected override void HandleInput()
        {
            if (_inputManager.PauseButton.State.CurrentState == MMInput.ButtonStates.ButtonDown)
                CorgiEngineEvent.Trigger(CorgiEngineEventTypes.TogglePause);
        }
    }

    public class CharacterGravity : CharacterAbility
    {
        /// <summary>
        /// Nothing here reads GravityAngle. The Corgi Engine's CharacterGravity turns the
        /// character's gravity to that angle.
        /// </summary>
        public float GravityAngle;
    }
}
