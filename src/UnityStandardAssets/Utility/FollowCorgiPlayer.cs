/*
 * Keeps this object at the first player's position plus the offset on every frame.
 */
using UnityEngine;
using MoreMountains.CorgiEngine;
using MoreMountains.Tools;


#pragma warning disable 618
namespace UnityStandardAssets.Utility
{
    public class FollowCorgiPlayer : MonoBehaviour
    {
        private Transform target;              // The position that that camera will be following.
        public Vector3 offset = new Vector3(0f,0f,0f);
  

        void LateUpdate()
        {
            // The player is looked up again in each LateUpdate, so a replaced player is followed
            // without any rewiring.
            target = LevelManager.Instance.Players[0].transform;
            transform.position = target.position + offset;
        }



    }
}
