using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// While enabled, walks the NavMeshAgent from one patrol point to the next, looping.
/// </summary>
public class NavMeshMovement : MonoBehaviour {

	public Transform[] points;
	private int destPoint;
	private NavMeshAgent agent;

	void OnEnable () {
		agent = GetComponent<NavMeshAgent> ();
		if (agent && points.Length > 0) {
			agent.Resume ();
			agent.SetDestination (points [destPoint].position);
		}
	}

	void Update () {
		if (agent && agent.enabled && points.Length > 0 && agent.remainingDistance <= agent.stoppingDistance + 0.1f) {
			destPoint = (destPoint + 1) % points.Length;
			agent.SetDestination (points [destPoint].position);
		}
	}
}
