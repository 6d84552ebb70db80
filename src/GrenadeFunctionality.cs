/*
 * Counts down delay seconds from Start and then explodes once: it spawns the effect, sets health
 * to 0 on every HealthManager within radius, and destroys the grenade.
 */
using UnityEngine;

public class GrenadeFunctionality : MonoBehaviour {
    public float delay = 3f;
    public float radius = 5f;
    public float force = 700f;
    float countdown;
    bool HasExploded;
    public GameObject ExplosionEffect;
    // Use this for initialization
    void Start () {
        countdown = delay;
	}
	
	// Update is called once per frame
	void Update () {
        countdown -= Time.deltaTime;
        if(countdown<=0 && !HasExploded)
        {
            Explode();
            // HasExploded stops Explode from running again on a later frame before the Destroy
            // takes effect.
            HasExploded = true;
        }

    }

    public void Explode()
    {
        Instantiate(ExplosionEffect, transform.position,transform.rotation);
        Collider[] colliders = Physics.OverlapSphere(transform.position, radius);
        foreach (Collider nearby in colliders)
        {
            HealthManager health = nearby.GetComponent<HealthManager>();
            if(health != null)
            {
                health.currentHealth = 0;
            }
        }
        Destroy(gameObject);
        
    }
}
