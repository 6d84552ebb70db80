using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps the fighting targets: the living "Enemy"-tagged objects and the active "Player".
/// </summary>
public class FightingSystem : MonoBehaviour {

	public List<GameObject> enemies = new List<GameObject>();
	public GameObject player;

	void Start () {
		UpdateEnemies ();
		UpdatePlayer ();
	}

	public void UpdateEnemies () {
		enemies = new List<GameObject> (GameObject.FindGameObjectsWithTag ("Enemy"));
	}

	public void UpdatePlayer () {
		player = GameObject.FindGameObjectWithTag ("Player");
	}
}
