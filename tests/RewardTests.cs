// Tests of transformation and rewards: robot, rewarded videos, jump, laser, health and time panels, store; then their rules.
using UnityEngine;
using Xunit;

public class RewardTests : GameTest
{
	static void Play(int level)
	{
		MissionSelection.MissionSelect = 1;
		LevelSelection.LevelSelect = level;
		Load("prisonLevels");
		Do("GameManager btn_Play");
	}

	static bool On(string name) { return GameObject.Find(name) != null; }
	/// <summary>
	/// Shown reads activeSelf through Obj, so it can report hidden objects that On could not find.
	/// </summary>
	static bool Shown(string name) { return Obj(name).activeSelf; }
	static float Health(string body) { return Get<HealthManager>(body).currentHealth; }
	static bool Shaking { get { return Get<CameraShake>("Pivot").enabled; } }
	static int Pref(string key) { return PlayerPrefs.GetInt(key); }

	[Fact]
	public void TransformIntoTheRobotAndBack()
	{
		Play(1);
		// 30 damage leaves 70 health. At 3.4 s into the transformation, time is stopped and only
		// transCharacter shows. By 3.6 s the robot has replaced the player and time runs again.
		Do("Player ApplyDamage 30", "GameManager hulk_panel_true", "wait 3.4");
		Assert.Equal(0f, Time.timeScale);
		Assert.True(On("transCharacter") && !On("basicRobot") && !On("BodyMesh"));
		Do("wait 0.2");
		GameObject robot = GameObject.Find("basicRobot");
		Assert.True(robot != null && !On("Player") && !On("transCharacter") && On("prisonertransformationBtn") && !On("transformationBtn"));
		Assert.Equal(1f, Time.timeScale);
		// The robot keeps the player's 70 health. The fighting system, the joystick and the
		// enemies' target must all point at the robot.
		Assert.Equal(70f, Health("basicRobot"));
		Assert.Same(robot, Get<FightingSystem>("GameManager").player);
		Assert.Same(robot, Get<JoystickEvent>("GameManager").character);
		Assert.Same(robot.transform, GameObject.Find("Enemy1").GetComponent<EnemyAI>().target);
		// Turning back carries the damage taken as the robot: 70 - 20 = 50. The enemy's target
		// returns to the player.
		Do("basicRobot ApplyDamage 20", "GameManager prisoner", "wait 1.1");
		Assert.True(On("Player") && On("BodyMesh") && !On("basicRobot") && On("transformationBtn"));
		Assert.Equal(50f, Health("Player"));
		Assert.Same(Obj("Player").transform, GameObject.Find("Enemy1").GetComponent<EnemyAI>().target);
	}

	[Fact]
	public void RewardedVideosGrantTheirReward()
	{
		Play(2);
		// Each video grants its own item: the knife pickup, then the knife use that swaps to the
		// gun button, then the transformation.
		Do("GameManager WatchVideoToCollectKnife");
		Assert.True(On("knife") && On("knife_attack_btn") && !On("KnifePickup"));
		Do("GameManager WatchVideotoUseKnife");
		Assert.True(!On("knife_btn") && !On("gun") && On("lvl1_2_gun_btn"));
		Do("GameManager WatchVideoToTranform", "wait 3.6");
		Assert.True(On("basicRobot") && !On("Player"));
		// Skipping a level by video loads level 3 and stores 3 as the highest open level.
		Do("GameManager WatchVideotoMoveNextLevel");
		Assert.Equal("prisonLevels", Application.loadedLevelName);
		Assert.Equal(3, LevelSelection.LevelSelect);
		Assert.Equal(3, Pref("Mission1LevelOpen"));
	}

