using UnityEngine;
using MoreMountains.CorgiEngine;
using MoreMountains.InventoryEngine;
using MoreMountains.Feedbacks;
using MoreMountains.Tools;

namespace MoreMountains.CorgiEngine
{
	/// <summary>
	/// Add this class to a weapon and it'll be able to shoot projectiles !
	/// </summary>
	[AddComponentMenu("Corgi Engine/Weapons/Projectile Mana Weapon")]
	public class ProjectileManaWeapon : ProjectileWeapon
	{
		/// <summary>
		/// Base mana spent per shot, before the multiplier; the charge is ManaCost *
		/// ManaCostMultiplier, e.g. 10 * 1.5 = 15.
		/// </summary>
		public float ManaCost = 10;
		public float ManaCostMultiplier = 1;
		/// <summary>
		/// Damage written onto each spawned projectile's ClunkyDamageOnTouch, together with
		/// _damageMultiplier.
		/// </summary>
		public int _damage = 15;
		public float _damageMultiplier = 1;
		protected Mana _mana;
				
		public override void Initialization()
		{
			base.Initialization ();
			
			// Mana is always read from the first player in the LevelManager, whoever owns this
			// weapon.
			_mana = LevelManager.Instance.Players[0].GetComponent<Mana>();

		}
		
		
		
		/// <summary>
		/// Called everytime the weapon is used
		/// </summary>
		protected override void WeaponUse()
		{
			// Base use spawns the projectiles (through SpawnProjectile below) before mana is charged.
			base.WeaponUse();
			
			// Mana is charged once per shot, not per projectile, so ProjectilesPerShot does not
			// raise the cost.
			_mana.ManaConsumed(ManaCost * ManaCostMultiplier);

		}
		
		
		/// <summary>
		/// Override this method to modify the initial spawn position
		/// </summary>
		/// <param name="spawnPosition">Spawn position.</param>
		public override GameObject SpawnProjectile(Vector3 spawnPosition, int projectileIndex, int totalProjectiles, bool triggerObjectActivation = true)
		{
			/// we get the next object in the pool and make sure it's not null
			GameObject nextGameObject = ObjectPooler.GetPooledGameObject();

			// mandatory checks
			if (nextGameObject==null) { return null; }
			// Pooled objects must carry MMPoolableObject, or the spawn throws instead of returning
			// a half-set object.
			if (nextGameObject.GetComponent<MMPoolableObject>()==null)
			{
				throw new System.Exception(gameObject.name+" is trying to spawn objects that don't have a PoolableObject component.");
			}
			// we position the object
			nextGameObject.transform.position = spawnPosition;
			// we set its direction
			Projectile projectile = nextGameObject.GetComponent<Projectile>();
			if (projectile != null)
			{
				// The weapon and owner are set before activation, so the projectile knows its
				// source when it becomes active.
				projectile.SetWeapon(this);
				if (Owner != null)
				{
					projectile.SetOwner(Owner.gameObject);
				}
			}

			// Every pooled projectile must carry ClunkyDamageOnTouch; damage values are written
			// over whatever the pool object held.
			ClunkyDamageOnTouch damage = nextGameObject.GetComponent<ClunkyDamageOnTouch>();
			damage.DamageCaused = _damage;
			damage.DamageMultiplier = _damageMultiplier;

			// we activate the object
			nextGameObject.gameObject.SetActive(true);
			if (projectile != null)
			{
				// we check if we need a random spread on the direction
				if (RandomSpread)
				{
					// Random spread picks each axis independently within plus or minus Spread on
					// that axis.
					_randomSpreadDirection.x = UnityEngine.Random.Range(-Spread.x, Spread.x);
					_randomSpreadDirection.y = UnityEngine.Random.Range(-Spread.y, Spread.y);
					_randomSpreadDirection.z = UnityEngine.Random.Range(-Spread.z, Spread.z);
				}
				else
				{
					if (totalProjectiles > 1)
					{
						// Even spread maps index 0 to -Spread and the last index to +Spread, e.g.
						// 3 projectiles with Spread.z 10 give -10, 0, 10.
						_randomSpreadDirection.x = MMMaths.Remap(projectileIndex, 0, totalProjectiles - 1, -Spread.x, Spread.x);
						_randomSpreadDirection.y = MMMaths.Remap(projectileIndex, 0, totalProjectiles - 1, -Spread.y, Spread.y);
						_randomSpreadDirection.z = MMMaths.Remap(projectileIndex, 0, totalProjectiles - 1, -Spread.z, Spread.z);
					}
					else
					{
						// A single projectile gets no spread, which also avoids remapping over a
						// zero-width range.
						_randomSpreadDirection = Vector3.zero;
					}
				}
				// The spread angles are Euler degrees applied as a rotation to the firing
				// direction.
				Quaternion spread = Quaternion.Euler(_randomSpreadDirection);
				// we set the object's "projectile" component's direction to the current weapon's transform (our weapon is always facing the direction we're aiming at)
				projectile.SetDirection(spread * transform.right * ((Flipped) ? -1 : 1), transform.rotation, Owner.IsFacingRight);
				if (RotateWeaponOnSpread)
				{
					// Rotation accumulates with each spread shot, since it multiplies onto the
					// current rotation.
					transform.rotation = transform.rotation * spread;
				}
			}

			if (triggerObjectActivation)
			{
				// Spawn completion is signalled only when activation was requested by the caller.
				if (nextGameObject.GetComponent<MMPoolableObject>()!=null)
				{
					nextGameObject.GetComponent<MMPoolableObject>().TriggerOnSpawnComplete();
				}
			}
			return nextGameObject;
		}
	}	
}
