/*
 * While a Player-tagged collider is inside this trigger, sets the first player's
 * AnimationMultiplier animator float to AnimatorMultiplier on every stay callback, and resets it
 * to 1 on exit.
 */
using MoreMountains.CorgiEngine;
using MoreMountains.Tools;
using UnityEngine;

public class ClunkyHeroChangeAnimatorMultiplier : MonoBehaviour
{
    public float AnimatorMultiplier = 1f;

    private Animator PlayerAnimator;


    public virtual void OnTriggerStay2D(Collider2D other)
    {
        
        if (other.tag == "Player")
        {

            // The animator is looked up on the first level player, not on the collider that
            // entered.
            PlayerAnimator = LevelManager.Instance.Players[0].GetComponentInChildren<Animator>();
            PlayerAnimator.SetFloat("AnimationMultiplier", AnimatorMultiplier);
        }

    }



    public virtual void OnTriggerExit2D(Collider2D other)
    {

        if (other.tag == "Player")
        {

            PlayerAnimator = LevelManager.Instance.Players[0].GetComponentInChildren<Animator>();
            PlayerAnimator.SetFloat("AnimationMultiplier", 1f);
        }

    }


}
