using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Only holds a list of GameObjects filled in the Inspector; it has no behaviour of its own.
/// </summary>
public  class LevelObjects : MonoBehaviour {
    [SerializeField]
    public List<GameObject> arr = new List<GameObject>();

   
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}
}
