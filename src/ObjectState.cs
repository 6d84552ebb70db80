using UnityEngine;

/// <summary>
/// Lets a UI event switch one assigned object on or off.
/// </summary>
public class ObjectState : MonoBehaviour {

	public GameObject specificGameobject;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	public void ChangeStatus(bool value)
	{
		specificGameobject.SetActive(value);
	}
}
