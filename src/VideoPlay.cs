using UnityEngine;
using UnityEngine.Video;

public class VideoPlay : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
