/*
 * Resolves a projectile's single hit. Each physics step sets the player damage from transformation
 * state and level. A forward raycast or a physics collision, whichever comes first, then sends
 * ApplyDamage to a Player or Enemy target and destroys the bullet.
 */
using UnityEngine;

public class BulletScript : MonoBehaviour {

	public GameObject hitParticles;
	public bool selfDestruct = true;
	/// <summary>
	/// Set by the first hit from either path, so the raycast and OnCollisionEnter never both apply
	/// damage.
	/// </summary>
	private bool fireHit;
	public float palyerDamage;
	public float enemyDamage;

	[HideInInspector]
	public GameObject fireSource;
	public float rayLength;
	public LayerMask layerMask;

	// Use this for initialization
	void Start () {
	}

	/// <summary>
	/// When not transformed the damage is 10. When transformed it is 5 on levels 1 to 10 and 8 on
	/// levels 11 to 20; on any other level it keeps its last value.
	/// </summary>
	void DamageUpdate ()
	{
		if (!RobotTransformation.isTransformed)
		{
			this.palyerDamage = 10;
		}
		if (RobotTransformation.isTransformed)
		{
			if (LevelSelection.LevelSelect >= 1 && LevelSelection.LevelSelect <= 10)
			{
				this.palyerDamage = 5;
			}
			else if (LevelSelection.LevelSelect >= 11 && LevelSelection.LevelSelect <= 20)
			{
				this.palyerDamage = 8;
			}
		}
	}

	void FixedUpdate () {
		DamageUpdate ();
		RaycastHit hit;
		// The ray reaches rayLength ahead of the bullet, so a hit can register before the
		// colliders actually touch.
		if (!this.fireHit && Physics.Raycast (transform.position, transform.forward, out hit, this.rayLength)) {
			this.fireHit = true;
			// Objects named HitCollider are skipped even when tagged Player; they take no damage,
			// but the bullet is still destroyed below.
			if (hit.transform.tag == "Player" && hit.transform.gameObject.name != "HitCollider") {
				Debug.Log ("bULLET GOT HIT with " + hit.transform.name);
				if (hit.collider.gameObject.GetComponent <Animator> ()) {
					hit.collider.gameObject.GetComponent <Animator> ().SetTrigger ("hitReactTrig");
					hit.collider.gameObject.GetComponent <Animator> ().SetInteger ("hitReaction", 2);
				}
				GameObject hitP = Instantiate (this.hitParticles, hit.point, Quaternion.identity);
				Destroy (hitP, 3.0f);
				// With RequireReceiver, Unity logs an error when the target has no ApplyDamage
				// method.
				hit.transform.gameObject.SendMessage ("ApplyDamage", this.palyerDamage, SendMessageOptions.RequireReceiver);
			}
			else if (hit.transform.tag == "Enemy")
			{
				hit.transform.gameObject.SendMessage ("ApplyDamage", this.enemyDamage, SendMessageOptions.RequireReceiver);
			}
			// Runs for every hit, so the bullet also disappears on untagged objects.
			Destroy (this.gameObject);
		}
		Debug.DrawRay (transform.position, transform.forward * rayLength, Color.green);
	}

	void OnDrawGizmos ()
	{
	}

	void SelfDestruction ()
	{
		// Schedules removal five seconds later, for a bullet that never hits anything.
		Destroy (this.gameObject, 5.0f);
	}

	void OnCollisionEnter (Collision hit)
	{
		if (!this.fireHit) {
			this.fireHit = true;
			if (hit.transform.tag == "Player" && hit.transform.gameObject.name != "HitCollider")
			{
				Debug.Log ("bULLET GOT collided with" + hit.transform.name);
				if (hit.collider.gameObject.GetComponent <Animator> ())
				{
					hit.gameObject.GetComponent <Animator> ().SetTrigger ("hitReactTrig");
					hit.collider.gameObject.GetComponent <Animator> ().SetInteger ("hitReaction", 2);
				}
				// Particles spawn at the first contact point and are removed after three seconds.
				GameObject hitP = Instantiate (this.hitParticles, hit.contacts[0].point, Quaternion.identity);
				Destroy (hitP, 3.0f);
				hit.transform.gameObject.SendMessage ("ApplyDamage", this.palyerDamage, SendMessageOptions.RequireReceiver);
			}
			else if (hit.transform.tag == "Enemy")
			{
				hit.transform.gameObject.SendMessage ("ApplyDamage", this.enemyDamage, SendMessageOptions.RequireReceiver);
			}
			Destroy (this.gameObject);
		}
	}
}
