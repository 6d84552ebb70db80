/*
 * Counts pickups the player touches: a trigger tagged destination or key adds one to the shared
 * GamePlay.targetCount, plays the collection sound, hides the pickup and removes its minimap
 * marker.
 */
using UnityEngine;

public class CharacterPlay : MonoBehaviour {

	public bool causeDestruct;
	private AudioSource audioSource;
	public AudioClip collectionSound;

	// Use this for initialization
	void Start () {
		this.audioSource = GetComponent <AudioSource> ();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnTriggerEnter (Collider colInfo)
	{
		if (colInfo.gameObject.tag == "destination" || colInfo.gameObject.tag == "key") {
			GamePlay.targetCount += 1;
			this.audioSource.PlayOneShot (this.collectionSound);
			// The pickup needs a BoxCollider, a MeshRenderer and a bl_MiniMapItem, or these calls
			// throw.
			colInfo.gameObject.GetComponent <BoxCollider> ().enabled = false;
			colInfo.gameObject.GetComponent <MeshRenderer> ().enabled = false;
			colInfo.GetComponent <bl_MiniMapItem> ().DestroyItem (true);
			if (colInfo.gameObject.tag == "key") {
				// Keys also hide their first child, which must exist.
				colInfo.transform.GetChild (0).gameObject.SetActive (false);
			}
  		}
	}

	void OnCollisionEnter (Collision colInfo)
	{
	}
}
