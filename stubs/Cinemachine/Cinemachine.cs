// Stand-in for Cinemachine, not that library. A virtual camera follows its target; the brain puts its
// Camera where the live virtual camera (enabled, highest Priority) is, with that camera's lens size.
using UnityEngine;

namespace Cinemachine
{
    public struct LensSettings
    {
        public float OrthographicSize;
    }

    public struct CinemachineBlendDefinition
    {
        public enum Style { EaseInOut }

        public Style m_Style;
        public float m_Time;

        public CinemachineBlendDefinition(Style style, float time)
        {
            m_Style = style;
            m_Time = time;
        }
    }

    public abstract class CinemachineVirtualCameraBase : MonoBehaviour
    {
        public int m_Priority = 10;

        public int Priority
        {
            get => m_Priority;
            set => m_Priority = value;
        }
    }

    public class CinemachineVirtualCamera : CinemachineVirtualCameraBase
    {
        public LensSettings m_Lens = new LensSettings { OrthographicSize = 5f };
        public Transform m_Follow;

        protected virtual void LateUpdate()
        {
            if (m_Follow == null) return;
            var target = m_Follow.position;
            transform.position = new Vector3(target.x, target.y, transform.position.z);
        }
    }

    public class CinemachineBrain : MonoBehaviour
    {
        public CinemachineBlendDefinition m_DefaultBlend = new CinemachineBlendDefinition(CinemachineBlendDefinition.Style.EaseInOut, 2f);

        public CinemachineVirtualCameraBase ActiveVirtualCamera
        {
            get
            {
                CinemachineVirtualCameraBase best = null;
                foreach (var vcam in FindObjectsOfType<CinemachineVirtualCameraBase>())
                {
                    if (vcam != null && vcam.isActiveAndEnabled && (best == null || vcam.Priority > best.Priority)) best = vcam;
                }
                return best;
            }
        }

        protected virtual void LateUpdate()
        {
            var live = ActiveVirtualCamera;
            if (live == null) return;
            // The brain snaps to the live camera's position, not its rotation, every frame and
            // never reads m_DefaultBlend. Cinemachine instead blends between cameras over that
            // blend's time.
            transform.position = live.transform.position;
            var camera = GetComponent<Camera>();
            if (camera != null && live is CinemachineVirtualCamera vcam) camera.orthographicSize = vcam.m_Lens.OrthographicSize;
        }
    }
}
