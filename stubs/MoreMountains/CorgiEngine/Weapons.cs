// Stand-in for the Corgi Engine (MoreMountains.CorgiEngine), not that library.
using System.Collections;
using MoreMountains.Tools;
using UnityEngine;

namespace MoreMountains.CorgiEngine
{
    // A weapon cycles Idle -> Start -> (DelayBeforeUse) -> Use -> DelayBetweenUses -> Idle; an Auto weapon
    // keeps using while its trigger is held.
    public class Weapon : MonoBehaviour
    {
        public enum TriggerModes { SemiAuto, Auto }
        public enum WeaponStates { WeaponIdle, WeaponStart, WeaponDelayBeforeUse, WeaponUse, WeaponDelayBetweenUses, WeaponStop }

        public string WeaponName;
        public TriggerModes TriggerMode = TriggerModes.SemiAuto;
        public float DelayBeforeUse = 0f;
        public float TimeBetweenUses = 1f;
        public Vector3 WeaponAttachmentOffset = Vector3.zero;

        public string WeaponID { get; set; }
        public Character Owner { get; protected set; }
        public CharacterHandleWeapon CharacterHandleWeapon { get; set; }
        public bool Flipped { get; protected set; }
        public MMStateMachine<WeaponStates> WeaponState;

        protected Vector3 _weaponOffset;
        protected Vector3 _weaponAttachmentOffset;
        protected CharacterGravity _characterGravity;
        protected float _delayBeforeUseCounter;
        protected float _delayBetweenUsesCounter;
        protected bool _triggerReleased;

        public virtual void Initialization()
        {
            WeaponState = new MMStateMachine<WeaponStates>(gameObject, true);
            WeaponState.ChangeState(WeaponStates.WeaponIdle);
            ApplyOffset();
        }

        public virtual void SetOwner(Character newOwner, CharacterHandleWeapon handleWeapon)
        {
            Owner = newOwner;
            CharacterHandleWeapon = handleWeapon;
            _characterGravity = newOwner != null ? newOwner.GetComponent<CharacterGravity>() : null;
        }

        public virtual void WeaponInputStart()
        {
            if (WeaponState == null || WeaponState.CurrentState != WeaponStates.WeaponIdle) return;
            _triggerReleased = false;
            TurnWeaponOn();
        }

        // Releasing the trigger: an idle/starting weapon stops at once, one between uses stops when the delay ends.
        public virtual void WeaponInputStop()
        {
            if (WeaponState == null) return;
            _triggerReleased = true;
            if (WeaponState.CurrentState == WeaponStates.WeaponStart || WeaponState.CurrentState == WeaponStates.WeaponDelayBeforeUse) TurnWeaponOff();
        }

        public virtual void TurnWeaponOn()
        {
            WeaponState.ChangeState(WeaponStates.WeaponStart);
        }

        public virtual void TurnWeaponOff()
        {
            if (WeaponState == null || WeaponState.CurrentState == WeaponStates.WeaponIdle) return;
            WeaponState.ChangeState(WeaponStates.WeaponStop);
        }

        public virtual void ShootRequest()
        {
            // This stub fires at every request with no ammo or magazine check, unlike the Corgi
            // Engine, whose ShootRequest can refuse a shot when a magazine-based weapon or its
            // ammo is empty.
            WeaponState.ChangeState(WeaponStates.WeaponUse);
            WeaponUse();
            _delayBetweenUsesCounter = TimeBetweenUses;
            WeaponState.ChangeState(WeaponStates.WeaponDelayBetweenUses);
        }

        protected virtual void WeaponUse() { }

        protected virtual void LateUpdate()
        {
            ProcessWeaponState();
        }

