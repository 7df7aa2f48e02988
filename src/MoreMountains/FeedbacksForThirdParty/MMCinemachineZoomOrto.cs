using UnityEngine;
using Cinemachine;
using MoreMountains.Tools;
using MoreMountains.Feedbacks;
using MoreMountains.CorgiEngine;

namespace MoreMountains.FeedbacksForThirdParty
{
    /// <summary>
    /// This class allows you to ortho-zoom a Cinemachine virtual camera by calling Zoom events (via the ZoomCameraOrto feedback for example)
    /// Add this class to a Cinemachine Virtual camera and it'll handle ortho-zooming all by itself.
    /// </summary>
    [AddComponentMenu("More Mountains/Feedbacks/Shakers/Cinemachine/MMCinemachineZoomOrto")]
    [RequireComponent(typeof(CinemachineVirtualCamera))]
    public class MMCinemachineZoomOrto : MonoBehaviour
    {
        /// the shake channel, a number used to tell shakers to listen to what events
        public int Channel; 

        [Header("Transition Speed")]
        /// the animation curve to use when changing the focus zone
        public AnimationCurve ZoomCurve = new AnimationCurve(new Keyframe(0,0), new Keyframe(1,1));

        [Header("Test Zoom")]
        public MMCameraZoomModes TestMode;
        public float TestOrtoSize = 5f;
        public float TestTransitionDuration = 0.1f;
        public float TestDuration = 0.05f;
        [MMFInspectorButton("TestZoom")]
        public bool TestZoomButton;

        protected CinemachineVirtualCamera _virtualCamera;
        protected float _initialOrtoSize;
        protected MMCameraZoomModes _mode;
        protected bool _zooming;
        protected float _startOrtoSize;
        protected float _transitionDuration;
        protected float _duration;
        protected float _targetOrtoSize;
        protected float _delta;
        protected int _direction = 1;
        protected float _reachedDestinationTimestamp;
        protected bool _destinationReached;

        /// <summary>
        /// Gets the camera on init
        /// </summary>
        protected virtual void Awake()
        {
            _virtualCamera = this.gameObject.GetComponent<CinemachineVirtualCamera>();
            // Captured once on Awake; Unzoom mode and the return leg of a For zoom both ease back
            // to this size.
            _initialOrtoSize = _virtualCamera.m_Lens.OrthographicSize;
        }

        /// <summary>
        /// On Update we move our camera
        /// </summary>
        protected virtual void Update()
        {
            if (!_zooming)
            {
                return;
            }
                        
            // Exact float equality is reached because AnimationCurve clamps past its last key:
            // once _delta reaches 1, the default curve returns 1 and LerpUnclamped yields exactly
            // the target.
            if (_virtualCamera.m_Lens.OrthographicSize != _targetOrtoSize)
            {
                // Normalised progress through the transition; e.g. a 0.1 s transition at 0.02 s
                // per frame reaches 1 after 5 frames.
                _delta += Time.deltaTime / _transitionDuration;
                _virtualCamera.m_Lens.OrthographicSize = Mathf.LerpUnclamped(_startOrtoSize, _targetOrtoSize, ZoomCurve.Evaluate(_delta));
            }
            else
            {
                // Only the first frame at the target sets the timestamp, so the hold time is
                // measured from arrival, not from every later frame.
                if (!_destinationReached)
                {
                    _reachedDestinationTimestamp = Time.time;
                    _destinationReached = true;
                }                

                // For mode holds at the target for _duration, then turns round once. On the second
                // arrival _direction is -1, so the else branch ends the zoom.
                if (_mode == MMCameraZoomModes.For && _direction == 1)
                {
                    if (Time.time - _reachedDestinationTimestamp > _duration)
                    {
                        // The return leg restarts from 0 progress and reuses the same transition
                        // duration and curve.
                        _direction = -1;
                        _startOrtoSize = _targetOrtoSize;
                        _targetOrtoSize = _initialOrtoSize;
                        _delta = 0f;
                    }                    
                }
                else
                {
                    // To and Unzoom stop as soon as they arrive; For stops only after coming back
                    // to the initial size.
                    _zooming = false;
                }
            }
        }

        /// <summary>
        /// Zooms the camera.
        /// </summary>
        /// <param name="mode">A zoom mode : for a certain duration, to, or back to base.</param>
        /// <param name="newOrtoSize">The new ortho size in unit</param>
        /// <param name="transitionDuration">How long the transition lasts, in seconds</param>
        /// <param name="duration">How long to stay there</param>
        public virtual void Zoom(MMCameraZoomModes mode, float newOrtoSize, float transitionDuration, float duration)
        {
            // A request that arrives while a zoom is running is dropped, not queued.
            if (_zooming)
            {
                return;
            }

            _zooming = true;
            _delta = 0f;
            _mode = mode;
            // The zoom starts from the current lens size, so an Unzoom after a To eases from
            // wherever the camera is.
            _startOrtoSize = _virtualCamera.m_Lens.OrthographicSize;            
            _transitionDuration = transitionDuration;
            _duration = duration;
            _direction = 1;
            _destinationReached = false;
                        
            switch (mode)
            {
                case MMCameraZoomModes.For:
                    _targetOrtoSize = newOrtoSize;
                    break;

                case MMCameraZoomModes.To:
                    _targetOrtoSize = newOrtoSize;
                    break;

                // Unzoom ignores newOrtoSize.
                case MMCameraZoomModes.Unzoom:
                    _targetOrtoSize = _initialOrtoSize;
                    break;
            }
        }

        /// <summary>
        /// Called when testing ZoomButton in inspector. Zooms in test mode.
        /// </summary>
        protected virtual void TestZoom()
        {
            Zoom(TestMode, TestOrtoSize, TestTransitionDuration, TestDuration);
        }

        /// <summary>
        /// When a zoom event gets caught, we start our Zoom.
        /// </summary>
        /// <param name="mode">A zoom mode : for a certain duration, to, or back to base.</param>
        /// <param name="newOrtoSize">The new ortho size in unit</param>
        /// <param name="transitionDuration">How long the transition lasts, in seconds</param>
        /// <param name="duration">How long to stay there</param>
        /// <param name="channel">Channel.</param>
        public virtual void OnCameraZoomEvent(MMCameraZoomModes mode, float newOrtoSize, float transitionDuration, float duration, int channel)
        {
            // A channel of -1 on either side acts as a wildcard; e.g. with Channel 2, events on
            // channel 2 or -1 are accepted and events on channel 3 are ignored.
            if ((channel != Channel) && (channel != -1) && (Channel != -1))
            {
                return;
            }

            Zoom(mode, newOrtoSize, transitionDuration, duration);
        }

        /// <summary>
        /// OnEnable, we start listening to MMCameraZoomEvents
        /// </summary>
        protected virtual void OnEnable()
        {
            // Registration here is paired with Unregister in OnDisable, so a disabled camera
            // receives no zoom events.
            MMCameraZoomEvent.Register(OnCameraZoomEvent);
        }

        /// <summary>
        /// OnDisable we stop listening to MMCameraZoomEvents
        /// </summary>
        protected virtual void OnDisable()
        {
            MMCameraZoomEvent.Unregister(OnCameraZoomEvent);
        }        
    }
}
