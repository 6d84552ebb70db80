// Stand-ins for the asset-store code the scripts call: the standard third-person character, the mini-map icon and the weapon system's gun.
using UnityEngine;

public class ThirdPersonCharacter : MonoBehaviour
{
	public bool m_IsGrounded;
	public float m_GroundCheckDistance = 0.3f;

	/// <summary>
	/// crouch, jump and look are ignored in this stub; the Standard Assets character uses crouch
	/// and jump to resize its capsule and to leap.
	/// </summary>
	public void Move(Vector3 move, bool crouch, bool jump, Vector3 look)
	{
		if (move.magnitude > 1f) move.Normalize();
		Vector3 flat = new Vector3(move.x, 0f, move.z);
		if (flat.magnitude > 0.0001f) transform.rotation = Quaternion.LookRotation(flat);
		Animator animator = GetComponent<Animator>();
		if (animator != null) animator.SetFloat("Forward", move.magnitude);
		CheckGround();
	}

	void Update() { CheckGround(); }

	void CheckGround()
	{
		RaycastHit hit;
		m_IsGrounded = Physics.Raycast(transform.position + Vector3.up * 0.1f, Vector3.down, out hit, m_GroundCheckDistance);
	}
}

public class bl_MiniMapItem : MonoBehaviour
{
	public bool onMap = true;

	public void DestroyItem(bool immediate) { onMap = false; }
}

namespace HWRWeaponSystem
{
	public class GunHanddle : MonoBehaviour
	{
		public GameObject bulletPrefab;
		public Transform muzzle;

		public void Shoot_true()
		{
			Transform from = muzzle != null ? muzzle : transform;
			Instantiate(bulletPrefab, from.position, from.rotation);
		}
	}
}
