using UnityEngine;

public class UnscaledParticles : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Below about zero timeScale, particles are advanced by real time so effects keep moving
		// during freezes.
		if(Time.timeScale < 0.01f)
		{
			GetComponent<ParticleSystem>().Simulate(Time.unscaledDeltaTime, true, false);
		}
	}
}
