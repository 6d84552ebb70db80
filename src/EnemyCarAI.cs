/*
 * Steers an enemy car toward its target with a NavMeshAgent; once within attack range it halts the
 * car, notifies the GameManager's FightingSystem, activates the police officers and freezes child
 * ObjectRotation movement.
 */
using UnityEngine;
using UnityEngine.AI;

public class EnemyCarAI : MonoBehaviour
{
    public Transform target;
    public float attackRange;
    private NavMeshAgent agent;
    public GameObject[] policeOfficers;
    public bool isStopped;
    void Start()
    {
        agent = GetComponent<NavMeshAgent>();
    }

    void Update()
    {
        // The destination is reset every frame so the agent follows a moving target.
        agent.SetDestination(target.position);
        var distance = Vector3.Distance(target.position, transform.position);

        // The check is inclusive: with attackRange 10, a distance of exactly 10 already stops the
        // car.
        if (distance <= attackRange)
        {
            Chase(false);
        }
    }

    void Chase(bool value)
    {
        if (value)
        {
            agent.Resume();

        }
        else
        {
            agent.Stop();
            GameObject.Find("GameManager").GetComponent<FightingSystem>().UpdateEnemies();
            isStopped = true;
            foreach (var item in policeOfficers)
            {
                item.SetActive(true);
            }
            var movementScripts = transform.GetComponentsInChildren<ObjectRotation>();
            foreach (var item in movementScripts)
            {
                item.canMove = false;
            }
        }
    }

    public void UpdateTarget()
    {
        // Retargets to an object tagged Player, found by tag search.
        target = GameObject.FindGameObjectWithTag("Player").transform;
    }
}
