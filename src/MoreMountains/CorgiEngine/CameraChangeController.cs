/*
 * Switches which of two Cinemachine virtual cameras is live by swapping their priorities. GoingIn
 * makes NewCamera win and GoingOut hands control back to PrevCamera. Both set the brain's default
 * blend to an ease-in-out lasting BlendSpeed. Start caches each camera's base component, so
 * neither method may be called before Start has run.
 */
using Cinemachine;
using MoreMountains.Tools;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace MoreMountains.CorgiEngine {
    public class CameraChangeController : MonoBehaviour
    {
        public CinemachineBrain cinemaBrain;
        public CinemachineVirtualCamera PrevCamera;
        public CinemachineVirtualCamera NewCamera;
        /// <summary>
        /// Passed as the blend's duration in seconds, so larger values give slower transitions; 1
        /// means a one-second ease-in-out.
        /// </summary>
        public float BlendSpeed = 1f;

        public bool UnfollowPlayer;
        public bool FollowDummy;
        public GameObject DummyPlayer;

        protected CinemachineVirtualCameraBase PrevVCamBase;
        protected CinemachineVirtualCameraBase NewVCamBase;

        private void Start()
        {
            PrevVCamBase = PrevCamera.gameObject.GetComponent<CinemachineVirtualCameraBase>();
            NewVCamBase = NewCamera.gameObject.GetComponent<CinemachineVirtualCameraBase>();
        }

        public virtual void GoingIn()
        {
            PrevVCamBase.Priority = 0;
            NewVCamBase.Priority = 10;
            cinemaBrain.m_DefaultBlend = new CinemachineBlendDefinition(CinemachineBlendDefinition.Style.EaseInOut, BlendSpeed);
            if (UnfollowPlayer)
            {
                NewCamera.m_Follow = null;
            }
            // Checked after UnfollowPlayer, so when both flags are set the camera ends up
            // following DummyPlayer.
            if (FollowDummy)
            {
                NewCamera.m_Follow = DummyPlayer.transform;
            }
        }

        public virtual void GoingOut()
        {
            NewVCamBase.Priority = 0;
            PrevVCamBase.Priority = 10;
            cinemaBrain.m_DefaultBlend = new CinemachineBlendDefinition(CinemachineBlendDefinition.Style.EaseInOut, BlendSpeed);
            // Only PrevCamera's target is restored, to the first player's camera target; NewCamera
            // keeps whatever follow target GoingIn left it.
            PrevCamera.m_Follow = LevelManager.Instance.Players[0].CameraTarget.transform;
        }
    }
}
