/*
 * Every frame, copies the first player's animator parameters onto this object's Animator, so this
 * object's animation follows the player's. Awake looks up both animators once. The player's
 * animator comes from LevelManager.Instance.Players[0], so a LevelManager with at least one
 * registered player must exist when this object wakes. Update then copies a fixed list of
 * parameters by name: booleans with SetBool and the three speed values with SetFloat.
 */
using MoreMountains.CorgiEngine;
using MoreMountains.Tools;
using UnityEngine;

public class FollowPlayerAnimator : MonoBehaviour
{
    private Animator myAnimator;
    private Animator otherAnimator;

    void Awake()
    {
        // GetComponentInChildren checks the player object itself first and then its children, and
        // returns the first Animator it finds.
        otherAnimator = LevelManager.Instance.Players[0].GetComponentInChildren<Animator>();
        myAnimator = gameObject.GetComponent<Animator>();
    }

    private void Update()
    {
        // Parameters are matched only by name string, so a renamed or missing parameter in either
        // controller is not copied, and Unity logs a warning for it.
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
        // Speed, xSpeed and ySpeed are floats and must be copied with GetFloat/SetFloat to keep
        // their values, for example an xSpeed of 3.5.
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
        // This list also copies Diving, which FollowPlayerAnimatorNested does not copy.
        myAnimator.SetBool("Diving", otherAnimator.GetBool("Diving"));
    }
}
