using UnityEngine;

namespace SciFiArsenal {
	//Dim the light from scripting
	public class SciFiLightFade : MonoBehaviour {

		//Seconds to dim the light
		[Header("Seconds to dim the light")]
		public float life = 0.2f; 

		private Light li; 
		private float initIntensity; 
		public bool killAfterLife = true; 

		// Use this for initialization
		void Start () {
			//gets the lignt on the object this script is on
			if(gameObject.GetComponent<Light>()){
				li = gameObject.GetComponent<Light>();
				initIntensity = li.intensity;
			}else{
				print("No light object found on " + gameObject.name);
			}
		}

		// Update is called once per frame
		void Update () {
			if(gameObject.GetComponent<Light>()){
				// Each frame removes a fixed share of the starting intensity, so the light reaches
				// zero after about life seconds; e.g. intensity 2 with life 0.2 drops 10 per
				// second.
				li.intensity -= initIntensity * (Time.deltaTime / life);
				
				//removes the light when the intensity goes close to zero
				if(killAfterLife==true && li.intensity <=0){
					// Destroys the whole GameObject, not just the Light component.
					Destroy(gameObject);
				}
			}
		}
	}

}
