using UnityEngine;
using System.Collections;

public class TimeController : MonoBehaviour {

	public static float deltaTime;
	private static float _lastframetime;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Waits in real time, so it keeps counting when timeScale is 0. The outer loop runs only once.
	/// </summary>
	public static IEnumerator WaitForRealTime(float delay){
		while(true) {
			float pauseEndTime = Time.realtimeSinceStartup + delay;
			while (Time.realtimeSinceStartup < pauseEndTime){
				yield return 0; 
			}
			break;
		}
	}
}
