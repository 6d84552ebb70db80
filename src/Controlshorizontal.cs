/*
 * Turns held input into a steering value in the static SteeringEular. Touches on the screen
 * halves, UI button callbacks and arrow keys each set one of two direction flags. Each frame the
 * held flag moves the value by 0.1 toward -1 or +1, and any release resets it to 0. The left half,
 * left button and left arrow set the right flag, which drives the value down.
 */
using UnityEngine;

public class Controlshorizontal : MonoBehaviour {

	Rect LeftRect;
	Rect RightRect;
	float Steeringtemp;
	bool left;
	bool right;
	/// <summary>
	/// Static, so every instance and reader shares one value; Start resets it to 0.
	/// </summary>
	public static float SteeringEular;
	// Use this for initialization
	void Start () {
		SteeringEular = 0f;
		LeftRect = new Rect(0, 0, Screen.width / 2, Screen.height); // touch areas: the screen's left and right halves
		RightRect = new Rect(Screen.width / 2, 0, Screen.width / 2, Screen.height);
	}
	
	/// <summary>
	/// Setting one direction clears the other, so these handlers never leave both flags set.
	/// </summary>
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

			// Touch y counts from the bottom and is flipped above to match the Rect's top origin,
			// but for these side-by-side halves only x decides which one matches.
			if (touchTemp.phase == TouchPhase.Began) {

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
				// Lifting a finger clears only the flag of the half it ends in, even if the touch
				// began in the other half.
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
		// For example, holding right from 0 gives 0.1, 0.2 and so on, near 1 after about ten
		// frames. Steps happen per Update, so the ramp time depends on frame rate.
		if (left && Steeringtemp <= 1f) {
			Steeringtemp += 0.1f;
			SteeringEular = Steeringtemp;
		}if (right && Steeringtemp > -1f) {
			Steeringtemp -= 0.1f;
			SteeringEular = Steeringtemp;
		}


		if (Input.GetKeyDown (KeyCode.LeftArrow)) {
			right = true;
			left = false;
		}
		// Releasing a key drops steering straight to 0 instead of ramping it down.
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
