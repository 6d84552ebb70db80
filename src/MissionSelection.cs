/*
 * Drives the mission selection screen. Mission progress lives in the PlayerPrefs key
 * "MissionOpen", kept between 1 and 5. Update repaints the coin label and the unlock buttons every
 * frame and opens the first MissionOpen entries of levelsContent. Progress grows through a
 * rewarded-video completion event (one mission each), coin spending or an in-app purchase (all
 * missions). The chosen mission number goes into the static MissionSelect, which survives scene
 * loads for later screens.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using GameAnalyticsSDK;

public class MissionSelection : MonoBehaviour, IGSSInAppPurchases {

	public AudioClip buttonSound;

	public GameObject loading;
	public GameObject bg;
	public GameObject scroll;
	public GameObject btns;

	public GameObject[] levelsContent;

	public static int MissionSelect;
	public int MissionOpen;

	public int freeCoinsOnVideo = 50;
	public int unlockLevelsPrice;

	public Text coinsText;

	public Button unLockLevelMainBtn;
	public Button unLockLevelPanelBtn;
	public Button[] RewardedVideoBtns;
	public PELDERIXInAppPurchases pelderixInApp;

	void OnEnable(){
		// The rewarded-video completion event is subscribed only while this object is enabled, so
		// a video finishing after it is disabled unlocks nothing here.
		ConsoliAds.onRewardedVideoAdCompletedEvent += MissionRewardedVideoCompleted;

	}

	void OnDisable(){
		ConsoliAds.onRewardedVideoAdCompletedEvent -= MissionRewardedVideoCompleted;
	}

	void Awake(){
		// Clamps the stored progress into 1..5 before copying it. A fresh install, where the key
		// reads 0, therefore starts with one mission open.
		if(PlayerPrefs.GetInt("MissionOpen") <= 0){
			PlayerPrefs.SetInt("MissionOpen", 1);
		}

		if(PlayerPrefs.GetInt("MissionOpen") >= 5){
			PlayerPrefs.SetInt("MissionOpen", 5);
		}

		MissionOpen = PlayerPrefs.GetInt("MissionOpen");
	}

	void Start(){
		ConsoliPELDERIXUtills.showAd (1);
	}
	public void IAPPurchase(string key){
	}

	void Update(){
	

		coinsText.text = "Your Coins : " + PlayerPrefs.GetInt ("CashPref");
		// Both unlock buttons are enabled only while the coins cover unlockLevelsPrice. This is
		// what keeps UnlockLevels from driving "CashPref" negative through the UI.
		unLockLevelMainBtn.interactable = PlayerPrefs.GetInt ("CashPref") >= unlockLevelsPrice;
		unLockLevelPanelBtn.interactable = PlayerPrefs.GetInt ("CashPref") >= unlockLevelsPrice;


		if(Input.GetKeyUp(KeyCode.Escape)){
			GetComponent<AudioSource> ().PlayOneShot (buttonSound);
			// On Android the Escape key loads the previous scene in build order.
			if(Application.platform == RuntimePlatform.Android){
				Application.LoadLevel(Application.loadedLevel - 1);	
			}
		}

		// levelsContent needs at least 5 entries, because MissionOpen can reach 5. Each open entry
		// becomes clickable and has its first child hidden.
		for(int a = 0; a < MissionOpen; a++){

			levelsContent [a].transform.GetComponent<Button> ().interactable = true;
			levelsContent [a].transform.GetChild (0).gameObject.SetActive (false);


		}
	
	}


	public void OnBtnBack(){
		GetComponent<AudioSource> ().PlayOneShot (buttonSound);
		OnLoading ();
		Application.LoadLevel(Application.loadedLevel - 1);

	}
		

	public void ChangeScene(string levelName){
		GetComponent<AudioSource> ().PlayOneShot (buttonSound);
		OnLoading ();
		// Skips the first seven characters and parses the rest, so "Mission3" gives MissionSelect
		// 3. A shorter name or a non-numeric tail throws.
		string missName = levelName.Substring(7);
		MissionSelect = System.Convert.ToInt32(missName);
		Debug.Log ("Mission" + MissionSelect);
		Application.LoadLevel ("LevelSelection");

	}

	public void OnLoading(){
		loading.gameObject.SetActive (true);
		bg.gameObject.SetActive (false);
		scroll.gameObject.SetActive (false);
		btns.gameObject.SetActive (false);
	}

	public void UnlockLevels(){

		// Opens every mission and every mission's levels, then deducts the price.
		PlayerPrefs.SetInt ("MissionOpen", 5);
		PlayerPrefs.SetInt ("Mission1LevelOpen", 5);
		PlayerPrefs.SetInt ("Mission2LevelOpen", 5);
		PlayerPrefs.SetInt ("Mission3LevelOpen", 5);
		PlayerPrefs.SetInt ("Mission4LevelOpen", 5);
		PlayerPrefs.SetInt ("Mission5LevelOpen", 5);
		PlayerPrefs.SetInt ("CashPref", PlayerPrefs.GetInt ("CashPref") - unlockLevelsPrice);

		MissionOpen = PlayerPrefs.GetInt("MissionOpen");

	}

	public void ActivateObject(GameObject active){
		
		active.SetActive(true);
		
	}
	
	public void DeactivateObject(GameObject deActive){

		deActive.SetActive(false);
		
	}

	public void ShowRewardedVideo(){

		ConsoliPELDERIXUtills.showRewardedVideo ();

	}

	public void RewardedVideoCompleted(){

		PlayerPrefs.SetInt ("CashPref", PlayerPrefs.GetInt ("CashPref") + freeCoinsOnVideo);

	}

	public void MissionRewardedVideoCompleted(){

		// Each completed video adds one mission, capped at 5. For example, 4 becomes 5 and 5 stays
		// 5.
		PlayerPrefs.SetInt ("MissionOpen", Mathf.Min (PlayerPrefs.GetInt ("MissionOpen") + 1, 5));
		MissionOpen = PlayerPrefs.GetInt("MissionOpen");
		GameAnalytics.NewDesignEvent("RewardedVideo:MissionSelectionScreen:UnlockMission:VideoCompleted", 0f);

	}

	public void UnlocklevelsButtonPressed(){

		Debug.Log ("UnlockLevels");
		// SKUS index 1 is the unlock-all item. PurchaseSuccessful and PurchaseFailed match results
		// back by the same index.
		handlerIAPItem(pelderixInApp.SKUS[1].ID);
		GameAnalytics.NewDesignEvent("Inapp:MissionSelectionScreen:Unlocklevels", 0f);

	}

	public void handlerIAPItem(string id){
		PELDERIXInAppPurchases.PurchaseItem(id, this);
	}

	
	public void PurchaseFailed(string Id){

		if(pelderixInApp.SKUS[0].ID.Equals(Id)){
			Debug.Log("######################## Remove Ads InApp Canceled ###########################");
		}

		if(pelderixInApp.SKUS[1].ID.Equals(Id)){
			Debug.Log("######################## Unlock All(Levels) InApp Canceled ###########################");
		}

	}
	
	
	/// <summary>
	/// A successful unlock-all purchase writes the same flags as UnlockLevels but deducts no coins.
	/// </summary>
	public void PurchaseSuccessful(string Id){
		if(Id.Equals(pelderixInApp.SKUS[1].ID)){
			PlayerPrefs.SetInt ("MissionOpen", 5);
			PlayerPrefs.SetInt ("Mission1LevelOpen", 5);
			PlayerPrefs.SetInt ("Mission2LevelOpen", 5);
			PlayerPrefs.SetInt ("Mission3LevelOpen", 5);
			PlayerPrefs.SetInt ("Mission4LevelOpen", 5);
			PlayerPrefs.SetInt ("Mission5LevelOpen", 5);
			PlayerPrefs.SetInt ("Mission" + MissionSelect + "LevelOpen", 5);
			
		}
	}

}
