/*
 * Each frame after updates, turns this object to face along the line from the main camera to it,
 * optionally flattened to horizontal. It can also clamp its distance from the camera to a range
 * scaled by field of view. Failing that, it can pull it toward the camera by a fixed amount
 * measured from its stored local position, which OnDisable restores.
 */
using UnityEngine;

/// <summary>
/// Simple script to keep a gameobject facing the same direction as some other
/// object, usually a camera.
/// </summary>
public class FaceCamera : MonoBehaviour {
	public bool maintainY;
	public bool enforceDistance;
	public float minDistance = 1f;
	public float maxDistance = 1f;
	public float nudgeForwardAmount;
	protected bool nudged;
	protected Vector3 startLoc;

	void Awake() {
		startLoc = transform.localPosition;
	}

	void OnEnable() {
		nudged = false;
	}

	void OnDisable() {
		transform.localPosition = startLoc;
	}


	void LateUpdate()
	{
		if(Camera.main == null)
		{
			return;
		}
		// Turn away from the camera direction
		Vector3 awayFromCamera = transform.position - Camera.main.transform.position;

		if (maintainY)
		{
			awayFromCamera.y = 0;
		}

		if (enforceDistance) {
			float fov = Camera.main.fieldOfView;
			// Ranges are tuned for a 45-degree field of view: at 90 degrees a minDistance of 2
			// becomes 1.
			float curMinDist = minDistance * 45f/fov;
			float curMaxDist = maxDistance * 45f/fov;
			float sqrMagnitude = awayFromCamera.magnitude;
			if (sqrMagnitude < curMinDist) {
				awayFromCamera *= curMinDist/sqrMagnitude;
				transform.position = Camera.main.transform.position + awayFromCamera;
			} else if (sqrMagnitude > curMaxDist) {
				awayFromCamera *= curMaxDist/sqrMagnitude;
				transform.position = Camera.main.transform.position + awayFromCamera;
			}
		} else if (nudgeForwardAmount != 0f) {
			if (!nudged) {
				nudged = true;
				startLoc = transform.localPosition;
			}
			awayFromCamera = awayFromCamera.normalized * nudgeForwardAmount;
			// Resetting from startLoc each frame keeps the nudge from adding up.
			transform.localPosition = startLoc;
			transform.position -= awayFromCamera;
		}

		transform.rotation = Quaternion.LookRotation(awayFromCamera, Camera.main.transform.up);
	}
}
