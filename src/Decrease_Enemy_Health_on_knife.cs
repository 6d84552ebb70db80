using UnityEngine;

/// <summary>
/// Any knife trigger hit on an "Enemy" kills it outright, regardless of its health.
/// </summary>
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
            // The effect is spawned from the prefab, but Play and the move act on the referenced
            // particle system, not the new copy.
            Instantiate(bloodparticle);
            bloodparticle.Play();
            bloodparticle.transform.position = other.transform.position;
        }
    }
}
