/*
 * Routes rewarded-video completions to the matching reward. Each WatchVideo method raises one
 * static flag on the class that owns that reward, lowers the other seven, and asks the ad SDK to
 * show a rewarded video. All of them except WatchVideoToTranform pause the game first. When the
 * SDK's completed event fires, RewardedComplete calls the reward method whose flag is up and then
 * clears every flag. The subscription exists only while this component is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class HandlingRewarded : MonoBehaviour
{
    /// <summary>
    /// RewardedComplete only uses the field whose flag is raised, so a reward that is never
    /// requested never dereferences its field.
    /// </summary>
    public LaserRewardedVideo LRV;
    public RobotTransformation Rb;
    public Hulk_rewarded_video Hrv;
    public HealthRewardedVideo HealthRV;
    public TimerRewardedVideo trv;
    public KnifeAttack KA;
    public GameSetup GS;
   
    void OnEnable()
    {
        // Subscribing in OnEnable and removing in OnDisable keeps the static event from calling
        // into a disabled or destroyed component.
        ConsoliAds.onRewardedVideoAdCompletedEvent += RewardedComplete;
    }
    void OnDisable()
    {
        ConsoliAds.onRewardedVideoAdCompletedEvent -= RewardedComplete;
    }
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
   

   /// <summary>
   /// The Watch methods each set exactly one flag, and a completion clears them all, so it grants
   /// only the reward its Watch chose.
   /// </summary>
   public void RewardedComplete()
    {
        if (LaserRewardedVideo.LASERRewardedVideobool)
        {
            LRV.LaserLightOff();
        }


        if (RobotTransformation.transformationbool)
        {
            Rb.Transformation();
        }

        if (Hulk_rewarded_video.hulkrewardedbool)
        {
            Hrv.jump_and_destroy();
        }

        if (HealthRewardedVideo.healthincreasebool)
        {
            HealthRV.health_increase();
        }

        if (TimerRewardedVideo.timer_rewarded_video_bool)
        {
            trv.time_increase();
        }

        if (KnifeAttack.KnifeAttckbool)
        {
            KA.CollectedKnife();
        }

        if (KnifeAttack.KnifeVideoBool)
        {
            KA.ButtonFunction_CollectedKnife();
        }

        if (GameSetup.move_to_next_level_bool)
        {
            GS.MovetoNextLevelOnVideoComplete();
        }
        // Clearing all eight flags after the calls means a second completion event without a new
        // Watch call grants nothing.
        RobotTransformation.transformationbool = LaserRewardedVideo.LASERRewardedVideobool = Hulk_rewarded_video.hulkrewardedbool =
            HealthRewardedVideo.healthincreasebool = TimerRewardedVideo.timer_rewarded_video_bool = KnifeAttack.KnifeAttckbool =
            KnifeAttack.KnifeVideoBool = GameSetup.move_to_next_level_bool = false;


    }

    /// <summary>
    /// Unlike the other Watch methods, this one leaves Time.timeScale unchanged, so play continues
    /// while the video is requested.
    /// </summary>
    public void WatchVideoToTranform()
    {
        RobotTransformation.transformationbool = true;
        LaserRewardedVideo.LASERRewardedVideobool = false;
        Hulk_rewarded_video.hulkrewardedbool = false;
        HealthRewardedVideo.healthincreasebool = false;
        TimerRewardedVideo.timer_rewarded_video_bool = false;
        KnifeAttack.KnifeAttckbool = false;
        KnifeAttack.KnifeVideoBool = false;
        GameSetup.move_to_next_level_bool = false;
        
        // The flags are set before the video is requested, so the completion handler sees the
        // chosen reward whenever the event arrives.
        ConsoliGSSUtills.showRewardedVideo();

        // Levels 1 and 2 log an extra per-level design event in addition to the general one below.
        if (LevelSelection.LevelSelect == 1)
        {
            GameAnalyticsSDK.GameAnalytics.NewDesignEvent("UINavigation:WatchVideoToTransform_level1:Watch_VideoPanelOpened:WatchVideo_btnClicked", 0f);
        }

        if (LevelSelection.LevelSelect == 2)
        {
            GameAnalyticsSDK.GameAnalytics.NewDesignEvent("UINavigation:WatchVideoToTransform_level2:Watch_VideoPanelOpened:WatchVideo_btnClicked", 0f);
        }

        // This general event is logged on every level, so levels 1 and 2 record two events.
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("UINavigation:WatchVideoToTransform:Watch_VideoPanelOpened:WatchVideo_btnClicked", 0f);
    }

    /// <summary>
    /// Raises only hulkrewardedbool, so a completed video calls Hrv.jump_and_destroy.
    /// </summary>
    public void WatchVideoTojump()
    {
        // A timeScale of 0 stops physics, animation and scaled timers while the ad is shown.
        Time.timeScale = 0;
        RobotTransformation.transformationbool = false;
        LaserRewardedVideo.LASERRewardedVideobool = false;
        Hulk_rewarded_video.hulkrewardedbool = true;
        HealthRewardedVideo.healthincreasebool = false;
        TimerRewardedVideo.timer_rewarded_video_bool = false;
        KnifeAttack.KnifeAttckbool = false;
        KnifeAttack.KnifeVideoBool = false;
        GameSetup.move_to_next_level_bool = false;

        ConsoliGSSUtills.showRewardedVideo();

        if (LevelSelection.LevelSelect == 1)
        {
            GameAnalyticsSDK.GameAnalytics.NewDesignEvent("UINavigation:WatchVideoToJump_level1:watch_VideoPanelOpened:WatchVideo_btnClicked", 0f);
        }

        if (LevelSelection.LevelSelect == 2)
        {
            GameAnalyticsSDK.GameAnalytics.NewDesignEvent("UINavigation:WatchVideoToJump_level2:watch_VideoPanelOpened:WatchVideo_btnClicked", 0f);
        }
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("UINavigation:WatchVideoToJump:watch_VideoPanelOpened:WatchVideo_btnClicked", 0f);
    }

    /// <summary>
    /// Raises only the laser flag, so a completed video calls LRV.LaserLightOff.
    /// </summary>
    public void WatchVideoTodisableLaser()
    {
        Time.timeScale = 0;
        RobotTransformation.transformationbool = false;
        LaserRewardedVideo.LASERRewardedVideobool = true;
        Hulk_rewarded_video.hulkrewardedbool = false;
        HealthRewardedVideo.healthincreasebool = false;
        TimerRewardedVideo.timer_rewarded_video_bool = false;
        KnifeAttack.KnifeAttckbool = false;
        KnifeAttack.KnifeVideoBool = false;
        GameSetup.move_to_next_level_bool = false;

        ConsoliGSSUtills.showRewardedVideo();
        // The laser, health, time and knife Watch methods log only the general design event, with
        // no per-level variant.
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("UINavigation:WatchVideoTodisableLaser:watch_VideoPanelOpened:WatchVideo_btnClicked", 0f);
    }

    /// <summary>
    /// Raises only healthincreasebool, which leads to HealthRV.health_increase on completion.
    /// </summary>
    public void WatchVideoToincreaseHealth()
    {
        Time.timeScale = 0;
        RobotTransformation.transformationbool = false;
        LaserRewardedVideo.LASERRewardedVideobool = false;
        Hulk_rewarded_video.hulkrewardedbool = false;
        HealthRewardedVideo.healthincreasebool = true;
        TimerRewardedVideo.timer_rewarded_video_bool = false;
        KnifeAttack.KnifeAttckbool = false;
        KnifeAttack.KnifeVideoBool = false;
        GameSetup.move_to_next_level_bool = false;

        ConsoliGSSUtills.showRewardedVideo();
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("UINavigation:WatchVideoToincreaseHealth:watch_VideoPanelOpened:WatchVideo_btnClicked", 0f);
    }

    /// <summary>
    /// Raises only timer_rewarded_video_bool, which leads to trv.time_increase on completion.
    /// </summary>
    public void WatchVideoToIncreaseTime()
    {
        Time.timeScale = 0;
        RobotTransformation.transformationbool = false;
        LaserRewardedVideo.LASERRewardedVideobool = false;
        Hulk_rewarded_video.hulkrewardedbool = false;
        HealthRewardedVideo.healthincreasebool = false;
        TimerRewardedVideo.timer_rewarded_video_bool = true;
        KnifeAttack.KnifeAttckbool = false;
        KnifeAttack.KnifeVideoBool = false;
        GameSetup.move_to_next_level_bool = false;

        ConsoliGSSUtills.showRewardedVideo();
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("UINavigation:WatchVideoToIncreaseTime:watch_VideoPanelOpened:WatchVideo_btnClicked", 0f);
    }

    /// <summary>
    /// KnifeAttckbool and KnifeVideoBool are separate flags. This one leads to KA.CollectedKnife,
    /// while WatchVideotoUseKnife leads to KA.ButtonFunction_CollectedKnife.
    /// </summary>
    public void WatchVideoToCollectKnife()
    {
        Time.timeScale = 0;
        RobotTransformation.transformationbool = false;
        LaserRewardedVideo.LASERRewardedVideobool = false;
        Hulk_rewarded_video.hulkrewardedbool = false;
        HealthRewardedVideo.healthincreasebool = false;
        TimerRewardedVideo.timer_rewarded_video_bool = false;
        KnifeAttack.KnifeAttckbool = true;
        KnifeAttack.KnifeVideoBool = false;
        GameSetup.move_to_next_level_bool = false;

        ConsoliGSSUtills.showRewardedVideo();
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("UINavigation:WatchVideoToCollectKnife:watch_VideoPanelOpened:WatchVideo_btnClicked", 0f);
    }

    public void WatchVideotoUseKnife()
    {
        Time.timeScale = 0;
        RobotTransformation.transformationbool = false;
        LaserRewardedVideo.LASERRewardedVideobool = false;
        Hulk_rewarded_video.hulkrewardedbool = false;
        HealthRewardedVideo.healthincreasebool = false;
        TimerRewardedVideo.timer_rewarded_video_bool = false;
        KnifeAttack.KnifeAttckbool = false;
        KnifeAttack.KnifeVideoBool = true;
        GameSetup.move_to_next_level_bool = false;

        ConsoliGSSUtills.showRewardedVideo();
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("UINavigation:WatchVideotoUseKnife:watch_VideoPanelOpened:WatchVideo_btnClicked", 0f);
    }

    /// <summary>
    /// move_to_next_level_bool is a static on GameSetup, and completion calls
    /// GS.MovetoNextLevelOnVideoComplete.
    /// </summary>
    public void WatchVideotoMoveNextLevel()
    {
        Time.timeScale = 0;
        RobotTransformation.transformationbool = false;
        LaserRewardedVideo.LASERRewardedVideobool = false;
        Hulk_rewarded_video.hulkrewardedbool = false;
        HealthRewardedVideo.healthincreasebool = false;
        TimerRewardedVideo.timer_rewarded_video_bool = false;
        KnifeAttack.KnifeAttckbool = false;
        KnifeAttack.KnifeVideoBool = false;
        GameSetup.move_to_next_level_bool = true;

        ConsoliGSSUtills.showRewardedVideo();
        GameAnalyticsSDK.GameAnalytics.NewDesignEvent("UINavigation:WatchVideotoMoveNextLevel:watch_VideoPanelOpened:WatchVideo_btnClicked", 0f);
    }
}
