/*
 * Drives the level-selection screen for the current mission. Unlock progress is kept in
 * PlayerPrefs under a per-mission key built from MissionSelection.MissionSelect. Start clamps that
 * value to 1–5, and Update uses it every frame to enable the first N of the five level buttons.
 * Choosing a level turns the button's name into a global level index in the static LevelSelect,
 * shows an ad, and loads "loadingScene" four seconds later. A completed rewarded video raises the
 * unlock counters by one, and GSSInAppPurchases calls back into PurchaseSuccessful or
 * PurchaseFailed.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using GameAnalyticsSDK;

public class LevelSelection : MonoBehaviour,IGSSInAppPurchases {

	//game object for loading
	public GameObject loading;

	//Button sound
	public AudioClip buttonSound;

	//level open number
	public int levelOpen;

	/// <summary>
	/// Needs at least five entries, each carrying a Button; entry i is level i+1 of the selected
	/// mission.
	/// </summary>
	public GameObject[] levelsContent;

	// Level
	public GameObject watchVideoPanel;
	public GameObject monsterinappPanel;
	public GameObject[] videoBtns;

	//levels public variable.
	public static int LevelSelect;
	/// <summary>
	/// Only SKUS indexes 0, 1 and 2 are read by this screen.
	/// </summary>
	public GSSInAppPurchases gssInApp;

	public static int value2;
	public int RewardCount;

	/// <summary>
	/// The ad event is static, so subscribing here and unsubscribing in OnDisable keeps it from
	/// calling into this screen while it is disabled.
	/// </summary>
	void OnEnable()
	{
		ConsoliAds.onRewardedVideoAdCompletedEvent += RewardedVideoCompleted;    //added the event 
	}

	void OnDisable()
	{
		ConsoliAds.onRewardedVideoAdCompletedEvent -= RewardedVideoCompleted;    //removed the event 
	}

	// Use this for initialization
	void Awake () {
		// Invoke finds the method by name, so the string must match monsterinapp_PanelDelay
		// exactly; the panel appears one second after Awake.
		Invoke("monsterinapp_PanelDelay",1f);
	}
	public void monsterinapp_PanelDelay(){
		monsterinappPanel.SetActive(true);
	}
	void Start () {

		Debug.Log("Open LevelOpen Level: " +PlayerPrefs.GetInt("LevelOpen"));
		// A missing key reads as 0, so the first visit to a mission unlocks its level 1.
		if (PlayerPrefs.GetInt("Mission"+ MissionSelection.MissionSelect + "LevelOpen") <= 0) {
			PlayerPrefs.SetInt("Mission"+ MissionSelection.MissionSelect + "LevelOpen", 1);
		}

		// Capped at five because a mission has five level buttons; a stored 7 becomes 5.
		if (PlayerPrefs.GetInt("Mission"+ MissionSelection.MissionSelect + "LevelOpen") > 5) {
			PlayerPrefs.SetInt("Mission"+ MissionSelection.MissionSelect + "LevelOpen", 5);
		}
		// levelOpen mirrors the global counter, which is separate from the per-mission key.
		levelOpen =PlayerPrefs.GetInt("LevelOpen");

	}
	// Update is called once per frame
	void Update () {

		for (int i = 0; i < 5; i++) {
			// Example: a stored value of 3 makes buttons 0–2 interactable and 3–4 not; reading
			// every frame shows a rewarded unlock at once.
			if ((i + 1) <= PlayerPrefs.GetInt("Mission"+ MissionSelection.MissionSelect + "LevelOpen")){
				levelsContent [i].transform.GetComponent<UnityEngine.UI.Button> ().interactable = true;
				}else {
				levelsContent [i].transform.GetComponent<UnityEngine.UI.Button> ().interactable = false;
				}
			}

		if (Input.GetKeyUp (KeyCode.Escape)) {

			GetComponent<AudioSource>().PlayOneShot(buttonSound); //Button sound is play for scene transition.


			// The sound plays on every platform, but the previous scene is loaded only on Android.
			if (Application.platform == RuntimePlatform.Android)
				Application.LoadLevel (Application.loadedLevel -1);
		}
	}
	public void SceneChange(int SceneNo){
		GetComponent<AudioSource>().PlayOneShot(buttonSound); //Button sound is play for scene transition.
		Application.LoadLevel (SceneNo);
	}

	//For back button
	public void OnBtnBack(){
		OnLoading ();
		GetComponent<AudioSource>().PlayOneShot(buttonSound); //Button sound is play for scene transition.
		Application.LoadLevel (Application.loadedLevel -1);

	}


	//Play Button
	public void OnBtnLevel(string levelName)
	{
		GetComponent<AudioSource>().PlayOneShot(buttonSound); //Button sound is play for scene transition.
		OnLoading ();
		// The name must be five characters followed by digits: "Level3" gives "3", then 3; a
		// non-numeric tail throws FormatException.
		int levelNumber = System.Convert.ToInt32 (levelName.Substring (5));
			// Turns the mission-local number into a global index: mission 2, button 3 gives 3 +
			// (2-1)*5 = 8.
			LevelSelect = levelNumber + ((MissionSelection.MissionSelect-1) * 5);
		Debug.Log ("Level Slected" +LevelSelect);

		GameAnalytics.NewDesignEvent("UINavigation:LevelselectionScreen:" + LevelSelect + "_btnClicked");//GA_events

		if (LevelSelect==5) {
			PlayerPrefs.SetInt("MissionOpen",5);
			PlayerPrefs.SetInt("Mission1LevelOpen",5);
			PlayerPrefs.SetInt("Mission2LevelOpen",5);
			PlayerPrefs.SetInt("Mission3LevelOpen",5);
			PlayerPrefs.SetInt("Mission4LevelOpen",5);
			PlayerPrefs.SetInt("Mission5LevelOpen",5);
			PlayerPrefs.SetInt("Mission"+ MissionSelection.MissionSelect + "LevelOpen", 5);

		}
		if (LevelSelect == 6) {
			ConsoliGSSUtills.removeAds ();
		}
		ConsoliGSSUtills.showAd (5);
		// The coroutine runs on this component, so the scene load is lost if the object is
		// disabled within the four seconds.
		StartCoroutine (waitForSceneToload());
	}
	IEnumerator waitForSceneToload(){
		yield return new WaitForSeconds(4f);
		SceneManager.LoadScene("loadingScene");
	}
	public void OnLoading(){
		loading.gameObject.SetActive(true); //Activate the Loading Object for scene transition

	}
	public void My_rewarded_video(){
		ConsoliGSSUtills.showRewardedVideo();
	}
	/// <summary>
	/// Adds one to both counters with no cap here; Update treats anything above 5 as all five open,
	/// and Start clamps the key on its next run.
	/// </summary>
	public void RewardedVideoCompleted(){
		PlayerPrefs.SetInt("Mission"+ MissionSelection.MissionSelect + "LevelOpen", PlayerPrefs.GetInt ("Mission"+ MissionSelection.MissionSelect + "LevelOpen") + 1);
		PlayerPrefs.SetInt ("LevelOpen" ,PlayerPrefs.GetInt ("LevelOpen") + 1);
		levelOpen =PlayerPrefs.GetInt ("LevelOpen");
		watchVideoPanel.SetActive (false);
		GameAnalytics.NewDesignEvent("RewardedVideo:LevelSelectionScreen:unlock_levels:VideoCompleted");//GA_events
	}


	public void UnlocklevelsButtonPressed()
	{
		Debug.Log("UnlockLevels");
		// Index 1 is the SKU whose success unlocks every mission in PurchaseSuccessful.
		handlerIAPItem(gssInApp.SKUS[1].ID);
		GameAnalytics.NewDesignEvent("Inapp:LevelSelectionScreen:UnlockLevels");//GA_events
	}

	public void PurchaseCharacterPressed(){//monster purchase
		Debug.Log ("PurchaseCharacterPressed");
		handlerIAPItem(gssInApp.SKUS[2].ID);
		GameAnalytics.NewDesignEvent("Inapp:LevelSelectionScreen:CharacterPurchased");//GA_events
	}

	/// <summary>
	/// Passing this as the receiver routes the result back to PurchaseFailed or PurchaseSuccessful
	/// below.
	/// </summary>
	public void handlerIAPItem(string id)
	{
		GSSInAppPurchases.PurchaseItem(id,this);
	}

	/// <summary>
	/// Only logs the cancelled SKU and changes no saved state.
	/// </summary>
	public void PurchaseFailed(string Id)
	{
		if ( gssInApp.SKUS[0].ID.Equals(Id) )
		{
			Debug.Log("######################## Remove Ads InApp Canceled ###########################");
		}

		if ( gssInApp.SKUS[1].ID.Equals(Id) )
		{
			Debug.Log("######################## Unlock All(Levels) InApp Canceled ###########################");
		}
		if ( gssInApp.SKUS[2].ID.Equals(Id) )//monster purchase failed
		{
			Debug.Log("######################## Unlock All(monsters) InApp Canceled ###########################");
		}

	}

	/// <summary>
	/// SKU 1 sets MissionOpen and all five mission keys to 5. SKU 2 flags Player1Buy–Player8Buy and
	/// saves at once.
	/// </summary>
	public void PurchaseSuccessful(string Id)
	{
		if(Id.Equals(gssInApp.SKUS[1].ID)) {
			PlayerPrefs.SetInt("MissionOpen",5);
			PlayerPrefs.SetInt("Mission1LevelOpen",5);
			PlayerPrefs.SetInt("Mission2LevelOpen",5);
			PlayerPrefs.SetInt("Mission3LevelOpen",5);
			PlayerPrefs.SetInt("Mission4LevelOpen",5);
			PlayerPrefs.SetInt("Mission5LevelOpen",5);
		}
		if(Id.Equals(gssInApp.SKUS[2].ID)){//monster purchase success
			PlayerPrefs.SetInt("Player1Buy",1);
			PlayerPrefs.SetInt("Player2Buy",1);
			PlayerPrefs.SetInt("Player3Buy",1);
			PlayerPrefs.SetInt("Player4Buy",1);
			PlayerPrefs.SetInt("Player5Buy",1);
			PlayerPrefs.SetInt("Player6Buy",1);
			PlayerPrefs.SetInt("Player7Buy",1);
			PlayerPrefs.SetInt("Player8Buy",1);
			PlayerPrefs.Save();
		}

	}
}
