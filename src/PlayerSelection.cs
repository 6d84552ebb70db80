/*
 * Runs the character selection carousel. The static SelectCount indexes Players and prices. Update
 * clamps it, toggles the arrow buttons and decides whether Buy or Select is usable from the
 * "Player{n}Buy" flags, where n = SelectCount + 1. The camera eases along x toward
 * desiredPosition, which moves in steps of 4 between 0 and 28. Characters are unlocked by spending
 * coins, watching a rewarded video or an in-app purchase that unlocks all eight.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using GameAnalyticsSDK;

public class PlayerSelection : MonoBehaviour, IGSSInAppPurchases {

	public static int SelectCount = 0;
	private int maxSelectCount;
	private static float t;
	public GameObject leftBtn, rightBtn;

	private AudioSource audioSource;
	public AudioClip buttonSound;


	public GameObject[] Players;
	public GameObject BuyBtn;
	public GameObject SelectBtn;
	public GameObject EarnCoinPanel;

	public int[] prices;

	public Text buyText;
	public Text coins;
	public Text instText;

	public Button[] RewardedVideoBtns;
	private bool isRwardedPanelActive;

	public static int envcolor;

	public PELDERIXInAppPurchases pelderixInApp;

	//Camera Swipe
	public float speed;
	public int desiredPosition = 28;

	public int freeCoinsOnVideo = 50;

	void OnEnable(){
		ConsoliAds.onRewardedVideoAdCompletedEvent += Unlock_Monster;

	}
	
	void OnDisable(){
		ConsoliAds.onRewardedVideoAdCompletedEvent -= Unlock_Monster;
	}

	void Awake(){
		// Five seconds after the scene loads, the earn-coins panel opens and the current character
		// is hidden.
		Invoke ("EarnCoins", 5f);
	}

	void Start(){

		Debug.Log ("Coins: " + PlayerPrefs.GetInt ("CashPref"));
		SelectCount = 0;
		Time.timeScale = 1f;
		// maxSelectCount is the highest valid index. Start also forces `speed` to 0.65, overriding
		// the inspector.
		maxSelectCount = Players.Length - 1;

		if(GetComponent<AudioSource>()){
			audioSource = GetComponent<AudioSource>();
		}

		// The stored environment colour is cached in a static field, defaulting to 0, so other
		// scenes can read it.
		envcolor = PlayerPrefs.GetInt ("EnvColor", 0);
		speed = 0.65f;


	}

	void Update(){

		LerpCamera();

		coins.text = string.Empty + PlayerPrefs.GetInt ("CashPref");


		// SelectionBtn may push the index past either end. It is clamped here before any array
		// access in this frame.
		if(SelectCount < 0){
			SelectCount = 0;
		}else if(SelectCount > maxSelectCount){
			SelectCount = maxSelectCount;
		}

		if(SelectCount == 0){
			leftBtn.SetActive(false);
		}else{
			leftBtn.SetActive(true);
		}

		if(SelectCount == maxSelectCount){
			rightBtn.SetActive(false);
		}else{
			rightBtn.SetActive(true);
		}

		// Index 0 is always free and selectable. Other characters show their price until their
		// flag is 1. For example, with prices[2] = 500 and 600 coins, Buy is enabled for character
		// 3 and Select stays off.
		if(SelectCount == 0){
			
			BuyBtn.GetComponent<Button>().interactable = false;
			SelectBtn.GetComponent<Button>().interactable = true;
			buyText.text = "Free";
			
		}else if(SelectCount > 0){
			
			if((PlayerPrefs.GetInt("Player" + (SelectCount + 1) + "Buy") == 0)){
				
				if(PlayerPrefs.GetInt ("CashPref") >= prices[SelectCount]){
					
					BuyBtn.GetComponent<Button>().interactable = true;
					
					Debug.Log("Buy Active " + prices[SelectCount]);
					
				}else if(PlayerPrefs.GetInt("CashPref") < prices[SelectCount]){

					BuyBtn.GetComponent<Button>().interactable = false;
					
					Debug.Log("Buy DeActive " + prices[SelectCount]);
				}
				
				SelectBtn.GetComponent<Button>().interactable = false;
				buyText.text = string.Empty + prices[SelectCount] ;
				
				Debug.Log("Player " + (SelectCount + 1) + " is not bought");
				
			}else if((PlayerPrefs.GetInt("Player" + (SelectCount + 1) + "Buy") == 1)){
				
				BuyBtn.GetComponent<Button>().interactable = false;
				SelectBtn.GetComponent<Button>().interactable = true;
				buyText.text = "Bought";
				Debug.Log("Player " + (SelectCount + 1) + " is bought");
				
			}
			
		}

	}

	public void SelectionBtn(string direction){
		
		audioSource.PlayOneShot (buttonSound);


		if(direction == "left"){
			
			MoveCamera(-1);
			SelectCount--;
			
		}else if(direction == "right"){

			SelectCount++;
			MoveCamera(1);

		}

		
	}

	public void ActivateObject(GameObject active){
		
		audioSource.PlayOneShot (buttonSound);
		
		active.SetActive(true);
		
	}
	
	public void DeactivateObject(GameObject deActive){
		
		audioSource.PlayOneShot (buttonSound);
		
		deActive.SetActive(false);
		
	}

	public void ChangeScene(int levelno){

		// When "gotoPlayerSelection" is 1, the flag is cleared and "loadingScene" is loaded. The
		// SetInt still runs, because LoadScene only switches scenes on the next frame. Otherwise
		// the scene is loaded by build index.
		if(PlayerPrefs.GetInt ("gotoPlayerSelection") == 1){

			SceneManager.LoadScene("loadingScene");
			PlayerPrefs.SetInt ("gotoPlayerSelection", 0);

		}else{
			
			audioSource.PlayOneShot (buttonSound);
			Application.LoadLevel(levelno);	
			
		}
	}
   


	public void BuyButton(){
		


		audioSource.PlayOneShot (buttonSound);
	
		if(SelectCount == 0){
			
			PlayerPrefs.SetInt("Player1Buy", 1);
			
		}else if(SelectCount > 0 ){
			
			// Marks the character owned and deducts its price. In the example above, 600 coins
			// become 100.
			PlayerPrefs.SetInt("Player" + (SelectCount + 1) + "Buy", 1);
			PlayerPrefs.SetInt ("CashPref", PlayerPrefs.GetInt ("CashPref") - prices[SelectCount]);
			
			
		}
		
	}

	public void EarnCoins(){
		
		EarnCoinPanel.SetActive (true);
		Players [SelectCount].SetActive (false);

	
	}

	public void EnableDisabledCharacter(){
		
		Players [SelectCount].SetActive (true);
	}




	/// <summary>
	/// Subscribed to the rewarded-video completion event. It unlocks whichever character is
	/// selected when the video ends and saves at once.
	/// </summary>
	public void Unlock_Monster(){

		PlayerPrefs.SetInt ("Player" + (SelectCount + 1) + "Buy", 1);
		PlayerPrefs.Save ();
		GameAnalytics.NewDesignEvent("RewardedVideo:PlayerSelectionScreen:UnlockMonster:VideoCompleted", 0f);
		EarnCoinPanel.SetActive (false);
		Players [SelectCount].SetActive (true);

	}

	public void WatchRewardedVideo(){

		ConsoliPELDERIXUtills.showRewardedVideo ();
	}

	public void RewardedVideoCompleted()
	{
		PlayerPrefs.SetInt ("CashPref", PlayerPrefs.GetInt ("CashPref") + freeCoinsOnVideo);
		EarnCoinPanel.SetActive (false);
		Players [SelectCount].SetActive (true);
	}

	public void PurchaseCharacterPressed()
	{
		Debug.Log ("PurchaseCharacterPressed");
		// SKUS index 2 is the character pack. PurchaseSuccessful and PurchaseFailed match it by
		// the same index.
		handlerIAPItem(pelderixInApp.SKUS[2].ID);
		GameAnalytics.NewDesignEvent("Inapp:PlayerSelectionScreen:CharacterPurchased", 0f);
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


		if(pelderixInApp.SKUS[2].ID.Equals(Id)){
			Debug.Log("######################## Character purchase InApp Canceled ###########################");
		}
		
	}

	public void PurchaseSuccessful(string Id){
		// Writes flags for Player1 to Player8, eight characters in all. That matches the eight
		// camera stops from 0 to 28 in steps of 4.
		if(Id.Equals(pelderixInApp.SKUS[2].ID)){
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

	public void MoveCamera(int direction){

		// Each step moves the target by 4 units, clamped to 0..28. Clamping is separate from
		// SelectCount, which Update clamps on its own.
		if(direction == -1){
			desiredPosition -= 4;
		}
		if(direction == 1){
			desiredPosition += 4;
		}
		if(desiredPosition < 0){desiredPosition = 0;}
		if(desiredPosition > 28){desiredPosition = 28;}
	}

	void LerpCamera(){
		// t = 0.65 × deltaTime is about 0.011 at 60 fps, so x closes roughly 1% of the gap each
		// frame. y and z are always 0.
		transform.position = new Vector3(Mathf.Lerp(transform.position.x, desiredPosition, speed * Time.deltaTime), 0, 0);
	}
}
