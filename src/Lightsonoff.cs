using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Lightsonoff : MonoBehaviour {

    public GameObject light;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
        // A new coroutine starts every frame. Each one turns the light on, then off 3 s later.
        StartCoroutine(lights_on());
	}

    public IEnumerator lights_on()
    {


        light.SetActive(true);


        yield return new WaitForSeconds(3.0f);

        light.SetActive(false);

    }
}
