using System.Collections;
using Cinemachine;
using MoreMountains.Tools;
using UnityEngine;

namespace MoreMountains.CorgiEngine
{
    public class ZoomZone : MonoBehaviour
    {
        public bool enableZoomZone = true;
        [SpaceAttribute(5), Header("Settings")]
        public float initialZoom;
        public float finalZoom;
        public float zoomSpeed;

        [Header("Change Target Settings")]
        public bool changeCameraTarget;
        [MMCondition("changeCameraTarget", true),MMReadOnly]
        public Transform playerTarget;
        [MMCondition("changeCameraTarget", true)]
        public Transform newTarget;
        [MMReadOnly]
        public float lerpTime;
        [MMCondition("changeCameraTarget", true)]
        public float targetChangeDelay = 2f;

        protected CinemachineVirtualCamera vcam;
        protected bool zoomOut;

        public void Start()
        {
            // Needs an object tagged "Player" when Start runs. FindWithTag returns null otherwise,
            // and reading .transform then throws.
            playerTarget = GameObject.FindWithTag("Player").transform;
            vcam = gameObject.GetComponent<CinemachineVirtualCamera>();
        }
        public virtual void ZoomIn()
        {
            if (!enableZoomZone)
                return;
            
            // ZoomIn and ZoomOut advance lerpTime, one step per call, so they are meant to run
            // every frame; it restarts, dropping the other direction's pending follow change, when the
            // direction changes. With zoomSpeed 0.5 a full blend takes 2 seconds.
            if (zoomOut) { zoomOut = false; lerpTime = 0f; StopAllCoroutines(); }
            if (lerpTime < 1f)
            {
                lerpTime += Time.deltaTime * zoomSpeed;
                // Mathf.Lerp clamps t to [0, 1], so an overshooting lerpTime still yields exactly
                // finalZoom.
                vcam.m_Lens.OrthographicSize = Mathf.Lerp(initialZoom, finalZoom, lerpTime);
                // The blend moves the camera itself, following nothing meanwhile, and keeps its depth;
                // the player and the targets stay where they are.
                vcam.m_Follow = null;
                vcam.transform.position = (Vector3)Vector2.Lerp(playerTarget.position, newTarget.position, lerpTime) + Vector3.forward * vcam.transform.position.z;
            }
            StartCoroutine(FollowNewTargetDelay());
        }

        public virtual void ZoomOut()
        {
            if (!enableZoomZone)
                return;
            
            if (!zoomOut) { zoomOut = true; lerpTime = 0f; StopAllCoroutines(); }
            if (lerpTime < 1f)
            {
                lerpTime += Time.deltaTime * zoomSpeed;
                vcam.m_Lens.OrthographicSize = Mathf.Lerp(finalZoom,initialZoom , lerpTime);
                vcam.m_Follow = null;
                vcam.transform.position = (Vector3)Vector2.Lerp(newTarget.position, playerTarget.position, lerpTime) + Vector3.forward * vcam.transform.position.z;
            }
            StartCoroutine(FollowPlayerDelay());
        }

        public IEnumerator FollowNewTargetDelay()
        {
            // Realtime wait ignores Time.timeScale, so the swap still happens while paused.
            // zoomSpeed doubles as the delay in seconds here.
            yield return new WaitForSecondsRealtime(zoomSpeed);
            vcam.m_Follow = newTarget;
        }
        
        public IEnumerator FollowPlayerDelay()
        {
            yield return new WaitForSecondsRealtime(zoomSpeed);
            vcam.m_Follow = playerTarget;
        }
    }
}
