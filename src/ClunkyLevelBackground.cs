/*
 * Keeps a background pinned to the camera by copying the camera controller's x and y each
 * LateUpdate while keeping its own depth. Running in LateUpdate places this after the camera has
 * moved in the frame.
 */
using MoreMountains.CorgiEngine;
using UnityEngine;

public class ClunkyLevelBackground : MonoBehaviour
{
	public bool FollowCamera = true;
	public bool FollowCameraEditMode = true;
	protected CinemachineCameraController _cameraController;
	
	protected virtual void OnEnable()
	{
		_cameraController = FindObjectOfType<CinemachineCameraController>();
	}

	protected virtual void LateUpdate()
	{
		if (_cameraController == null)
		{
			return;
		}
		if (FollowCamera)
		{
			// Application.isEditor is also true in play mode inside the editor, so turning
			// FollowCameraEditMode off stops following there too.
			if (!FollowCameraEditMode && Application.isEditor)
			{
				return;
			}
			transform.position = 
				new Vector3(_cameraController.transform.position.x, _cameraController.transform.position.y,transform.position.z);
		}
	}
	
}