	[Fact]
	public void JumpKillsEnemiesInItsRadiusAndShakesTheCamera()
	{
		Play(1);
		// The jump panel pauses time. The video closes the panel, hides the rewarded button and
		// sets destroy_jump on the robot's animator.
		Do("GameManager hulk_panel_true", "wait 3.6", "basicRobot jump_panel_true");
		Assert.True(On("JumPanel"));
		Assert.Equal(0f, Time.timeScale);
		Do("GameManager WatchVideoTojump");
		Assert.True(!On("JumPanel") && !On("rewarded_jump_button") && On("gamePlayBar"));
		Assert.True(Get<Animator>("basicRobot").GetBool("destroy_jump"));
		// Enemy1, moved next to the robot, dies and the count reads 1/2. Enemy2, out of reach,
		// keeps its 100 health.
		Do("move Enemy1 1 0 2", "basicRobot jump_effect", "wait 0.1");
		Assert.Equal("1/2", Text("targetText"));
		Assert.Equal(100f, GameObject.Find("Enemy2").GetComponent<HealthManager>().currentHealth);
		// The camera shake starts between 2.2 and 2.5 s after the jump and is over by 4.5 s.
		Do("wait 2.2");
		Assert.False(Shaking);
		Do("wait 0.3");
		Assert.True(Shaking);
		Do("wait 2");
		Assert.False(Shaking);
	}

	[Fact]
	public void LaserOffHealthRefillAndMoreTime()
	{
		Play(1);
		// Stepping to x 6 reaches the laser and opens its panel, which stops time.
		Do("move Player 6 0 0", "wait 0.1");
		Assert.True(On("LaserPanel"));
		Assert.Equal(0f, Time.timeScale);
		Do("GameManager WatchVideoTodisableLaser");
		Assert.True(!On("LaserPanel") && !On("LaserLight") && !On("LaserLight_btn"));
		Assert.Equal(1f, Time.timeScale);
		// 85 damage leaves 15 and opens the health panel. The video refills health to 100.
		Do("move Player 0 0 0", "Player ApplyDamage 85", "wait 0.1");
		Assert.True(On("healthpanel"));
		Do("GameManager WatchVideoToincreaseHealth");
		Assert.True(!On("healthpanel") && On("gamePlayBar"));
		Assert.Equal(100f, Health("Player"));
		Do("wait 31");
		Assert.True(On("increase_timer_panel"));
		// The time video sets the clock to between 238 and 240, so the timer text starts with 2.
		Do("GameManager WatchVideoToIncreaseTime");
		Assert.False(On("increase_timer_panel"));
		Assert.InRange(GameSetup.timePassed, 238f, 240f);
		Assert.StartsWith("2", Text("timeText"));
	}

	[Fact]
	public void ExtraMonsterPowersPanelAndInLevelStore()
	{
		Play(1);
		Do("GameManager Monster_panel_open_level1_2");
		Assert.True(On("AdditionalMonsterPowerPanel") && !On("gamePlayBar"));
		Assert.Equal(0f, Time.timeScale);
		Do("GameManager Monster_panel_open_level1_2_back");
		Assert.True(!On("AdditionalMonsterPowerPanel") && On("gamePlayBar"));
		Assert.Equal(1f, Time.timeScale);
		// With unpaid answers the three purchases log cancels and set no keys. The laser stays and
		// no transformation starts.
		string[] buy = { "GameManager DisableLaserButtonPressed", "GameManager HealthIncreaseButtonPressed", "GameManager UnlockHulkButtonPressed" };
		Assert.Contains("Unlock hulk InApp Canceled", Said(buy));
		Assert.Equal(0, Pref("DisableLaser") + Pref("HealthIncrease") + Pref("UnlockHulk"));
		Assert.True(On("LaserLight") && !RobotTransformation.isTransforming);
		PELDERIXInAppPurchases.TestStoreAnswersPaid = id => true;
		// Once paid, each purchase sets its key. The robot unlock starts a transformation, and
		// after 3.6 s the jump is bought on the robot, for four keys in all.
		Do(buy);
		Do("wait 3.6", "basicRobot UnlockJumpButtonPressed");
		Assert.Equal(4, Pref("DisableLaser") + Pref("HealthIncrease") + Pref("UnlockHulk") + Pref("UnlockJump"));
		Assert.True(!On("LaserLight") && On("basicRobot"));
	}

