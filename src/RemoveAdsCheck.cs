using UnityEngine;
using UnityEngine.UI;

public class RemoveAdsCheck : MonoBehaviour {

	public GameObject removeAdsBtn;

	void Awake()
	{
	}

	// Use this for initialization
	void Start () 
	{
		// Needs a child named exactly RemoveAdsBtn, or this throws.
		removeAdsBtn = transform.Find ("RemoveAdsBtn").gameObject;
		// The button is hidden only when the stored flag is exactly 1.
		if (PlayerPrefs.GetInt ("RemoveAds") == 1) 
		{
			removeAdsBtn.SetActive(false);
		}
	}

	public void IAPPurchase(string key)
	{
		key = "remove_ads";
	}

	// Update is called once per frame
	void Update () {
	
	}
}
