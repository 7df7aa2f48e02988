/*
 * On Awake, adds a WallClingingOverride to each direct child and copies this component's cling
 * permission and slow factor into it, so one setting covers a whole group.
 */
using UnityEngine;

namespace MoreMountains.CorgiEngine
{
    public class WallclingingChildSet : MonoBehaviour
    {
        public bool _CanWallClingToThis = false;
        /// <summary>
        /// Range only bounds the Inspector slider to 0–2; values assigned from code are not
        /// clamped.
        /// </summary>
        [Range(0, 2)] public float _WallClingingSlowFactor = 1;
        protected virtual void Awake()
        {
            // Enumerating a Transform visits direct children only, not grandchildren.
            foreach (Transform child in transform)
            {
                child.gameObject.AddComponent<WallClingingOverride>();
                // GetComponent returns the first WallClingingOverride on the child, so one that
                // was already there gets these values.
                child.GetComponent<WallClingingOverride>().CanWallClingToThis = _CanWallClingToThis;
                child.GetComponent<WallClingingOverride>().WallClingingSlowFactor = _WallClingingSlowFactor;
            }
        }
    }
}
