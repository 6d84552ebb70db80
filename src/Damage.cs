using UnityEngine;

/// <summary>
/// On a hand, foot or shot: hurts what it touches while its owner sends damage, and keeps the last
/// object hurt; a police car it touches is destroyed, pushed along the hitter's forward.
/// </summary>
public class Damage : MonoBehaviour {

	public float damage = 10f;
	public string source = "hand";
	[HideInInspector]
	public GameObject collidedObject;

	void OnTriggerEnter (Collider other) {
		CarDestruction car = other.GetComponent<CarDestruction> ();
		if (car != null && !car.isDestroyed && other.transform.root != transform.root && CanSendDamage ()) {
			car.Destroy (transform.root.gameObject);
		}
		HealthManager health = other.GetComponent<HealthManager> ();
		if (health == null || other.transform.root == transform.root || !CanSendDamage ()) {
			return;
		}
		collidedObject = other.gameObject;
		health.ApplyDamage (damage, source);
	}

	bool CanSendDamage () {
		AnimationEvents events = GetComponentInParent<AnimationEvents> ();
		if (events != null) {
			return events.canSendDamage;
		}
		EnemyAI enemy = GetComponentInParent<EnemyAI> ();
		return enemy == null || enemy.canSendDamage;
	}
}
