using UnityEngine;

public class RagdollEffect : MonoBehaviour {

	/// <summary>
	/// Filled in Start from every child Rigidbody, which includes this object's own body.
	/// </summary>
	public Rigidbody[] RigidBodies;

	void Awake()
	{

	}

	// Use this for initialization
	void Start () {

		RigidBodies= GetComponentsInChildren<Rigidbody>();
		RagdollStatus(false);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// True turns on the ragdoll: the animator and capsule turn off and the child bodies become
	/// physical. False gives the reverse, with the animator in control.
	/// </summary>
	public void RagdollStatus(bool value)
	{
		GetComponent<CapsuleCollider>().enabled = !value;
		GetComponent<Animator>().enabled = !value;
		foreach(Rigidbody x in RigidBodies)
		{
			x.isKinematic = !value;
		}
		// Set after the loop, which also reaches it, so the own body stays kinematic while ragdolling.
		GetComponent<Rigidbody>().isKinematic = value;
	}
}
