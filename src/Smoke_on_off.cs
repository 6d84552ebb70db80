using UnityEngine;

public class Smoke_on_off : MonoBehaviour {
	public GameObject[] smoke;
	// Use this for initialization
	void Start () {
		// Toggles every smoke object every 3 seconds, starting at once.
		InvokeRepeating("FlashLabel", 0.0f,3f);
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void FlashLabel(){
		for (int i = 0; i < smoke.Length; i++) {
			if (smoke[i].activeSelf){
				smoke[i].SetActive(false);
			}
			else{
				smoke[i].SetActive(true);
			}
		}
		
	}
}
