/*
 * Keeps one ad manager alive across scenes, initialises Unity Ads and shows a rewarded video
 * placement. The result callback raises one of three static events, which the live instance
 * subscribes to in OnEnable. On completion it forwards the reward to the selection script of the
 * active scene. Separately, it counts unscaled time in minutes and sets canShowUnlockReward once
 * maxTriggerMints is reached.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

public class UnityAdvertisement : MonoBehaviour {

	public delegate void RewardedVideoClicked();
	public static event RewardedVideoClicked OnRewardedVideoCompletedEvent;
	public static event RewardedVideoClicked OnRewardedVideoFailedEvent;
	public static event RewardedVideoClicked OnRewardedVideoSkippedEvent;

	private static UnityAdvertisement _instance;
	/// <summary>
	/// Refreshed every frame from Advertisement.IsReady, so other scripts can check it before
	/// calling ShowRewardedVideo.
	/// </summary>
	public static bool isRewardedAvaliable;

	public static bool unlockLevelReady;

	public int maxTriggerMints;
	private int minutesPassed;
	private float timePassed;

	public static bool canShowUnlockReward;

	private static string gameId = "UNITY_ADS_GAME_ID";
	private static string placementId = "rewardedVideo";


	void Start ()
	{
		if (_instance == null)
		{
			_instance = this;
			// The first instance survives scene loads and later copies destroy themselves, but
			// every Start still calls LoadRewardedVideo.
			DontDestroyOnLoad (gameObject);
		}
		else if (_instance != this)
		{
			Destroy (gameObject);
		}
		LoadRewardedVideo ();
	}

	void Update ()
	{
		isRewardedAvaliable = Advertisement.IsReady (placementId);

		// Because of the int cast, a minute counts only after 61 whole seconds, and the leftover
		// fraction is dropped when timePassed resets.
		if ((int)timePassed > 60)
		{
			this.minutesPassed += 1;	
			timePassed = 0;
			Debug.Log ("Minutes " + minutesPassed);
		}
		// While canShowUnlockReward stays true, no time is counted.
		if (!canShowUnlockReward)
		{
			timePassed += Time.unscaledDeltaTime;
			RealTimeCalculation ();
		}
	}

	public void RealTimeCalculation()
	{
		// For example, with maxTriggerMints 3 the flag turns true after three counted minutes,
		// about 183 s of unscaled time; with 0 it turns true on the first Update.
		if (minutesPassed >= maxTriggerMints)
		{
			//Can Show Reward
			timePassed = 0;
			//Can Display the Reward
			canShowUnlockReward = true;
		}
	}

	void OnEnable ()
	{
		// Instance handlers are attached to static events, so OnDisable must detach them to stop
		// calls reaching a destroyed instance.
		OnRewardedVideoCompletedEvent += OnRewardedVideoCompleted;
		OnRewardedVideoFailedEvent += OnRewardedVideoFailed;
		OnRewardedVideoSkippedEvent += OnRewardedVideoSkipped;
	}
	 
	void OnDisable ()
	{
		OnRewardedVideoCompletedEvent -= OnRewardedVideoCompleted;
		OnRewardedVideoFailedEvent -= OnRewardedVideoFailed;
		OnRewardedVideoSkippedEvent -= OnRewardedVideoSkipped;
	}

	public static void LoadRewardedVideo()
	{
		if (Advertisement.isSupported)
		{
			Advertisement.Initialize (gameId, false);
		}

	}

	/// <summary>
	/// The outcome arrives later through HandleShowResult, not as a return value.
	/// </summary>
	public static void ShowRewardedVideo()
	{
		ShowOptions options = new ShowOptions
		{
			resultCallback = HandleShowResult
		};
		Advertisement.Show (placementId, options);
	}

	private static void HandleShowResult(ShowResult result)
	{
		switch (result)
		{
		// Each outcome raises its event and then initialises ads again for the next show.
		case ShowResult.Finished:
			Debug.Log("Rewarded Video Finished");
			OnRewardedVideoCompletedEvent();
			LoadRewardedVideo();
			break;
		case ShowResult.Failed:
			Debug.Log("Rewarded Video Failed");
			OnRewardedVideoFailedEvent();
			LoadRewardedVideo();
			break;
		case ShowResult.Skipped:
			Debug.Log("Rewarded Video Skipped");
			OnRewardedVideoSkippedEvent();
			LoadRewardedVideo();
			break;
		}
	}

	void OnRewardedVideoCompleted()
	{
		Debug.Log("After Rewarded Video Completed");
		Scene scene = SceneManager.GetActiveScene();
		// Build indices 0 to 3 map to the main menu and the player, mission and level selection
		// scripts; in any other scene the reward is not forwarded.
		if (scene.buildIndex == 0)
		{
			FindObjectOfType <MainMenu>().RewardedVideoCompleted();
		}
		else if (scene.buildIndex == 1)
		{
			FindObjectOfType <PlayerSelection> ().RewardedVideoCompleted();
		}
		else if (scene.buildIndex == 2)
		{
			FindObjectOfType <MissionSelection> ().RewardedVideoCompleted();
		}
		else if (scene.buildIndex == 3)
		{
			FindObjectOfType <LevelSelection> ().RewardedVideoCompleted();
		}
	}

	void OnRewardedVideoFailed()
	{
		Debug.Log("After Rewarded Video Failed");
	}

	void OnRewardedVideoSkipped ()
	{
		Debug.Log("After Rewarded Video Skipped");
	}

}
