using UnityEngine;

/// <summary>
/// Rotates this object each frame on the enabled axes using unscaled time, so it keeps turning
/// while the game is paused by timeScale 0.
/// </summary>
public class ObjectRotation : MonoBehaviour {

	public float speed;
	public bool x;
	public bool y;
	public bool z;
	public bool canMove = true;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(canMove)
		{
			if(x)
			{
				transform.Rotate(speed * Time.unscaledDeltaTime, 0, 0);
			}
			if(y)
			{
				transform.Rotate(0, speed * Time.unscaledDeltaTime, 0);
			}
			if(z)
			{
				transform.Rotate(0, 0, speed * Time.unscaledDeltaTime);
			}	
		}
	}
}
