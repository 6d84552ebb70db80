/*
 * Pulls the left hand of this object's Animator toward targetObject's position and rotation during
 * the IK pass, blended by two weights.
 */
using UnityEngine;

public class IKSystem : MonoBehaviour {
	private Animator animator;
	public Transform targetObject;
	public float weightForPosition;
	public float weightForRotation;

	// Use this for initialization
	void Start () {
		// OnAnimatorIK uses this cached Animator, so an Animator must sit on the same GameObject.
		animator = GetComponent<Animator> ();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Each weight blends from the animated pose at 0 to the target at 1.
	/// </summary>
	private void OnAnimatorIK () {
		animator.SetIKPositionWeight (AvatarIKGoal.LeftHand, weightForPosition);
		animator.SetIKPosition (AvatarIKGoal.LeftHand, targetObject.position);

		animator.SetIKRotationWeight (AvatarIKGoal.LeftHand, weightForRotation);
		animator.SetIKRotation (AvatarIKGoal.LeftHand, targetObject.rotation);
	}
}
