using UnityEngine;

/// <summary>
/// Hands the joystick the active "Player", the body it moves.
/// </summary>
public class JoystickEvent : MonoBehaviour {

	public GameObject character;

	void Start () {
		AssignCharacter ();
	}

	public void AssignCharacter () {
		character = GameObject.FindGameObjectWithTag ("Player");
	}
}
