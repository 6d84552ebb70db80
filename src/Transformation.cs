using UnityEngine;

public class Transformation : MonoBehaviour {

	public GameObject human;
	public GameObject Robot;
	public GameObject transformObj;
	private bool isTransformed;

	// Use this for initialization
	void Start () {

		isTransformed = false;
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	private void Transform()
	{
		if(!isTransformed)
		{
			human.SetActive(false);
			Robot.SetActive(true);
		}
		else
		{
			
		}
	}
}
