using UnityEngine;
using MoreMountains.CorgiEngine;
using MoreMountains.Tools;

/// <summary>
/// Moves this object by a scaled part of the main camera's movement since the last step. It needs a
/// ParallaxCamera on Camera.main.
/// </summary>
public class ClunkyParallax : MonoBehaviour
{
	/// The list of possible update modes : Update, LateUpdate, FixedUpdate
	public enum UpdateModes { Update, LateUpdate, FixedUpdate }
    
	[MMInformation("This component will make this GameObject move in parallax (when the camera moves) if the camera's CameraController component has been set to move parallax elements. Here you can determine the relative horizontal and vertical speed, and in which direction the element should move.",MMInformationAttribute.InformationType.Info,false)]
	[Header("Behaviour")]
	/// the selected update mode for this parallax (Update, LateUpdate or FixedUpdate)
	public ClunkyParallax.UpdateModes UpdateMode = ClunkyParallax.UpdateModes.LateUpdate;

	/// the horizontal speed multiplier
	public float HorizontalSpeed;
	/// the vertical speed multiplier
	public float VerticalSpeed;
	/// if this is true, the parallax will move in the opposite direction than the camera
	public bool MoveInOppositeDirection = true;

	protected Vector3 _previousCameraPosition;
	protected bool _previousMoveParallax;
	protected ParallaxCamera _parallaxCamera;
	protected Camera _camera;
	protected Transform _cameraTransform;
	protected Vector3 _difference;
	protected Vector3 _speed;

	/// <summary>
	/// Gets the camera's state machine.
	/// </summary>
	protected virtual void OnEnable()
	{
		// With no main camera at enable, _parallaxCamera stays null and the object never moves
		// until it is enabled again.
		if (Camera.main == null)
			return;
		_camera = Camera.main;
		if (_camera != null)
		{
			_parallaxCamera = _camera.GetComponent<ParallaxCamera>();
			_cameraTransform = _camera.transform;
			_previousCameraPosition = _cameraTransform.position;
		}
	}

	/// <summary>
	/// Only the callback matching UpdateMode applies parallax. FixedUpdate may run zero or several
	/// times in one frame.
	/// </summary>
	protected virtual void FixedUpdate()
	{
		if (UpdateMode == UpdateModes.FixedUpdate)
		{
			ProcessParallax();
		}
	}

	protected virtual void Update()
	{
		if (UpdateMode == UpdateModes.Update)
		{
			ProcessParallax();
		}
	}

	protected virtual void LateUpdate()
	{
		if (UpdateMode == UpdateModes.LateUpdate)
		{
			ProcessParallax();
		}
	}

	/// <summary>
	/// Applies the parallax on this object, based on the settings.
	/// </summary>
	protected virtual void ProcessParallax()
	{
		if (_parallaxCamera == null)
		{
			return;
		}
		// In play mode the object moves whether or not MoveParallax is set. Outside play mode it
		// moves only while MoveParallax is set.
		if (!Application.isPlaying && !_parallaxCamera.MoveParallax)
		{
			return;
		}
		// When MoveParallax turns on, the baseline resets, so camera movement made while it was
		// off is not applied as one jump.
		if (_parallaxCamera.MoveParallax && !_previousMoveParallax)
		{
			_previousCameraPosition = _cameraTransform.position;
		}
		_previousMoveParallax = _parallaxCamera.MoveParallax;
		_speed.x = HorizontalSpeed;
		_speed.y = VerticalSpeed;
		// Zero z speed keeps depth fixed whatever the camera's z does.
		_speed.z = 0;
		_difference = _cameraTransform.position - _previousCameraPosition;
		float oppositeDirectionMultiplier = MoveInOppositeDirection ? -1f : 1f;
		// Example: the camera moves +10 in x with HorizontalSpeed 0.5 and the opposite direction
		// set, so the object moves -5 in x.
		transform.position += Vector3.Scale(_difference, _speed) * oppositeDirectionMultiplier;
		// Resetting the baseline every step means each step applies only the movement since the
		// previous one.
		_previousCameraPosition = _cameraTransform.position;
	}
}
