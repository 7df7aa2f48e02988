/*
 * Clears a pending "Damage" trigger on this GameObject's Animator so it cannot fire later.
 */
using MoreMountains.CorgiEngine;
using MoreMountains.Tools;
using UnityEngine;

public class ResetDamageTrigger : MonoBehaviour
{
    public void ResetTheDamageTrigger()
    {
        GetComponent<Animator>().ResetTrigger("Damage");
    }
}
