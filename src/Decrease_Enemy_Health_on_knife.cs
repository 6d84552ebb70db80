/*
 * Kills any Enemy-tagged collider that enters this object's trigger by zeroing its HealthManager
 * health, then spawns a copy of the blood particle at the enemy's position.
 */
using UnityEngine;

public class Decrease_Enemy_Health_on_knife : MonoBehaviour {

    GameObject Enemy;
    public ParticleSystem bloodparticle;

    // Use this for initialization
    void Start () {
      
	}
	
	// Update is called once per frame
	void Update () {
        
    }

    public void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Enemy")
        {
            other.gameObject.GetComponent<HealthManager>().currentHealth = 0;
            ParticleSystem blood = Instantiate(bloodparticle);
            blood.Play();
            blood.transform.position = other.transform.position;
        }
    }
}
