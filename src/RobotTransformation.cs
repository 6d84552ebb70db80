/*
 * Swaps the player between the basic character and the robot body. Transformation pauses the game
 * with Time.timeScale 0, shows the transformation character and an action camera, and starts
 * completeTransformation. After 3.5 real-time seconds that coroutine restores the time scale,
 * activates the other body in the old one's place and flips the static isTransformed flag.
 * prisoner and backtoPrisoner switch straight back to the basic character after one real-time
 * second, without the pause. Outside tutorial mode these paths hide or restore gameplay buttons by
 * LevelSelection.LevelSelect and send GameAnalytics design events, and after each switch
 * FightingSystem, JoystickEvent and the enemy AIs are told to update their target.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using GameAnalyticsSDK;

public class RobotTransformation : MonoBehaviour, IGSSInAppPurchases {

	public GameObject basicCharacter;
	public GameObject basicRobot;
	public GameObject transCharacter;

	public GameObject jumpbtn;
	public GameObject rewarded_jump_button;
	public GameObject prisoner_knifeAttack_btn;
	public GameObject prisoner_knife;

	public GameObject video_knife_button;
	public GameObject knife_button_level1;

	public GameObject gernadeButtonlvl1;
	public GameObject gernade_video_button;
	public GameObject firing_btn;

	public GameObject AdditionalMonsterPanelButton;

	public GameObject gun_enable_btn;

	private string vehicleRefPoint;

	public static string transformationMode;
	private GameObject MainCamera;
	private GameObject GameManager;
	private GameObject player;

	/// <summary>
	/// Static so other scripts can read the current form, as TimerRewardedVideo does; it becomes
	/// true only once completeTransformation has made the robot the active body.
	/// </summary>
	public static bool isTransformed;
	/// <summary>
	/// True from the start of Transformation until completeTransformation ends, so Update does not
	/// start a second switch during the 3.5-second transformation.
	/// </summary>
	public static bool isTransforming;
	public GameObject transformationBtn;

    public GameObject prisonertransformationBtn;

	private bool canTransform;

	public Image StaminaBar;
	public  float StaminaDownRate;
	public  float StaminaFillRate;

	public JoystickEvent joyStickScript;

	public GameObject hulk_panel;
	public PELDERIXInAppPurchases pelderixInApp;
    public static bool transformationbool;

	void OnEnable()
	{

	}

	void OnDisable()
	{
	}

	// Use this for initialization
	void Start () {
		// Static flags outlive a scene load, so they are reset each time this component starts;
		// otherwise a robot state from the previous scene would carry over.
		isTransformed = false;
		isTransforming = false;
		canTransform = true;
		MainCamera = GameObject.Find ("PlayerCamera");
		// Must find a GameManager with GameSetup, because Transformation, completeTransformation
		// and hulk_panel_back all call into it.
		GameManager = GameObject.Find ("GameManager");
		joyStickScript = GetComponent<JoystickEvent> ();
	}

	// Update is called once per frame	
	void Update () {

		// While canTransform is false the button is greyed out, and a living, active robot that is
		// not mid-switch is sent back through Transformation, which takes the isTransformed
		// branch.
		if(!canTransform)
		{
			transformationBtn.GetComponent<Button>().interactable = false;
			if(isTransformed && !isTransforming && !basicRobot.GetComponent<HealthManager>().playerDead)
			{
				Transformation ();
			}
		}
		else
		{
			transformationBtn.GetComponent<Button>().interactable = true;
		}
	}


	/// <summary>
	/// Works in both directions, chosen by isTransformed, which is flipped only at the end of
	/// completeTransformation. The coroutine waits with WaitForSecondsRealtime, so it still
	/// finishes while timeScale is 0.
	/// </summary>
	public void Transformation()
	{		
		isTransforming = true;

		// The button changes below are skipped in tutorial mode; completeTransformation later
		// advances Tutorial.progressCount instead of showing the UI.
		if(Tutorial.isTutorialMode == true)
		{
			Tutorial.canCheckStatus = false;
			transformationBtn.SetActive(false);
		}
		else
		{

			GameManager.GetComponent<GameSetup>().ClearUI();
			hulk_panel.SetActive (false);

			jumpbtn.SetActive (true);

			rewarded_jump_button.SetActive (true);
			if(prisoner_knife.activeSelf && prisoner_knifeAttack_btn.activeSelf)
			{
				prisoner_knife.SetActive (false);
				prisoner_knifeAttack_btn.SetActive (false);
			}

			// Level 1 uses knife_button_level1 and every other level uses video_knife_button, so
			// only the current level's knife button is hidden.
			if(video_knife_button.activeSelf || knife_button_level1.activeSelf)
			{
				if(LevelSelection.LevelSelect == 1)
				{
					knife_button_level1.SetActive (false);
				}
				else
				{
					video_knife_button.SetActive (false);
				}
			}

			// If the level-1 grenade button is showing, it is hidden only on levels 1 and 2.
			// Otherwise the video grenade button is hidden. For example, on level 3 with
			// gernadeButtonlvl1 active, neither button changes.
			if(gernadeButtonlvl1.activeSelf)
			{
				if (LevelSelection.LevelSelect == 1 || LevelSelection.LevelSelect == 2) {
					gernadeButtonlvl1.SetActive (false);
				}
			}
			else
			{
				gernade_video_button.SetActive (false);
			}

			if (firing_btn.activeSelf) {
				firing_btn.SetActive (false);
			}

			if (gun_enable_btn.activeSelf) {
				gun_enable_btn.SetActive(false);
			}

			if (!AdditionalMonsterPanelButton.activeSelf)
			{
				if (LevelSelection.LevelSelect == 1 || LevelSelection.LevelSelect == 2) 
				{
					AdditionalMonsterPanelButton.SetActive (true);
				}
			}

			//////////////GameAnalytics event\\\\\\\\\\\\GameAnalytics event//
			if (LevelSelection.LevelSelect == 1) {
				// Levels 1 and 2 each add one level-specific event to the two general ones below,
				// so a level-1 transformation sends three design events.
				GameAnalytics.NewDesignEvent ("UINavigation:GamePlayScreen:HulkTransform_level1:TransformCompleted", 0f);
			}
			if(LevelSelection.LevelSelect == 2){
				GameAnalytics.NewDesignEvent ("RewardedVideo:GamePlayScreen:HulkTransform_level2:VideoCompleted", 0f);
			}
			GameAnalytics.NewDesignEvent ("RewardedVideo:GamePlayScreen:HulkTransform:VideoCompleted", 0f);
			GameAnalytics.NewDesignEvent ("UINavigation:GamePlayScreen:HulkTransform:TransformCompleted", 0f);
		}

		// Going to the robot: the robot takes the character's health now, but the robot is
		// positioned only when the coroutine finishes.
		if(!isTransformed)
		{
			basicCharacter.transform.Find("BodyMesh").gameObject.SetActive(false);
			transCharacter.SetActive(true);
			basicCharacter.transform.Find("ActionCam").gameObject.SetActive(true);
			basicRobot.GetComponent<HealthManager>().currentHealth = basicCharacter.GetComponent<HealthManager>().currentHealth;
			transCharacter.transform.position = basicCharacter.transform.position;
			transCharacter.transform.eulerAngles = basicCharacter.transform.eulerAngles;

			prisonertransformationBtn.SetActive (true);
		}
		else if(isTransformed)
		{
			// Going back: health is copied to the basic character now, and its position is copied
			// in completeTransformation.
			basicRobot.transform.Find("ActionCam").gameObject.SetActive(true);
			basicCharacter.GetComponent<HealthManager>().currentHealth = basicRobot.GetComponent<HealthManager>().currentHealth;
		}
		StartCoroutine(completeTransformation(3.5f));
		// Set after StartCoroutine; completeTransformation and hulk_panel_back are what set the
		// time scale back to 1.
		Time.timeScale = 0;
	}

	/// <summary>
	/// A manual switch back to the basic character, with no pause and no transformation character.
	/// The ActionCam is turned on now and turned off at the end of backtoPrisoner.
	/// </summary>
	public void prisoner()
	{
		StartCoroutine(backtoPrisoner(1f));
		basicCharacter.transform.Find ("ActionCam").gameObject.SetActive (true);
		GameAnalytics.NewDesignEvent ("UINavigation:GamePlayScreen:PrisonerTransform:TransformCompleted", 0f);
	}

    private IEnumerator backtoPrisoner(float timeDelay)
    {
        yield return new WaitForSecondsRealtime(timeDelay);
        // Runs only if the robot is still the active body when the delay ends. isTransformed is
        // set to false directly here, not toggled.
        if (isTransformed == true)
        {
			basicCharacter.transform.position = basicRobot.transform.position;
            basicCharacter.transform.eulerAngles = basicRobot.transform.eulerAngles;
            basicCharacter.GetComponent<HealthManager>().currentHealth = basicRobot.GetComponent<HealthManager>().currentHealth;
            basicRobot.SetActive(false);
            transformationBtn.SetActive(true);
            prisonertransformationBtn.SetActive(false);
            basicCharacter.SetActive(true);
            isTransformed = false;
            joyStickScript.AssignCharacter();
            GetComponent<FightingSystem>().UpdatePlayer();
            UpdateEnemyTarget();

			jumpbtn.SetActive(false);

			rewarded_jump_button.SetActive (false);

			// Restores the buttons that Transformation hid: the knife button by level 1 versus the
			// others, and gernadeButtonlvl1 on levels 1 and 2, otherwise gernade_video_button.
			if(LevelSelection.LevelSelect == 1)
			{
				knife_button_level1.SetActive (true);
			}
			else
			{
				video_knife_button.SetActive (true);
			}

			if (LevelSelection.LevelSelect == 1 || LevelSelection.LevelSelect == 2) {
				gernadeButtonlvl1.SetActive (true);
			}
			else
			{
				gernade_video_button.SetActive (true);
			}

			if (gun_enable_btn.activeSelf == false) {
				gun_enable_btn.SetActive(true);
			}

			if (AdditionalMonsterPanelButton.activeSelf)
			{
				if (LevelSelection.LevelSelect == 1 || LevelSelection.LevelSelect == 2) 
				{
					AdditionalMonsterPanelButton.SetActive (false);
				}
			}
			basicCharacter.transform.Find("ActionCam").gameObject.SetActive(false);
        }
    }

	/// <summary>
	/// Finishes the switch that Transformation began. The branch matches the one Transformation
	/// took, because isTransformed is flipped only after the bodies are swapped. Time.timeScale
	/// returns to 1 first, since the game was paused for the whole delay.
	/// </summary>
	IEnumerator completeTransformation(float timeDelay)
	{
		yield return new WaitForSecondsRealtime (timeDelay);
		
		Time.timeScale = 1;
		isTransforming = false;
		if(!isTransformed)
		{
			transCharacter.SetActive(false);
			basicCharacter.transform.Find("BodyMesh").gameObject.SetActive(true);

			// The robot takes the basic character's position and rotation, which stayed unchanged
			// during the pause.
			basicRobot.transform.position = basicCharacter.transform.position;
			basicRobot.transform.eulerAngles = basicCharacter.transform.eulerAngles;

			basicCharacter.transform.Find("ActionCam").gameObject.SetActive(false);

			basicCharacter.SetActive(false);
			transformationBtn.SetActive(false);
			basicRobot.SetActive(true);
		}
		else
		{
			basicCharacter.transform.position = basicRobot.transform.position;
			basicCharacter.transform.eulerAngles = basicRobot.transform.eulerAngles;

			basicRobot.transform.Find("ActionCam").gameObject.SetActive(false);

			basicRobot.SetActive(false);
			transformationBtn.SetActive(true);
			basicCharacter.SetActive(true);
		}
		GetComponent<FightingSystem>().UpdatePlayer();
		isTransformed = !isTransformed;
		joyStickScript.AssignCharacter();
		UpdateEnemyTarget();
		
		if(Tutorial.isTutorialMode == true)
		{
			Tutorial.canCheckStatus = false;
			Tutorial.progressCount++;
		}
		else
		{
			// Brings back the UI that Transformation cleared with ClearUI.
			GameManager.GetComponent<GameSetup>().ShowUI();
		}
	}

	/// <summary>
	/// Every object tagged Enemy is retargeted. EnemyCar objects are handled only when no
	/// Enemy-tagged object exists, so in a scene with both only the Enemy ones update. Each tagged
	/// object needs the matching AI component.
	/// </summary>
	private void UpdateEnemyTarget()
	{
		if(GameObject.FindGameObjectsWithTag("Enemy").Length != 0)
		{
			GameObject[] targets = GameObject.FindGameObjectsWithTag("Enemy");
			for(int i = 0;i < targets.Length;i++)
			{
				targets[i].GetComponent<EnemyAI>().UpdateTarget();
			}
		}
		else if(GameObject.FindGameObjectsWithTag("EnemyCar").Length != 0)
		{
			GameObject[] targets = GameObject.FindGameObjectsWithTag("EnemyCar");
			for(int i = 0;i < targets.Length;i++)
			{
				targets[i].GetComponent<EnemyCarAI>().UpdateTarget();
			}
		}
	}

	//pressed hulk button
	public void hulk_panel_true()
	{
		// Transforms at once; the panel events are sent afterwards, with a level-specific one
		// added only on levels 1 and 2.
		Transformation ();	
		if(LevelSelection.LevelSelect == 1){
			GameAnalytics.NewDesignEvent ("UINavigation:GamePlayScreen:HulkTransform_btn_clicked_Level1:WatchVideoPanelOpened", 0f);
		}
		if(LevelSelection.LevelSelect == 2){
			GameAnalytics.NewDesignEvent ("UINavigation:GamePlayScreen:HulkTransform_btn_clicked_Level2:WatchVideoPanelOpened", 0f);
		}
		GameAnalytics.NewDesignEvent ("UINavigation:GamePlayScreen:HulkTransform_btn_clicked:WatchVideoPanelOpened", 0f);
	}

	public void WatchRewardedVideo()
	{
		ConsoliPELDERIXUtills.showRewardedVideo ();
	}

	public void hulk_panel_back()
	{
		// Resumes the game and restores the UI without transforming.
		Time.timeScale = 1;	
		hulk_panel.SetActive (false);
		GameManager.GetComponent<GameSetup>().ShowUI();
	}

	//unlock hulk inapppurchase
	public void UnlockHulkButtonPressed()
	{
		Debug.Log ("UnlockHulkButtonPressed");
		// Buys the SKU at index 3 and passes this component, which implements PurchaseSuccessful
		// and PurchaseFailed.
		handlerIAPItem(pelderixInApp.SKUS[3].ID);

		GameAnalytics.NewDesignEvent ("Inapp:GamePlayScreen:HulkTransform_btnClicked", 0f);
	}

	public void handlerIAPItem(string id)
	{
		PELDERIXInAppPurchases.PurchaseItem(id,this);
	}

	public void PurchaseFailed(string Id)
	{
		// Only logs. Indexes 0, 1 and 3 are each checked separately, so an ID matching none of
		// them logs nothing.
		if(pelderixInApp.SKUS[0].ID.Equals(Id))
		{
			Debug.Log("######################## Remove Ads InApp Canceled ###########################");
		}
		if(pelderixInApp.SKUS[1].ID.Equals(Id))
		{
			Debug.Log("######################## Unlock All(Levels) InApp Canceled ###########################");
		}
		if(pelderixInApp.SKUS[3].ID.Equals(Id))
		{
			Debug.Log("######################## Unlock hulk InApp Canceled ###########################");
		}
	}
	
	
	public void PurchaseSuccessful(string Id)
	{
		// Stores UnlockHulk as 1 and transforms at once; successful purchases of other SKUs are
		// ignored.
		if(Id.Equals(pelderixInApp.SKUS[3].ID))
		{
			PlayerPrefs.SetInt("UnlockHulk",1);		
			Transformation();
		}
	}
}
