/*
 * Wrecks a car on request. It turns off navigation, shoves the car along the hitter's forward
 * direction and attaches fire. After three seconds it attaches an explosion and removes the car
 * five seconds later.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.AI;

public class CarDestruction : MonoBehaviour {

	public GameObject Explosion;
	public GameObject Fire;
	public bool isDestroyed;

	// Use this for initialization
	void Start () {
		this.isDestroyed = false;
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Receives the object that hit the car; a force of 10000 along that object's forward vector
	/// goes to this car's Rigidbody, which must exist.
	/// </summary>
	public void Destroy (GameObject hittingObject)
	{
		this.isDestroyed = true;
		if (GetComponent <NavMeshMovement> () != null)
		{
			GetComponent <NavMeshAgent> ().enabled = false;
		}
		gameObject.GetComponent<Rigidbody>().AddForce(hittingObject.transform.forward * 10000);
		GameObject FireParticle = Instantiate (Fire, transform.position, transform.rotation);
		FireParticle.transform.parent = gameObject.transform;
		StartCoroutine ("ExplosionDelay");
	}

	IEnumerator ExplosionDelay ()
	{
		yield return new WaitForSeconds (3f);
		GameObject explosion = Instantiate (this.Explosion, this.gameObject.transform.position, this.gameObject.transform.rotation);
		explosion.transform.parent = this.gameObject.transform;
		// The two-argument call resolves to Unity's Object.Destroy, not this class's one-argument
		// Destroy, so the car is gone about eight seconds after the hit.
		Destroy (this.gameObject, 5.0f);
	}
}