	[Fact]
	public void ButtonsFollowTheLevelAcrossForms()
	{
		Play(1);
		// Level 1 shows the knife and grenade buttons and hides the monster-power and jump
		// buttons. The robot swaps them, and turning back restores them.
		Assert.True(Shown("knife_button_level1") && Shown("gernadeButtonlvl1") && !Shown("AdditionalMonsterPanelButton") && !Shown("jumpbtn"));
		Do("GameManager hulk_panel_true");
		Assert.True(!Shown("knife_button_level1") && !Shown("gernadeButtonlvl1") && Shown("AdditionalMonsterPanelButton") && Shown("jumpbtn"));
		Do("wait 3.6", "GameManager prisoner", "wait 1.1");
		Assert.True(Shown("knife_button_level1") && Shown("gernadeButtonlvl1") && !Shown("AdditionalMonsterPanelButton") && !Shown("jumpbtn"));
		Play(3);
		// Level 3 uses other buttons. The robot hides all of them, including the monster-power
		// button.
		Assert.True(Shown("knife_btn") && Shown("gernade_video_button") && Shown("lvl1_2_gun_btn"));
		Do("GameManager hulk_panel_true");
		Assert.True(!Shown("knife_btn") && !Shown("gernade_video_button") && !Shown("lvl1_2_gun_btn") && !Shown("AdditionalMonsterPanelButton"));
		Do("wait 3.6", "GameManager prisoner", "wait 1.1");
		Assert.True(Shown("knife_btn") && Shown("gernade_video_button") && Shown("lvl1_2_gun_btn"));
	}

	[Fact]
	public void EachWatchMarksOnlyItsReward()
	{
		bool[] flags = null;
		// The handler snapshots eight reward flags each time a video completes. Every watch must
		// leave only its own flag set.
		ConsoliAds.onRewardedVideoAdCompletedEvent += () => flags = new[] { RobotTransformation.transformationbool, Hulk_rewarded_video.hulkrewardedbool,
			LaserRewardedVideo.LASERRewardedVideobool, HealthRewardedVideo.healthincreasebool, TimerRewardedVideo.timer_rewarded_video_bool,
			KnifeAttack.KnifeAttckbool, KnifeAttack.KnifeVideoBool, GameSetup.move_to_next_level_bool };
		Play(1);
		string[] watch = { "WatchVideoToTranform", "WatchVideoTojump", "WatchVideoTodisableLaser", "WatchVideoToincreaseHealth",
			"WatchVideoToIncreaseTime", "WatchVideoToCollectKnife", "WatchVideotoUseKnife", "WatchVideotoMoveNextLevel" };
		for (int i = 0; i < watch.Length; i++)
		{
			// Only the first watch, the transformation, needs 3.6 s to finish. The others are
			// checked at once.
			Do("GameManager " + watch[i], "wait " + (i == 0 ? 3.6 : 0));
			for (int f = 0; f < flags.Length; f++) Assert.Equal(f == i, flags[f]);
		}
		Assert.Empty(Host.Errors);
	}

