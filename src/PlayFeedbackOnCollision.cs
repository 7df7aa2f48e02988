/*
 * Plays a feedback when a 2D trigger is entered, but only while IsEnabled is set. When
 * MustBePlayer is set, only colliders tagged Player trigger it.
 */
using UnityEngine;

using MoreMountains.Feedbacks;

public class PlayFeedbackOnCollision : MonoBehaviour
{
    public bool IsEnabled = false;

    public bool MustBePlayer = false;

    public MMFeedbacks FeedbackToPlay;

    /// <summary>
    /// Clears IsEnabled only; the collider itself stays active, and later trigger events return
    /// early.
    /// </summary>
    public void DisableCollider()
    {
        IsEnabled = false;
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (!IsEnabled)
        {
            return;
        }

        if (MustBePlayer && other.tag != "Player")
        {
            return;
        }

        FeedbackToPlay.PlayFeedbacks();
    }    
}
