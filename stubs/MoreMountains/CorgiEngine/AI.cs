// Stand-in for the Corgi Engine's AI actions and decisions (MoreMountains.CorgiEngine), not that library.
using MoreMountains.Tools;
using UnityEngine;

namespace MoreMountains.CorgiEngine
{
    // Faces the brain's target and pulls the trigger of the character's weapon once per state entry
    // (an Auto weapon keeps firing until the state is left).
    public class AIActionShoot : AIAction
    {
        public bool FaceTarget = true;

        protected Character _character;
        protected CharacterHandleWeapon _characterHandleWeapon;
        protected int _numberOfShoots;

        // the character's weapon handler (AIActionShootSecondary and AIActionShootThird pick theirs instead)
        protected override void Initialization()
        {
            _character = GetComponent<Character>();
            _characterHandleWeapon = GetComponent<CharacterHandleWeapon>();
        }

        public override void PerformAction()
        {
            if (FaceTarget && _brain.Target != null && _character != null)
            {
                bool targetOnRight = _brain.Target.position.x > transform.position.x;
                if (targetOnRight != _character.IsFacingRight) _character.Flip();
            }
            if (_numberOfShoots < 1 && _characterHandleWeapon != null)
            {
                _characterHandleWeapon.ShootStart();
                _numberOfShoots++;
            }
        }

        public override void OnEnterState()
        {
            base.OnEnterState();
            _numberOfShoots = 0;
        }

        public override void OnExitState()
        {
            base.OnExitState();
            if (_characterHandleWeapon != null) _characterHandleWeapon.ShootStop();
        }
    }

    // Flies the character (CharacterFly) straight towards the brain's target until within MinimumDistance of it.
    public class AIActionFlyTowardsTarget : AIAction
    {
        public float MinimumDistance = 1f;

        protected CharacterFly _characterFly;

        protected override void Initialization() { _characterFly = GetComponent<CharacterFly>(); }

        public override void PerformAction()
        {
            Vector3 offset = _brain.Target != null ? _brain.Target.position - transform.position : Vector3.zero;
            Fly(offset.magnitude > MinimumDistance ? offset.normalized : Vector3.zero);
        }

        public override void OnExitState()
        {
            base.OnExitState();
            Fly(Vector3.zero);
        }

        protected void Fly(Vector3 direction)
        {
            _characterFly.SetHorizontalMove(direction.x);
            _characterFly.SetVerticalMove(direction.y);
        }
    }

    // True (and the brain targets it) when a collider on TargetLayer is within Radius.
    public class AIDecisionDetectTargetRadius : AIDecision
    {
        public float Radius = 3f;
        public Vector3 DetectionOriginOffset = Vector3.zero;
        public LayerMask TargetLayer;

        public override bool Decide()
        {
            Vector3 origin = transform.position + DetectionOriginOffset;
            foreach (Collider2D candidate in FindObjectsOfType<Collider2D>())
            {
                if (!candidate.enabled || candidate.gameObject == gameObject || ((1 << candidate.gameObject.layer) & TargetLayer.value) == 0) continue;
                if (Vector2.Distance(origin, candidate.transform.position) <= Radius)
                {
                    _brain.Target = candidate.transform;
                    return true;
                }
            }
            _brain.Target = null;
            return false;
        }
    }

    // True (and the brain targets it) when a collider on TargetLayer is ahead of the character, within
    // DetectionDistance and less than half a unit above or below its line of sight.
    public class AIDecisionDetectTargetLine : AIDecision
    {
        public float DetectionDistance = 10f;
        public Vector3 DetectionOriginOffset = Vector3.zero;
        public LayerMask TargetLayer;

        protected Character _character;

        public override void Initialization() { _character = GetComponent<Character>(); }

        public override bool Decide()
        {
            Vector3 origin = transform.position + DetectionOriginOffset;
            float direction = _character == null || _character.IsFacingRight ? 1f : -1f;
            foreach (Collider2D candidate in FindObjectsOfType<Collider2D>())
            {
                if (!candidate.enabled || candidate.gameObject == gameObject || ((1 << candidate.gameObject.layer) & TargetLayer.value) == 0) continue;
                Vector3 offset = candidate.transform.position - origin;
                float ahead = offset.x * direction;
                if (ahead >= 0f && ahead <= DetectionDistance && Mathf.Abs(offset.y) <= 0.5f)
                {
                    _brain.Target = candidate.transform;
                    return true;
                }
            }
            return false;
        }
    }
}