        protected virtual void ProcessWeaponState()
        {
            if (WeaponState == null) return;
            switch (WeaponState.CurrentState)
            {
                case WeaponStates.WeaponStart:
                    if (DelayBeforeUse > 0f)
                    {
                        _delayBeforeUseCounter = DelayBeforeUse;
                        WeaponState.ChangeState(WeaponStates.WeaponDelayBeforeUse);
                    }
                    else ShootRequest();
                    break;
                case WeaponStates.WeaponDelayBeforeUse:
                    _delayBeforeUseCounter -= Time.deltaTime;
                    if (_delayBeforeUseCounter <= 0f) ShootRequest();
                    break;
                case WeaponStates.WeaponDelayBetweenUses:
                    _delayBetweenUsesCounter -= Time.deltaTime;
                    if (_delayBetweenUsesCounter <= 0f)
                    {
                        if (TriggerMode == TriggerModes.Auto && !_triggerReleased) ShootRequest();
                        else TurnWeaponOff();
                    }
                    break;
                case WeaponStates.WeaponStop:
                    WeaponState.ChangeState(WeaponStates.WeaponIdle);
                    break;
            }
        }

        public virtual void FlipWeapon()
        {
            Flipped = !Flipped;
            ApplyOffset();
        }

        // Places the weapon at its parent plus WeaponAttachmentOffset (mirrored when flipped, turned with gravity).
        protected virtual void ApplyOffset()
        {
            _weaponAttachmentOffset = WeaponAttachmentOffset;
            if (Flipped) _weaponAttachmentOffset.x = -WeaponAttachmentOffset.x;
            if (_characterGravity != null) _weaponAttachmentOffset = MMMaths.RotateVector2(_weaponAttachmentOffset, _characterGravity.GravityAngle);
            if (transform.parent != null)
            {
                _weaponOffset = transform.parent.position + _weaponAttachmentOffset;
                transform.position = _weaponOffset;
            }
        }
    }

    // Shoots ProjectilesPerShot projectiles taken from its object pooler, straight ahead (the Spread fields are
    // read by the project's ProjectileManaWeapon, which spreads its own shots).
    public class ProjectileWeapon : Weapon
    {
        public Vector3 ProjectileSpawnOffset = Vector3.zero;
        public int ProjectilesPerShot = 1;
        public Vector3 Spread = Vector3.zero;
        public bool RotateWeaponOnSpread = false;
        public bool RandomSpread = true;

        public Vector3 SpawnPosition { get; set; }
        public MMObjectPooler ObjectPooler { get; set; }

        protected Vector3 _randomSpreadDirection;

        public override void Initialization()
        {
            base.Initialization();
            if (ObjectPooler == null) ObjectPooler = GetComponent<MMObjectPooler>();
        }

        protected override void WeaponUse()
        {
            base.WeaponUse();
            DetermineSpawnPosition();
            for (int i = 0; i < ProjectilesPerShot; i++) SpawnProjectile(SpawnPosition, i, ProjectilesPerShot, true);
        }

        public virtual GameObject SpawnProjectile(Vector3 spawnPosition, int projectileIndex, int totalProjectiles, bool triggerObjectActivation = true)
        {
            GameObject nextGameObject = ObjectPooler != null ? ObjectPooler.GetPooledGameObject() : null;
            if (nextGameObject == null) return null;
            nextGameObject.transform.position = spawnPosition;
            Projectile projectile = nextGameObject.GetComponent<Projectile>();
            if (projectile != null)
            {
                projectile.SetWeapon(this);
                if (Owner != null) projectile.SetOwner(Owner.gameObject);
            }
            nextGameObject.SetActive(true);
            if (projectile != null) projectile.SetDirection(transform.right * (Flipped ? -1f : 1f), transform.rotation, Owner == null || Owner.IsFacingRight);
            if (triggerObjectActivation)
            {
                MMPoolableObject poolable = nextGameObject.GetComponent<MMPoolableObject>();
                if (poolable != null) poolable.TriggerOnSpawnComplete();
            }
            return nextGameObject;
        }

        public virtual void DetermineSpawnPosition()
        {
            Vector3 offset = ProjectileSpawnOffset;
            if (Flipped) offset.x = -offset.x;
            SpawnPosition = transform.position + transform.rotation * offset;
        }
    }

