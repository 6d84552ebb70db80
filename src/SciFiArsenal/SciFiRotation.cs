using UnityEngine;

namespace SciFiArsenal {
	//Total object rotation from scripting
	public class SciFiRotation : MonoBehaviour {
		[Header("Rotate axises by degrees per second")]
		public Vector3 rotateVector = Vector3.zero;
		public enum spaceEnum { Local, World };
		public spaceEnum rotateSpace;
		
		// Use this for initialization
		void Start () {
	
		}
		
		// Update is called once per frame
		void Update () {
			//rotates local space
			if(rotateSpace == spaceEnum.Local){
				// rotateVector is in degrees per second. Scaling by deltaTime keeps the spin rate
				// the same at any frame rate.
				transform.Rotate(rotateVector*Time.deltaTime);
			}
			//rotates world space
			if(rotateSpace == spaceEnum.World){
				// Same rate, but around world axes, so a rotated parent does not tilt the spin
				// axis.
				transform.Rotate(rotateVector*Time.deltaTime, Space.World);
			}
		}
	}

}
