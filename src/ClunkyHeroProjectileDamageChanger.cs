using MoreMountains.CorgiEngine;
using MoreMountains.Feedbacks;
using MoreMountains.Tools;
using UnityEngine;

public class ClunkyHeroProjectileDamageChanger : MonoBehaviour
{
	public int _damage = 15;
	public float _damageMultiplier = 1f;
	/// <summary>
	/// Runs every frame and stamps the current damage values onto one pooled projectile.
	/// </summary>
	public void Update()
	{
		var pooler = GetComponent<MMSimpleObjectPooler>();
		if (pooler != null)
		{
			var projectile = pooler.GetPooledGameObject();
			// With every pooled projectile in use and a pool that may not grow, there is none to stamp.
			if (projectile == null) return;
			var dot = projectile.GetComponent<ClunkyDamageOnTouch>();
			if (dot != null)
			{
				dot.DamageCaused = _damage;
				dot.DamageMultiplier = _damageMultiplier;
			}
		}
	}
}
