using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// Holds empty hooks for rewarded video calls.
/// </summary>
public class RewardedVideoTest : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void InitializeVideo()
	{
	}

	public void LoadVideo()
	{
	}
	public void ShowVideo()
	{
	}
}
