/*
 * Switches an enemy into combat when EnterFightMode is called: it becomes damageable, deals
 * contact damage and its AI brain runs.
 */
using UnityEngine;

public class EnemyActiveAfterConversation : MonoBehaviour
{
    public MoreMountains.CorgiEngine.Health EnemyHealth;
    public MoreMountains.CorgiEngine.DamageOnTouch EnemyDamageOnTouch;
    public MoreMountains.Tools.AIBrain EnemyBrain;

    public void EnterFightMode()
    {
        EnemyHealth.Invulnerable = false;
        EnemyDamageOnTouch.enabled = true;
        EnemyBrain.BrainActive = true;
    }
}
