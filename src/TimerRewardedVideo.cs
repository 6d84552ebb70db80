/*
 * Pauses the game and opens the increase-timer panel once GameSetup.timePassed is 30 or less,
 * until the player declines through time_panel_back, which sets backbool. time_increase instead
 * adds 210 to the timer, resumes the game and redraws the time text.
 */
using UnityEngine;
using GameAnalyticsSDK;

public class TimerRewardedVideo : MonoBehaviour {

	public GameSetup gameSetup;
	public GameObject	increase_timer_panel;
	public static bool timer_rewarded_video_bool;

	public RobotTransformation Rb;


	public bool backbool;
	// Use this for initialization
	void Start () {

		backbool = false;
	
	}
	
	// Update is called once per frame
	void Update () {
	
		// Checked every frame, so while the panel stays open ClearUI and the analytics event
		// repeat each frame.
		if( GameSetup.timePassed <= 30f)
		{
			if(backbool == false){
				Time.timeScale = 0;
				increase_timer_panel.SetActive(true);
				gameSetup.ClearUI();
				backbool = false;
				GameAnalytics.NewDesignEvent ("UINavigation:GamePlayScreen:TimeUp_Rewarded_Panel:PanelOpened", 0f);
			}
		}

	}

	public void time_increase()
	{
		increase_timer_panel.SetActive (false);
		Time.timeScale = 1;
		GameSetup.timePassed += 210;
		// For example, 12.4 + 210 = 222.4 is shown as "222", then "/" and maxTime padded to three
		// digits.
		gameSetup.timeText.text = Mathf.Round(GameSetup.timePassed).ToString("000") + "/" + gameSetup.maxTime.ToString("000");
		gameSetup.ShowUI ();
		if(RobotTransformation.isTransformed == true)
		{
			Rb.StaminaBar.fillAmount = 1f;
		}
		GameAnalytics.NewDesignEvent ("RewardedVideo:GamePlayScreen:increasetime:VideoCompleted", 0f);

	}

	public void time_panel_back()
	{
		increase_timer_panel.SetActive(false);
		Time.timeScale = 1;	
		gameSetup.ShowUI ();
		backbool = true;
	}

}
