/*
 * Produces a second steering value, Controlsvertical.SteeringEular, with touch areas split into
 * lower and upper screen halves. Buttons, touches and arrow keys set one of two direction flags.
 * Each Update the held flag moves the value by 0.1 toward -1 or +1, and any release zeroes it. The
 * lower half, left button and left arrow drive it down; the upper half, right button and right
 * arrow drive it up.
 */
using UnityEngine;

public class Controlsvertical : MonoBehaviour {

	Rect LeftRect;
	Rect RightRect;
	float Steeringtemp;
	bool left;
	bool right;
	/// <summary>
	/// Static and shared by all instances; it is separate from the field of the same name in
	/// Controlshorizontal.
	/// </summary>
	public static float SteeringEular;
	// Use this for initialization
	void Start () {
		SteeringEular = 0f;
		LeftRect = new Rect(0, Screen.height / 2, Screen.width, Screen.height / 2); // touch areas: the screen's lower and upper halves
		RightRect = new Rect(0, 0, Screen.width, Screen.height / 2);
	}
	public void OnBtnLeftPress()
	{
		right = true;
		left = false;
	}
	public void OnBtnRightPress()
	{
		left = true;
		right = false;
	}

	public void OnBtnLeftRelease()
	{
		right = false;
		Steeringtemp = 0f;
		SteeringEular = 0f;
	}
	public void OnBtnRightRelease()
	{
		left = false;
		Steeringtemp = 0f;
		SteeringEular = 0f;
	}
	void Update () {
		for (int i = 0; i < Input.touchCount; i++) {
			Touch touchTemp = Input.GetTouch (i);
			// Construct a Vector3 from the x and y coords in pixel
			Vector3 touchPos = new Vector3 (touchTemp.position.x, Screen.height-touchTemp.position.y);

			// Here the y flip matters: a touch whose raw y is below half the screen height lands
			// in LeftRect.
			if (touchTemp.phase == TouchPhase.Began) {

				// The two checks are separate ifs, but the halves do not overlap, so at most one
				// matches.
				if(LeftRect.Contains (touchPos))
				{
					right = true;
					left = false;
				}if(RightRect.Contains (touchPos))
				{
					left = true;
					right = false;
				}}

			if (touchTemp.phase == TouchPhase.Ended) {
				if(LeftRect.Contains (touchPos))
				{
					right = false;
					Steeringtemp = 0f;
					SteeringEular = 0f;
				}
				if(RightRect.Contains (touchPos))
				{
					left = false;
					Steeringtemp = 0f;
					SteeringEular = 0f;
				}
			}


		}
		// For example, holding the upper side from 0 gives 0.1, 0.2 and so on, near 1 after about
		// ten frames; the pace is per frame, not per second.
		if (left && Steeringtemp <= 1f) {
			Steeringtemp += 0.1f;
			SteeringEular = Steeringtemp;
		}
		if (right && Steeringtemp > -1f) {
			Steeringtemp -= 0.1f;
			SteeringEular = Steeringtemp;
		}


		if (Input.GetKeyDown (KeyCode.LeftArrow)) {
			right = true;
			left = false;
		}
		// A key release zeroes the value at once, the same as a button or touch release.
		if (Input.GetKeyUp (KeyCode.LeftArrow)) {
			right = false;
			Steeringtemp = 0f;
			SteeringEular = 0f;
		}if (Input.GetKeyDown (KeyCode.RightArrow)) {
			left = true;
			right = false;
		}
		if (Input.GetKeyUp (KeyCode.RightArrow)) {
			left = false;
			Steeringtemp = 0f;
			SteeringEular = 0f;
		}
	}

	void OnGUI()
	{
	}
}
