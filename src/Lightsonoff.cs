using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Lightsonoff : MonoBehaviour {

    public GameObject light;
    bool lightsRunning;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
        // A new coroutine starts once the last one has ended: on for 3 s, then off for a frame.
        if (!lightsRunning)
            StartCoroutine(lights_on());
	}

    public IEnumerator lights_on()
    {


        lightsRunning = true;
        light.SetActive(true);


        yield return new WaitForSeconds(3.0f);

        light.SetActive(false);
        lightsRunning = false;

    }
}
