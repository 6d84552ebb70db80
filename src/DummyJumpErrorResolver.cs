using UnityEngine;

public class DummyJumpErrorResolver : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

	/// <summary>
	/// Does nothing. A call to jump_effect on this object has no effect.
	/// </summary>
	public void jump_effect(){

	}
}
