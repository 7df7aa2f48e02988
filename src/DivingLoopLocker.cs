/*
 * Turns the animator bool "DiveLoopLocked" on or off through two parameterless methods, using the
 * Animator cached from this GameObject in Awake.
 */
using MoreMountains.CorgiEngine;
using MoreMountains.Tools;
using UnityEngine;

public class DivingLoopLocker : MonoBehaviour
{
    private Animator myAnimator;
    private void Awake()
    {
        myAnimator=gameObject.GetComponent<Animator>();
    }
    private void LockDiveLoop()
    {
        myAnimator.SetBool("DiveLoopLocked",true);
    }

    private void UnlockDiveLoop()
    {
        myAnimator.SetBool("DiveLoopLocked",false);
    }
}