    // Moves along Direction at Speed units per second until its pool takes it back.
    public class Projectile : MMPoolableObject
    {
        public float Speed = 20f;
        public float Acceleration = 0f;
        public Vector3 Direction = Vector3.left;
        public bool DirectionCanBeChangedBySpawner = true;
        public bool FaceDirection = true;
        public bool ProjectileIsFacingRight = true;

        protected Weapon _weapon;
        protected GameObject _owner;
        protected float _speed;

        protected override void OnEnable()
        {
            base.OnEnable();
            _speed = Speed;
        }

        public virtual void SetWeapon(Weapon newWeapon) { _weapon = newWeapon; }

        public virtual void SetOwner(GameObject newOwner)
        {
            _owner = newOwner;
            DamageOnTouch damageOnTouch = GetComponent<DamageOnTouch>();
            if (damageOnTouch != null) damageOnTouch.Owner = newOwner;
        }

        public virtual void SetDirection(Vector3 newDirection, Quaternion newRotation, bool spawnerIsFacingRight = true)
        {
            if (DirectionCanBeChangedBySpawner) Direction = newDirection;
            if (spawnerIsFacingRight != ProjectileIsFacingRight)
            {
                ProjectileIsFacingRight = spawnerIsFacingRight;
                Vector3 scale = transform.localScale;
                transform.localScale = new Vector3(-scale.x, scale.y, scale.z);
            }
            if (FaceDirection) transform.rotation = newRotation;
        }

        protected override void Update()
        {
            base.Update();
            _speed += Acceleration * Time.deltaTime;
            transform.position += Direction * (_speed * Time.deltaTime);
        }
    }

    // Turns a damage area (a child DamageOnTouch trigger, built by the subclass) on for ActiveDuration after
    // InitialDelay at each use.
    public abstract class MeleeWeapon : Weapon
    {
        public enum MeleeDamageAreaShapes { Box, Circle }

        public MeleeDamageAreaShapes DamageAreaShape = MeleeDamageAreaShapes.Box;
        public Vector2 AreaSize = new Vector2(1f, 1f);
        public Vector2 AreaOffset = new Vector2(1f, 0f);
        public float InitialDelay = 0f;
        public float ActiveDuration = 1f;
        public LayerMask TargetLayerMask;
        public int DamageCaused = 10;
        public DamageOnTouch.KnockbackStyles Knockback = DamageOnTouch.KnockbackStyles.SetForce;
        public Vector2 KnockbackForce = new Vector2(10f, 2f);
        public float InvincibilityDuration = 0.5f;

        protected GameObject _damageArea;
        protected BoxCollider2D _boxCollider2D;
        protected CircleCollider2D _circleCollider2D;
        protected Collider2D _damageAreaCollider;
        protected DamageOnTouch _damageOnTouch;
        protected bool _attackInProgress;

        public override void Initialization()
        {
            base.Initialization();
            if (_damageArea == null)
            {
                CreateDamageArea();
                DisableDamageArea();
            }
            if (Owner != null) _damageOnTouch.Owner = Owner.gameObject;
        }

        // Builds _damageArea with its collider and DamageOnTouch from the fields above (ClunkyMeleeWeapon does).
        protected abstract void CreateDamageArea();

        protected override void WeaponUse()
        {
            base.WeaponUse();
            StartCoroutine(MeleeWeaponAttack());
        }

        protected virtual IEnumerator MeleeWeaponAttack()
        {
            if (_attackInProgress) yield break;
            _attackInProgress = true;
            if (InitialDelay > 0f) yield return new WaitForSeconds(InitialDelay);
            EnableDamageArea();
            yield return new WaitForSeconds(ActiveDuration);
            DisableDamageArea();
            _attackInProgress = false;
        }

        protected virtual void EnableDamageArea() { if (_damageAreaCollider != null) _damageAreaCollider.enabled = true; }

        protected virtual void DisableDamageArea() { if (_damageAreaCollider != null) _damageAreaCollider.enabled = false; }
    }
}
