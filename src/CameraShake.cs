/*
 * Jitters a transform's local position randomly within a sphere of radius shakeAmount while
 * shakeDuration stays positive, then puts it back where it was when the component was enabled.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour {

	public Transform camTransform;

	public float shakeDuration = 1f;

	public float shakeAmount = 0.2f;
	public float decreaseFactor = 1.0f;

	Vector3 originalPos;

	void Awake ()
	{
		if (camTransform == null)
		{
			camTransform = GetComponent (typeof (Transform)) as Transform;
		}
	}

	void OnEnable ()
	{
		originalPos = camTransform.localPosition;
	}

	void Update ()
	{
		if (this.shakeDuration > 0) {
			camTransform.localPosition = originalPos + Random.insideUnitSphere * shakeAmount;
			// For example, a duration of 1 with decreaseFactor 2 shakes for about 0.5 s. Setting
			// shakeDuration above 0 again starts a new shake.
			this.shakeDuration -= Time.deltaTime * decreaseFactor;
		}
		else
		{
			this.shakeDuration = 0f;
			camTransform.localPosition = originalPos;
		}
	}

}
