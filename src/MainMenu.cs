/*
 * Runs the main menu. It seeds a starting coin balance in PlayerPrefs, shows a banner, and each
 * frame refreshes the coin labels and button states from PlayerPrefs and rewarded-ad availability.
 * The static isBackToMainMenu, set when Play is pressed, outlives scene loads. On a later return
 * it triggers an interstitial and removes the object named "BackgroundMusic". Purchase buttons go
 * through handlerIAPItem to GSSInAppPurchases with this class as receiver. PurchaseSuccessful maps
 * SKU indexes 0, 1, 4, 8 and 9 to ad removal, level unlocks, character unlocks or all of them.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using GameAnalyticsSDK;

public class MainMenu : MonoBehaviour,IGSSInAppPurchases {

	//Gameobject for dialogues
	public GameObject exitDialogue;
	public GameObject StartInsDialogue;
	public GameObject MainMenuDialogue;
	public GameObject removeAdsDialogue;
	/// <summary>
	/// Static, so it keeps its value across scene loads for the life of the process; only btn_play
	/// sets it.
	/// </summary>
	private static bool isBackToMainMenu = false;

	//loading screen
	public GameObject loadingScreen;

	//Gameobject for buttons
	public GameObject play;
	public GameObject feedback_btn;
	public GameObject moreapps;
	public GameObject removeAdsYesBtn;
	public GameObject removeAdsMainBtn;
	public GameObject removeAdsPanelBtn;
	public GameObject exitBtn;
	public GameObject privacyPolicyBtn;
	//bool for exit
	private bool exitActive;

	// For Audio
	private AudioSource audioSource;

	//Button sound
	public AudioClip buttonSound;

	//To know ID and Signature
	public bool showID;
	public Text appID;
	public Text appSignature;

	//For Remove Ad Text
	public TextMesh RemoveAdText;

	//Background Music
	public GameObject backGorundMusic;

	public Button[] RewardedVideoBtns;
	/// <summary>
	/// Update compares it with CashPref to enable removeAdsPanelBtn: 7999 coins leaves it disabled,
	/// 8000 enables it.
	/// </summary>
	public int removeAdsPrice = 8000;
	/// <summary>
	/// Added once per call to RewardedVideoCompleted.
	/// </summary>
	public int freeCoinsOnVideo = 50;
	public Text coinsText;
	public Text coinsTextMain;

	public GameObject nativeAdPanel;
	public GSSInAppPurchases gssInApp; //for InApp Purchase Calls
	public NativeAdTest facebookAdTest;
	// Use this for initialization
	void Awake () {
		// A missing key reads as 0, so a new player, or one whose balance is exactly 0, gets 100
		// coins here.
		if(PlayerPrefs.GetInt("CashPref")==0){
			PlayerPrefs.SetInt("CashPref",PlayerPrefs.GetInt("CashPref")+100);
		}
		// Runs in Awake so analytics is ready before the design event sent later from Start's
		// coroutine.
		GameAnalytics.Initialize(); //GA_events
	}

	void Start () {
		//DontDestroy as assigned to the gameobject 
		DontDestroyOnLoad(backGorundMusic);

		ConsoliGSSUtills.showBanner ();

		// False on the first visit; only true after btn_play has run earlier in this process.
		if (isBackToMainMenu) {
			ConsoliGSSUtills.showAd(1);

			// Find matches by exact object name; the check keeps Destroy from being called when
			// nothing matches.
			if(GameObject.Find("BackgroundMusic")!=null)
				Destroy(GameObject.Find("BackgroundMusic")); //destroying music clip
		}


		exitActive = false;

		//For initializing auido component
		if (this.GetComponent<AudioSource>()) {
			// audioSource stays null without an AudioSource here, and every button handler calls
			// PlayOneShot on it, so the component is required.
			audioSource = this.GetComponent<AudioSource>();
		}

		// Waits one second before logging that the menu screen opened.
		StartCoroutine (Wait (1));

	}
	IEnumerator Wait(float wait){
		yield return new WaitForSeconds(wait);
		GameAnalytics.NewDesignEvent("UINavigation:MainMenu:ScreenOpned");//GA_events

	}
	// Update is called once per frame
	void Update () {
		// Rewarded-video buttons follow ad availability every frame, so they switch on as soon as
		// an ad loads.
		if(UnityAdvertisement.isRewardedAvaliable)
		{ foreach(Button rewardedVideoBtn in RewardedVideoBtns)
				rewardedVideoBtn.interactable = true;
		}else { 
		foreach(Button rewardedVideoBtn in RewardedVideoBtns)
				rewardedVideoBtn.interactable = false;}
		coinsText.text = "Your Coins : " + PlayerPrefs.GetInt("CashPref");

		// The tab prefix sets the number apart from an icon or label.
		coinsTextMain.text = "\t" +PlayerPrefs.GetInt("CashPref");

		if (Input.GetKeyDown (KeyCode.R)) {
			PlayerPrefs.DeleteAll ();
		}

		if (PlayerPrefs.GetInt ("CashPref") >= removeAdsPrice ){
			removeAdsPanelBtn.GetComponent<Button> ().interactable = true;			
		} else {
			removeAdsPanelBtn.GetComponent<Button> ().interactable = false;
		}


		// GetKeyDown fires once per press; exitActive blocks further presses until btn_no clears
		// it.
		if(Input.GetKeyDown(KeyCode.Escape) && !exitActive){
			Exit ();
		}
	}
	/// <summary>
	/// Sets the flag before showing the exit ads so Update cannot start the flow twice.
	/// </summary>
	public void Exit(){
		exitActive = true;
		LocalInterstitialCall.CallExitAd();
		ConsoliGSSUtills.showAd(0);
	
	}

	public void feedback(){
		audioSource.PlayOneShot(buttonSound);//Playing button sound
	}
	public void begin(){
		audioSource.PlayOneShot(buttonSound);
		Application.LoadLevel("levelSelection");
	}

	/// <summary>
	/// Sets the flag before loading the next build index, so returning here counts as coming back.
	/// </summary>
	public void btn_play(){
		isBackToMainMenu = true;
		audioSource.PlayOneShot(buttonSound);
		loadingScreen.SetActive (true);
		Application.LoadLevel(Application.loadedLevel + 1);
	}
	IEnumerator waitForSceneToload(){
		yield return new WaitForSeconds(3f);
		Application.LoadLevel(Application.loadedLevel + 1);
	}

	public void removeAds(){
		PlayerPrefs.SetInt ("CashPref", PlayerPrefs.GetInt ("CashPref") - removeAdsPrice);
	}

	/// <summary>
	/// Shows the buttons again and clears exitActive so Escape can reopen the exit flow.
	/// </summary>
	public void btn_no(){
		audioSource.PlayOneShot(buttonSound);

		exitActive = false;
		exitBtn.SetActive(true);
		exitDialogue.SetActive(false);
		play.SetActive(true);
		feedback_btn.SetActive(true);
		moreapps.SetActive(true);
		privacyPolicyBtn.SetActive (true);
	}

	public void more_apps(){
		audioSource.PlayOneShot(buttonSound);
		Application.OpenURL ("https://apps.example/store/apps/developer?id=Sample%20Developer&hl=en");
	}

	public void rate_us(){
		audioSource.PlayOneShot(buttonSound);
		Application.OpenURL("https://apps.example/store/apps/details?id=com.example.sampleapp&hl=en");
	}

	public void btn_yes(){
		audioSource.PlayOneShot(buttonSound);
		Application.Quit();
	}

	/// <summary>
	/// General UI handler that plays the click sound before showing the given object.
	/// </summary>
	public void ActivateObject(GameObject active)
	{
		audioSource.PlayOneShot(buttonSound);
		active.SetActive(true);
	}

	public void DeactivateObject(GameObject deActive){
		audioSource.PlayOneShot(buttonSound);
		deActive.SetActive(false);
	}


	public void RemoveAdYes(){
		audioSource.PlayOneShot(buttonSound); //Button Sound
		PlayerPrefs.SetInt("Diamonds",(PlayerPrefs.GetInt("Diamonds") - 100)); //Deduct 100 diamonds
		PlayerPrefs.SetInt("RemoveAds", 1);
		removeAdsDialogue.SetActive(false);
		play.SetActive(true);
		feedback_btn.SetActive(true);
		moreapps.SetActive(true);
	
	}

	public void RemoveAdNo(){
		audioSource.PlayOneShot(buttonSound); //Button sound
		removeAdsDialogue.SetActive(false);
		play.SetActive(true);
		feedback_btn.SetActive(true);
		moreapps.SetActive(true);
	}

	public void ShowRewardedVideo(){
		UnityAdvertisement.ShowRewardedVideo ();
	}
	/// <summary>
	/// Example: 100 coins with freeCoinsOnVideo 50 becomes 150.
	/// </summary>
	public void RewardedVideoCompleted(){
		PlayerPrefs.SetInt ("CashPref", PlayerPrefs.GetInt ("CashPref") + freeCoinsOnVideo);
	}

	/// <summary>
	/// Only "+" or "-" change the balance by 1000; the result is floored at zero, so 500 with "-"
	/// gives -500, stored as 0.
	/// </summary>
	public void CoinsAlteration(string sign){
		if (sign == "+") {
			PlayerPrefs.SetInt("CashPref",(PlayerPrefs.GetInt("CashPref") + 1000));
		} else if(sign == "-") 
		{
			PlayerPrefs.SetInt("CashPref",(PlayerPrefs.GetInt("CashPref") - 1000));
		}
		if (PlayerPrefs.GetInt ("CashPref") < 0) {
			PlayerPrefs.SetInt ("CashPref", 0);
		}

	}
	public void sendfeedback(){
		ConsoliGSSUtills.sendFeedbackEmail();
	}


	/// <summary>
	/// Each purchase button sends one SKUS index; the same index must be handled in PurchaseFailed
	/// and PurchaseSuccessful.
	/// </summary>
	public void RemoveAdsButtonPressed()
	{
		Debug.Log("RemoveAddsPressed");
		handlerIAPItem(gssInApp.SKUS[0].ID);
		GameAnalytics.NewDesignEvent("Inapp:MainMenuScreen:RemoveAds_btnClicked");//GA_events
	}

	public void UnlocklevelsButtonPressed()
	{
		Debug.Log("UnlockLevels");
		handlerIAPItem(gssInApp.SKUS[1].ID);
		GameAnalytics.NewDesignEvent("Inapp:MainMenuScreen:UnlockLevels_btnClicked");//GA_events
	}

	/// <summary>
	/// Index 4 is the bundle that unlocks levels and removes ads on success.
	/// </summary>
	public void Remove_ads_UnlocklevelsButtonPressed()
	{
		Debug.Log("UnlockLevels and removeAds");
		handlerIAPItem(gssInApp.SKUS[4].ID);
		GameAnalytics.NewDesignEvent("Inapp:MainMenuScreen:UnlockLevels_RemoveAds_btnClicked");//GA_events
	}

	public void Unlock_all_monsters_ButtonPressed(){
		Debug.Log("Unlock_all_monsters_ButtonPressed");
		handlerIAPItem(gssInApp.SKUS[8].ID);
		GameAnalytics.NewDesignEvent("Inapp:MainMenuScreen:Unlock_all_monsters_btnClicked");//GA_events
	}

	public void Unlock_all_features_ButtonPressed(){
		Debug.Log("Unlock_all_features_ButtonPressed");
		handlerIAPItem(gssInApp.SKUS[9].ID);
		GameAnalytics.NewDesignEvent("Inapp:MainMenuScreen:Unlock_all_features_btnClicked");//GA_events
	}


	/// <summary>
	/// Passing this as the receiver makes GSSInAppPurchases call this class's PurchaseFailed or
	/// PurchaseSuccessful.
	/// </summary>
	public void handlerIAPItem(string id)
	{
		GSSInAppPurchases.PurchaseItem(id,this);
	}

	/// <summary>
	/// Only logs the cancelled SKU; no saved state changes.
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
		if ( gssInApp.SKUS[4].ID.Equals(Id) )
		{
			Debug.Log("######################## Unlock All(Levels) and remove ads InApp Canceled ###########################");
		}
		if ( gssInApp.SKUS[8].ID.Equals(Id) )
		{
			Debug.Log("######################## Unlock All monsters  InApp Canceled ###########################");
		}
		if ( gssInApp.SKUS[9].ID.Equals(Id) )
		{
			Debug.Log("######################## Unlock All features  InApp Canceled ###########################");
		}
	}

	/// <summary>
	/// The checks are separate ifs, not else-if, so an ID equal to several SKUS entries runs every
	/// matching branch.
	/// </summary>
	public void PurchaseSuccessful(string Id)
	{
		if(Id.Equals(gssInApp.SKUS[0].ID)) {
			ConsoliGSSUtills.removeAds();
		}

		if(Id.Equals(gssInApp.SKUS[1].ID)) {
			PlayerPrefs.SetInt("MissionOpen",5);
			PlayerPrefs.SetInt("Mission1LevelOpen",5);
			PlayerPrefs.SetInt("Mission2LevelOpen",5);
			PlayerPrefs.SetInt("Mission3LevelOpen",5);
			PlayerPrefs.SetInt("Mission4LevelOpen",5);
			PlayerPrefs.SetInt("Mission5LevelOpen",5);
			// Also writes the key for the current mission. For MissionSelect 1–5 this repeats one
			// line above; any other value creates a new key.
			PlayerPrefs.SetInt("Mission"+ MissionSelection.MissionSelect + "LevelOpen", 5);
		}
		if(Id.Equals(gssInApp.SKUS[4].ID)) {
			PlayerPrefs.SetInt("MissionOpen",5);
			PlayerPrefs.SetInt("Mission1LevelOpen",5);
			PlayerPrefs.SetInt("Mission2LevelOpen",5);
			PlayerPrefs.SetInt("Mission3LevelOpen",5);
			PlayerPrefs.SetInt("Mission4LevelOpen",5);
			PlayerPrefs.SetInt("Mission5LevelOpen",5);
			PlayerPrefs.SetInt("Mission"+ MissionSelection.MissionSelect + "LevelOpen", 5);
			ConsoliGSSUtills.removeAds();
		}
		if(Id.Equals(gssInApp.SKUS[8].ID)){
			PlayerPrefs.SetInt("Player1Buy",1);
			PlayerPrefs.SetInt("Player2Buy",1);
			PlayerPrefs.SetInt("Player3Buy",1);
			PlayerPrefs.SetInt("Player4Buy",1);
			PlayerPrefs.SetInt("Player5Buy",1);
			PlayerPrefs.SetInt("Player6Buy",1);
			PlayerPrefs.SetInt("Player7Buy",1);
			PlayerPrefs.SetInt("Player8Buy",1);
			// Flushes the character flags to disk right away; the mission keys set in the other
			// branches are not followed by a Save.
			PlayerPrefs.Save();
		}
		// Index 9 combines ad removal, every level unlock and every character unlock, then adds
		// three more feature flags.
		if(Id.Equals(gssInApp.SKUS[9].ID)){
			ConsoliGSSUtills.removeAds();
			PlayerPrefs.SetInt("MissionOpen",5);
			PlayerPrefs.SetInt("Mission1LevelOpen",5);
			PlayerPrefs.SetInt("Mission2LevelOpen",5);
			PlayerPrefs.SetInt("Mission3LevelOpen",5);
			PlayerPrefs.SetInt("Mission4LevelOpen",5);
			PlayerPrefs.SetInt("Mission5LevelOpen",5);
			PlayerPrefs.SetInt("Mission"+ MissionSelection.MissionSelect + "LevelOpen", 5);

			PlayerPrefs.SetInt("Player1Buy",1);
			PlayerPrefs.SetInt("Player2Buy",1);
			PlayerPrefs.SetInt("Player3Buy",1);
			PlayerPrefs.SetInt("Player4Buy",1);
			PlayerPrefs.SetInt("Player5Buy",1);
			PlayerPrefs.SetInt("Player6Buy",1);
			PlayerPrefs.SetInt("Player7Buy",1);
			PlayerPrefs.SetInt("Player8Buy",1);
			PlayerPrefs.Save();

			// These three flags are set after the Save above, so they are not part of that flush.
			PlayerPrefs.SetInt("UnlockHulk",1);
			PlayerPrefs.SetInt("UnlockJump",1);
			PlayerPrefs.SetInt("DisableLaser",1);
		}
	}

	/// <summary>
	/// Opens an external page in the platform browser and records the click as a design event.
	/// </summary>
	public void facebook_page()
	{
		Application.OpenURL("https://social.example/sample-developer-page/?ref=br_rs");
		GameAnalytics.NewDesignEvent("UINavigation:MainMenu:FacebookBtnClicked");//GA_events
	}

	public void youtube_page()
	{
		Application.OpenURL("https://video.example/channel/sample-channel");
		GameAnalytics.NewDesignEvent("UINavigation:MainMenu:YoutubebtnClicked");//GA_events
	}
}
