/*
 * Casts a ray forward from this object every frame, up to maxCheckDistance. The first time it hits
 * an Enemy whose EnemyAI has no kill shot yet, and the player is also within maxCheckDistance, a
 * kill shot can start. It slows time to 0.3, clears the UI and swaps the player camera's first
 * child for this object's ActionCamera. The static KillShotGoing is shared by every instance, so
 * only one kill shot starts.
 */
using UnityEngine;

public class killShot : MonoBehaviour {

	public float maxCheckDistance;
	[HideInInspector]
	public bool isKillShot;
	public static bool KillShotGoing;

	void Awake()
	{
		CheckKillShot ();
	}

	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{
		CheckKillShot ();
		if(isKillShot == true)
		{
			Debug.Log("Kil SHot going");
		}
	}

	private void StartKillShot()
	{
		KillShotGoing = true;
		Time.timeScale = 0.3f;
		GameObject.Find("GameManager").GetComponent<GameSetup>().ClearUI();
		GameObject.Find ("PlayerCamera").transform.GetChild (0).gameObject.SetActive (false);
		transform.Find ("ActionCamera").gameObject.SetActive (true);
	}

	public void SwitchCamera()
	{
		transform.Find ("ActionCamera").gameObject.SetActive (false);
		// Moves the view to the ActionCamera of the object recorded by this object's Damage
		// component.
		GetComponent<Damage> ().collidedObject.transform.Find ("ActionCamera").gameObject.SetActive (true);
	}

	private void CheckKillShot()
	{
		RaycastHit hit;
		GameObject player = GameObject.FindGameObjectWithTag ("Player");
		
		if(Physics.Raycast(transform.position,transform.forward,out hit, maxCheckDistance))
		{
			if(hit.transform.tag == "Enemy" && hit.transform.GetComponent<EnemyAI>().gotKillShot == false)
			{
				// The enemy is marked even when the distance check below fails, so each enemy gets
				// this check once.
				hit.transform.GetComponent<EnemyAI>().gotKillShot = true;
				Debug.Log ("Distance from player" + Vector3.Distance(transform.position,player.transform.position));
				if(Vector3.Distance(transform.position,player.transform.position) <= maxCheckDistance)
				{
					Debug.Log("Surpassed Distance");
					if(KillShotGoing == false)
					{
						isKillShot = true;
						StartKillShot ();
					}
				}
			}
		}
		Debug.DrawRay(transform.position,transform.forward * maxCheckDistance, Color.green);
	}

	private void OnDrawGizoms()
	{
	}
}
