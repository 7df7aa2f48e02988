/*
 * Fires the named trigger on the assigned Animator when PlayAnimTrigger is called.
 */
using MoreMountains.Tools;
using UnityEngine;

public class ClunkyHeroPlayAnimTrigger : MonoBehaviour
{
    public string AnimTrigger;

    public Animator Animator;

    public void PlayAnimTrigger()
    {
        Animator.SetTrigger(AnimTrigger);

    }
}
