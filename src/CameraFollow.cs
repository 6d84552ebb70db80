/*
 * Keeps the camera behind and above the target with smoothing. Each LateUpdate it eases its yaw
 * toward the target's yaw plus `angle` and its height toward the target's height plus `height`. It
 * then places itself `distance` behind that eased yaw and looks at the target.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour {
	public Transform target;
	public bool topCamera;
	public int angle;

	private Vector3 rotationVector;
	public float distance = 6.4f;
	public float height = 1.4f;
	public float heightDamping = 2.0f;
	public float rotationDamping = 3.0f;

	public float zoomRatio = .5f;
	public float defaultFOV = 60f;
	
	void Start () {
	
	}

	void Update () {

	}


	/// <summary>
	/// LateUpdate runs after every Update, so the target has already moved this frame. Damping uses
	/// t = rate × deltaTime: at 60 fps and rotationDamping 3, t ≈ 0.05, so the camera closes about
	/// 5% of the remaining yaw gap per frame.
	/// </summary>
	void LateUpdate () {
		
		// `angle` offsets the follow direction in degrees: 0 keeps the camera behind the target
		// and 180 puts it in front.
		float wantedRotationAngle = target.eulerAngles.y + angle;
		float wantedHeight = target.position.y + height;
		
		float currentRotationAngle = transform.eulerAngles.y;
		float currentHeight = transform.position.y;
		
		// Damp the rotation around the y-axis
		currentRotationAngle = Mathf.LerpAngle (currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
		
		// Damp the height
		currentHeight = Mathf.Lerp (currentHeight, wantedHeight, heightDamping * Time.deltaTime);

		Quaternion currentRotation = Quaternion.Euler (0, currentRotationAngle, 0);

		// Set the position of the camera on the x-z plane to:
		// distance meters behind the target
		transform.position = target.position;
		// Rotating Vector3.forward by the yaw-only rotation and subtracting it moves the camera
		// `distance` units horizontally away from the target. The next line then replaces y with
		// the damped height.
		transform.position -= currentRotation * Vector3.forward * distance;
		
		// Set the height of the camera
		transform.position = new Vector3 (transform.position.x, currentHeight, transform.position.z);
		transform.LookAt (target);
	}
}
