/*
 * Each call finds the scene's GameManagerClunky, compares its WalkingSurface string with Dirt,
 * Concrete and Wet, and plays the matching walk or run feedback. Any other value plays nothing.
 */
using UnityEngine;

using MoreMountains.Feedbacks;

using MoreMountains.CorgiEngine;

public class PlayFeedback : MonoBehaviour
{
    public MMFeedbacks WalkDirtFeedback;
    public MMFeedbacks RunDirtFeedback;
    public MMFeedbacks WalkConcreteFeedback;
    public MMFeedbacks RunConcreteFeedback;
    public MMFeedbacks WalkWetFeedback;
    public MMFeedbacks RunWetFeedback;

    public void PlayFootstepWalk()
    {
        GameManagerClunky gameManager = FindObjectOfType<GameManagerClunky>();
        // The string comparisons are exact and case-sensitive, so a value such as "dirt" matches
        // no branch.
        if (gameManager.WalkingSurface=="Dirt")
        {
            WalkDirtFeedback.PlayFeedbacks();
        }

        if (gameManager.WalkingSurface=="Concrete")
        {
            WalkConcreteFeedback.PlayFeedbacks();
        }

        if (gameManager.WalkingSurface=="Wet")
        {
            WalkWetFeedback.PlayFeedbacks();
        }        
    }

    public void PlayFootstepRun()
    {
        // The run method mirrors the walk method and uses the run feedbacks. The manager lookup
        // repeats on every step.
        GameManagerClunky gameManager = FindObjectOfType<GameManagerClunky>();
        if (gameManager.WalkingSurface=="Dirt")
        {
            RunDirtFeedback.PlayFeedbacks();
        }

        if (gameManager.WalkingSurface=="Concrete")
        {
            RunConcreteFeedback.PlayFeedbacks();
        }

        if (gameManager.WalkingSurface=="Wet")
        {
            RunWetFeedback.PlayFeedbacks();
        }
    }
}
