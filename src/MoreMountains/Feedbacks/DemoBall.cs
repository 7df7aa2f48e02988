using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MoreMountains.Feedbacks;
using MoreMountains.Tools;

namespace MoreMountains.Feedbacks
{
    /// <summary>
    /// A simple ball class for feedbacks showcase
    /// </summary>
    public class DemoBall : MonoBehaviour 
    {
        // this ball will play this feedback when it dies.
        public MMFeedbacks DeathFeedback;
        // how long this ball will last in seconds
        public float LifeSpan = 2f;

        /// <summary>
        /// Built once in Start, so changing LifeSpan later does not affect this ball.
        /// </summary>
        protected WaitForSeconds _demoBallLifespan;

        /// <summary>
        /// On Start, triggers the death coroutine
        /// </summary>
        protected virtual void Start ()
        {
            _demoBallLifespan = new WaitForSeconds(LifeSpan);
            StartCoroutine(ProgrammedDeath());
        }
        
        /// <summary>
        /// Waits for the lifespan to be elapsed and then flags this ball as destroyed
        /// </summary>
        /// <returns>The death.</returns>
        protected virtual IEnumerator ProgrammedDeath()
        {
            yield return _demoBallLifespan;
            DeathFeedback?.PlayFeedbacks();
            // Deactivated rather than destroyed. Start does not run again on re-enable, so no new
            // countdown begins.
            gameObject.SetActive (false);
        }
    }    
}
