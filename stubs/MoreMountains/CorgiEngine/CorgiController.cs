// Stand-in for the Corgi Engine (MoreMountains.CorgiEngine), not that library.
using UnityEngine;

namespace MoreMountains.CorgiEngine
{
    [System.Serializable]
    public class CorgiControllerParameters
    {
        public float Gravity = -30f;
        public float MaxVelocity = 100f;
    }

    public class CorgiControllerState
    {
        public bool IsGrounded = true;
        public bool JustGotGrounded;
        public bool IsCollidingLeft, IsCollidingRight;
    }

    // No physics solver: the controller moves its object by Speed every frame, applies gravity while
    // airborne, and lands back at the height it took off from (a flat floor under each jump).
    // A non-trigger collision beside it counts as a wall until the controller moves away from it.
    public class CorgiController : MonoBehaviour
    {
        public CorgiControllerParameters DefaultParameters = new CorgiControllerParameters();
        /// <summary>
        /// Always the defaults in this stub, which has no way to override them; the Corgi Engine's
        /// controller returns its override parameters instead while some are set.
        /// </summary>
        public CorgiControllerParameters Parameters => DefaultParameters;
        public CorgiControllerState State { get; protected set; } = new CorgiControllerState();
        public Vector2 Speed => _speed;
        public GameObject CurrentWall { get; protected set; }

        protected Vector2 _speed;
        protected bool _gravityActive = true;
        protected float _heightAboveGround;
        protected float _fallSlowFactor = 1f;

        public virtual void SetForce(Vector2 force) { _speed = force; }
        public virtual void SetHorizontalForce(float x) { _speed.x = x; }
        public virtual void SetVerticalForce(float y) { _speed.y = y; }
        public virtual void AddForce(Vector2 force) { _speed += force; }
        public virtual void GravityActive(bool state) { _gravityActive = state; }
        // Scales gravity for the current frame only (wall clinging slides down slower).
        public virtual void SlowFall(float factor) { _fallSlowFactor = factor; }

        protected virtual void LateUpdate()
        {
            float dt = Time.deltaTime;
            State.JustGotGrounded = false;
            if (_gravityActive && !State.IsGrounded) _speed.y += Parameters.Gravity * _fallSlowFactor * dt;
            _fallSlowFactor = 1f;
            _speed.x = Mathf.Clamp(_speed.x, -Parameters.MaxVelocity, Parameters.MaxVelocity);
            _speed.y = Mathf.Clamp(_speed.y, -Parameters.MaxVelocity, Parameters.MaxVelocity);
            Vector2 move = _speed * dt;

            if (State.IsGrounded)
            {
                if (_speed.y > 0f) { State.IsGrounded = false; _heightAboveGround = 0f; }
                else { _speed.y = 0f; move.y = 0f; }
            }
            if (!State.IsGrounded)
            {
                _heightAboveGround += move.y;
                if (_heightAboveGround <= 0f && _speed.y <= 0f)
                {
                    move.y -= _heightAboveGround;
                    _heightAboveGround = 0f;
                    _speed.y = 0f;
                    State.IsGrounded = true;
                    State.JustGotGrounded = true;
                }
            }
            if ((State.IsCollidingRight && move.x > 0f) || (State.IsCollidingLeft && move.x < 0f)) move.x = 0f;
            if ((State.IsCollidingRight && move.x < 0f) || (State.IsCollidingLeft && move.x > 0f) || State.JustGotGrounded) LeaveWall();
            transform.position += new Vector3(move.x, move.y, 0f);
        }

        /// <summary>
        /// Walls come from collision messages in this stub, and a contact whose centre sits at the
        /// same x sets no side; the Corgi Engine's controller finds walls and ground by raycasting
        /// instead.
        /// </summary>
        protected virtual void OnCollisionEnter2D(Collision2D collision)
        {
            if (collision.gameObject == null) return;
            float dx = collision.gameObject.transform.position.x - transform.position.x;
            if (Mathf.Approximately(dx, 0f)) return;
            CurrentWall = collision.gameObject;
            State.IsCollidingRight = dx > 0f;
            State.IsCollidingLeft = dx < 0f;
        }

        protected virtual void LeaveWall()
        {
            CurrentWall = null;
            State.IsCollidingLeft = State.IsCollidingRight = false;
        }
    }
}
