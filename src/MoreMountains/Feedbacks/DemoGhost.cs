using UnityEngine;

namespace MoreMountains.Feedbacks
{
    /// <summary>
    /// A class used on the AfterImage demo scene to disable the ghosts with an animation event
    /// </summary>
    public class DemoGhost : MonoBehaviour 
    {
        /// <summary>
        /// Called by an animation event; deactivates the ghost rather than destroying it.
        /// </summary>
        public virtual void OnAnimationEnd()
        {
            gameObject.SetActive(false);
        }
    }
}
