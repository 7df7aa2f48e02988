/*
 * Copies animator parameters every frame in the same way as FollowPlayerAnimator. Here both
 * animators are assigned in the Inspector rather than looked up in Awake, so any source and target
 * pair can be used. The copied list matches FollowPlayerAnimator's except that Diving is left out.
 */
using MoreMountains.CorgiEngine;
using MoreMountains.Tools;
using UnityEngine;

public class FollowPlayerAnimatorNested : MonoBehaviour
{
    /// <summary>
    /// Both animator fields must be assigned before the first Update, because nothing here looks
    /// them up or checks them for null.
    /// </summary>
    public Animator myAnimator;
    public Animator otherAnimator;

    private void Update()
    {
        // Values are read during Update. If the script that sets the source parameters runs later
        // in the same frame, this copy shows the previous frame's values.
        myAnimator.SetBool("Alive", otherAnimator.GetBool("Alive"));
        myAnimator.SetBool("Crawling", otherAnimator.GetBool("Crawling"));
        myAnimator.SetBool("Crouching", otherAnimator.GetBool("Crouching"));
        myAnimator.SetBool("Dangling", otherAnimator.GetBool("Dangling"));
        myAnimator.SetBool("Dashing", otherAnimator.GetBool("Dashing"));
        myAnimator.SetBool("Damage", otherAnimator.GetBool("Damage"));
        myAnimator.SetBool("Death", otherAnimator.GetBool("Death"));
        myAnimator.SetBool("Grounded", otherAnimator.GetBool("Grounded"));
        myAnimator.SetBool("Idle", otherAnimator.GetBool("Idle"));
        myAnimator.SetBool("Jetpacking", otherAnimator.GetBool("Jetpacking"));
        myAnimator.SetBool("Jumping", otherAnimator.GetBool("Jumping"));
        myAnimator.SetBool("DoubleJumping", otherAnimator.GetBool("DoubleJumping"));
        myAnimator.SetBool("HitTheGround", otherAnimator.GetBool("HitTheGround"));
        myAnimator.SetBool("LadderClimbing", otherAnimator.GetBool("LadderClimbing"));
        myAnimator.SetBool("LookingUp", otherAnimator.GetBool("LookingUp"));
        myAnimator.SetBool("Pushing", otherAnimator.GetBool("Pushing"));
        myAnimator.SetBool("Running", otherAnimator.GetBool("Running"));
        // The three speed parameters are floats, so they are copied with GetFloat and SetFloat
        // instead of the boolean calls.
        myAnimator.SetFloat("Speed", otherAnimator.GetFloat("Speed"));
        myAnimator.SetFloat("xSpeed", otherAnimator.GetFloat("xSpeed"));
        myAnimator.SetFloat("ySpeed", otherAnimator.GetFloat("ySpeed"));
        myAnimator.SetBool("Walking", otherAnimator.GetBool("Walking"));
        myAnimator.SetBool("WallClinging", otherAnimator.GetBool("WallClinging"));
        myAnimator.SetBool("WallJumping", otherAnimator.GetBool("WallJumping"));
        myAnimator.SetBool("WalkIn", otherAnimator.GetBool("WalkIn"));
        myAnimator.SetBool("Attack1", otherAnimator.GetBool("Attack1"));
        myAnimator.SetBool("Attack2", otherAnimator.GetBool("Attack2"));
        myAnimator.SetBool("Attack3", otherAnimator.GetBool("Attack3"));
        myAnimator.SetBool("ComboInProgress", otherAnimator.GetBool("ComboInProgress"));
    }
}
