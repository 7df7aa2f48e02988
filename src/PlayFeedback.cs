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
        GameManagerClunky GameManager = FindObjectOfType<GameManagerClunky>();
        if (GameManager.WalkingSurface=="Dirt")
        {
            WalkDirtFeedback.PlayFeedbacks();
        }

        if (GameManager.WalkingSurface=="Concrete")
        {
            WalkConcreteFeedback.PlayFeedbacks();
        }

        if (GameManager.WalkingSurface=="Wet")
        {
            WalkWetFeedback.PlayFeedbacks();
        }        
    }

    public void PlayFootstepRun()
    {
        GameManagerClunky GameManager = FindObjectOfType<GameManagerClunky>();
        if (GameManager.WalkingSurface=="Dirt")
        {
            RunDirtFeedback.PlayFeedbacks();
        }

        if (GameManager.WalkingSurface=="Concrete")
        {
            RunConcreteFeedback.PlayFeedbacks();
        }

        if (GameManager.WalkingSurface=="Wet")
        {
            RunWetFeedback.PlayFeedbacks();
        }
    }
}
