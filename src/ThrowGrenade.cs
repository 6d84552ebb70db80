/*
 * Spawns GrenadePrefab at this object's position and rotation, then gives it one impulse of
 * ThrowForce along jagha's forward axis; the prefab must have a Rigidbody.
 */
using UnityEngine;

public class ThrowGrenade : MonoBehaviour
{

	public GameObject GrenadePrefab;
	public Transform jagha;
	public float ThrowForce = 40f;

	void Start ()
	{
	}

	void Update ()
	{
	}
	public void throwgrenade()
	{
		GameObject grenadeInstance = Instantiate (GrenadePrefab, transform.position, transform.rotation);
		
		Rigidbody instanceRigidbody = grenadeInstance.GetComponent<Rigidbody>();
		instanceRigidbody.AddForce(jagha.forward * ThrowForce, ForceMode.Impulse);

	}
}
