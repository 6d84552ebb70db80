/*
 * When the Player enters this trigger, every enemy found at Start gets death mode 1 and zero
 * health, and HealthManager runs its death handling on its next Update.
 */
using UnityEngine;

public class DestroyEnemyOnColl : MonoBehaviour {

    GameObject[] police_enemy;
    // Use this for initialization
    void Start () {
        // The list is fixed at Start, so enemies that appear later are not included.
        police_enemy = GameObject.FindGameObjectsWithTag("Enemy");
	}
	
	// Update is called once per frame
	void Update () {
		
	}
    public void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {
            for (int i=0;i< police_enemy.Length;i++)
            {
                police_enemy[i].GetComponent<Animator>().SetInteger("deathMode", 1);
                police_enemy[i].GetComponent<HealthManager>().currentHealth = 0;
            }
            print("player Entered the trigger");
        }
    }
}