	[Fact]
	public void UnlockFlagsSkipTheirPanelsAndJumpIsLockedOnlyOnLevelOne()
	{
		// Stored unlocks skip their panels. The laser is removed, and the health request refills
		// the 50 health without a panel.
		PlayerPrefs.SetInt("UnlockJump", 1);
		PlayerPrefs.SetInt("DisableLaser", 1);
		PlayerPrefs.SetInt("HealthIncrease", 1);
		Play(1);
		Do("Player ApplyDamage 50", "GameManager Laser_panel_True", "GameManager Health_panel_true");
		Assert.True(!On("LaserPanel") && !On("LaserLight") && !On("healthpanel"));
		Assert.Equal(100f, Health("Player"));
		Do("GameManager hulk_panel_true", "wait 3.6", "basicRobot jump_panel_true");
		// With the jump unlocked, it fires at once and time is never stopped. On level 2 the jump
		// fires without a panel even with no keys stored.
		Assert.True(!On("JumPanel") && Get<Animator>("basicRobot").GetBool("destroy_jump"));
		Assert.Equal(1f, Time.timeScale);
		PlayerPrefs.DeleteAll();
		Play(2);
		Do("GameManager hulk_panel_true", "wait 3.6", "basicRobot jump_panel_true");
		Assert.True(!On("JumPanel") && Get<Animator>("basicRobot").GetBool("destroy_jump"));
	}

	[Fact]
	public void PanelsOpenAtTheirThresholdsAndTheLaserPanelOnlyOnce()
	{
		Play(1);
		// The first laser contact opens the panel without damage or shake. After declining, a
		// second contact burns 20 (100 to 80) and shakes, with no panel.
		Do("move Player 6 0 0", "wait 0.1");
		Assert.True(On("LaserPanel"));
		Assert.False(Shaking);
		Do("GameManager laser_panel_false", "move Player 0 0 0", "move Player 6 0 0", "wait 0.1");
		Assert.True(!On("LaserPanel") && Shaking);
		Assert.Equal(80f, Health("Player"));
		// 59 more damage leaves 21 and opens no panel. One more point, leaving 20, opens it and
		// stops time.
		Do("move Player 0 0 0", "Player ApplyDamage 59", "wait 0.1");
		Assert.False(On("healthpanel"));
		Do("Player ApplyDamage 1");
		Assert.True(On("healthpanel"));
		Assert.Equal(0f, Time.timeScale);
		Do("GameManager Health_panel_false");
		// Time counting is frozen so each set value holds. The panel opens at 30 but not at 30.01.
		Get<GameSetup>("GameManager").isTimeCount = false;
		GameSetup.timePassed = 30.01f;
		Host.Frame();
		Assert.False(On("increase_timer_panel"));
		GameSetup.timePassed = 30f;
		Host.Frame();
		Assert.True(On("increase_timer_panel"));
		Assert.Equal(0f, Time.timeScale);
	}

	[Fact]
	public void ArmedHitBurnsACarAndCameraAndPanelsFollowTheActiveBody()
	{
		Play(1);
		// The robot touching the laser opens no panel.
		Do("move Player 6 0 0", "GameManager laser_panel_false", "move Player 0 0 0", "GameManager hulk_panel_true", "wait 3.6", "move basicRobot 6 0 0");
		Assert.False(On("LaserPanel"));
		Do("move basicRobot 0 0 0", "GameManager prisoner", "wait 1.1", "Player ApplyDamage 65", "wait 0.1");
		// Back in human form, the action camera is hidden and damage opens the health panel as
		// usual.
		Assert.True(On("Player") && !Shown("ActionCam") && On("healthpanel"));
		MissionSelection.MissionSelect = 2;
		LevelSelection.LevelSelect = 6;
		Load("cityLevels");
		// On city level 6, walking to z 21 and waiting brings out Officer1.
		Do("GameManager btn_Play", "move Player 0 0 21", "wait 2.5", "Player ApplyDamage 85", "wait 0.1");
		Assert.True(On("Officer1") && On("healthpanel"));
		GameObject car = GameObject.Find("PoliceCar");
		float z = car.transform.position.z;
		// Damage is enabled and the player moved 2.2 in front of the car. The car must be
		// destroyed, pushed forward in z and set on fire.
		Do("GameManager Health_panel_false", "Player EnableDamage true", "move Player 0 0 " + (z - 2.2f), "wait 1");
		Assert.True(car.GetComponent<CarDestruction>().isDestroyed && car.transform.position.z > z && On("Fire(Clone)"));
	}
}
