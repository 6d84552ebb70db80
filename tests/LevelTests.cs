// Tests of a level: setup, HUD, pause, goal, level complete and failed, end buttons, gun; then the rules they rest on.
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
	/// <summary>
	/// Both selections are static and are set before Load, because the level scene reads them while
	/// it loads. The scene defaults to the prison levels, so city missions must pass "cityLevels"
	/// as well.
	/// </summary>
	static void Level(int mission, int level, string scene = "prisonLevels")
	{
		MissionSelection.MissionSelect = mission;
		LevelSelection.LevelSelect = level;
		Load(scene);
	}

	/// <summary>
	/// GameObject.Find returns only active objects, so On is false both for a missing object and
	/// for one that exists but is hidden.
	/// </summary>
	static bool On(string name) { return GameObject.Find(name) != null; }
	/// <summary>
	/// The instance is fetched on every use so that it always belongs to the current scene, not to
	/// one a later Load has replaced.
	/// </summary>
	static GameSetup Setup { get { return Get<GameSetup>("GameManager"); } }

	// Kills both enemies, then takes the key and reaches the door of the level group whose spawn point is at x.
	static void Clear(int x = 0)
	{
		// Moving to z 6 and then to z -6 touches the key and then the door, the same positions
		// GoalCountsKillsThenKeyThenDoor walks. The 1.5 s wait lets the success dialog and the
		// reward settle before the caller asserts.
		Do("Enemy1 ApplyDamage 100", "Enemy2 ApplyDamage 100", "move Player " + x + " 0 6", "move Player " + x + " 0 -6", "wait 1.5");
	}

	[Fact]
	public void SetupByLevelNumber()
	{
		Load("MainMenu");
		PlayerSelection.SelectCount = 3;
		// A selection count of 3 picks the fourth character, so the material's texture must be
		// Player4. Level 2 places the player at x 40 and shows only its own group, Level2.
		Level(1, 2);
		Assert.Null(GameObject.Find("BackgroundMusic"));
		Assert.True(On("Level2") && !On("Level1"));
		Assert.Equal(new Vector3(40f, 0f, 0f), Obj("Player").transform.position);
		Assert.Equal("Level 02", Text("levelNoText"));
		Assert.Equal("Player4", Setup.playerMaterial.mainTexture.name);
		Assert.Equal(Vector3.zero, Obj("PrisonEnviornment(Clone)").transform.position);
		Assert.Contains("Note watch out", Text("missionStatement"));
		Assert.True(Get<AudioSource>("GameManager").isPlaying);
		Assert.Equal("gamePlay", Get<AudioSource>("GameManager").clip.name);
		Assert.False(Get<Light>("directionallight").enabled);
		Assert.Equal(0f, RenderSettings.ambientSkyColor.a);
		// The ambient alpha is checked at both ends of its fade: 0 at load and 1 once just over 5
		// s have passed.
		Do("wait 5.1");
		Assert.Equal(1f, RenderSettings.ambientSkyColor.a);
	}

	[Fact]
	public void PlayStartsCountdownAndHints()
	{
		Coins = 300;
		Level(1, 2);
		Do("GameManager btn_Play");
		Assert.True(On("gamePlayBar") && On("swipeSprite") && !On("missionStatementDialogue"));
		// After 7 s the swipe hint has given way to NewFeature1. After 8 s more, 15 s in all, the
		// level-2 timer reads 45 of 60, so it counts down from the level's limit. The HUD also
		// copies the stored balance of 300.
		Do("wait 7");
		Assert.True(On("NewFeature1") && !On("swipeSprite") && !On("hints"));
		Do("wait 8");
		Assert.Equal("045/060", Text("timeText"));
		Assert.Equal("0/2", Text("targetText"));
		Assert.Equal("300", Text("coinsText"));
	}

	[Fact]
	public void PauseResumeHowToPlayAndBonus()
	{
		Level(1, 1);
		Do("GameManager btn_Play", "key Escape");
		Assert.True(On("pauseDialogue") && !On("gamePlayBar"));
		Assert.Equal(0f, Time.timeScale);
		Do("GameManager Resume");
		Assert.True(!On("pauseDialogue") && On("gamePlayBar"));
		Assert.Equal(1f, Time.timeScale);
		Do("GameManager HowToPlay");
		Assert.True(On("howToPlay"));
		Do("GameManager btn_Bonus");
		Assert.True(On("Lvl4and5Statement"));
		Do("GameManager btn_BonusBackPanel");
		Assert.True(!On("Lvl4and5Statement") && On("gamePlayBar"));
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void GoalCountsKillsThenKeyThenDoor()
	{
		Level(1, 1);
		// The short wait lets the kill count reach the HUD. The balance must read 100 after both
		// kills.
		Do("GameManager btn_Play", "Enemy1 ApplyDamage 100", "Enemy2 ApplyDamage 100", "wait 0.1");
		Assert.Equal("2/2", Text("targetText"));
		Assert.Equal(100, Coins);
		Assert.True(On("Key") && !On("Door"));
		Assert.Equal("Find the key !", Text("InstText"));
		// Touching the key, stepping off and touching it again must count it only once. The target
		// text goes from 2/2 to 3/2, not to 4/2.
		Do("move Player 0 0 6", "move Player 0 0 0", "move Player 0 0 6", "wait 0.1");
		Assert.Equal("3/2", Text("targetText"));
		Assert.Equal("Reach to the door !", Text("InstText"));
		// Reaching the door adds the fourth target: two kills plus the key plus the door.
		Do("move Player 0 0 -6", "wait 0.1");
		Assert.Equal(4, GamePlay.targetCount);
		Level(2, 7, "cityLevels");
		Do("GameManager btn_Play");
		Assert.Equal("0/2", Text("targetText"));
		// The count is forced to 2 in a city level, where two targets are shown. Over 2 s the
		// LevelCompleted log line must appear exactly once, not once per frame.
		GamePlay.targetCount = 2;
		string said = Said("wait 2");
		Assert.Single(System.Text.RegularExpressions.Regex.Matches(said, ":LevelCompleted"));
	}

	[Fact]
	public void LevelCompleteRewardsAndUnlocks()
	{
		Level(1, 1);
		Do("GameManager btn_Play");
		Clear();
		Assert.True(On("successDialogue") && !On("gamePlayBar"));
		// The reward must lie between 400 and 420, and the balance must equal the 100 held before
		// finishing plus the reward.
		int reward = int.Parse(Text("successCoinText"));
		Assert.InRange(reward, 400, 420);
		Assert.Equal(100 + reward, Coins);
		Assert.Equal("Your score is better then 10% users", Text("levelCompletetext"));
		// Finishing mission 1, level 1 stores 2 as the highest open level.
		Assert.Equal(2, PlayerPrefs.GetInt("Mission1LevelOpen"));
	}

	[Fact]
	public void LevelFailedAndRevived()
	{
		Level(1, 1);
		// Level 1 runs out of time within 31 s and first offers more time. After declining,
		// another 31 s brings the time-up dialog with the pause button hidden.
		Do("GameManager btn_Play", "wait 31");
		Assert.True(On("increase_timer_panel"));
		Do("GameManager time_panel_back", "wait 31");
		Assert.True(On("timeUpDialogue") && !On("pauseButton"));
		Level(1, 1);
		// Lethal damage first opens the health panel. Declining it leads to the game-over dialog
		// about 2 s later, and a revive video restores 100 health and gameplay.
		Do("GameManager btn_Play", "Player ApplyDamage 100");
		Assert.True(On("healthpanel"));
		Do("GameManager Health_panel_false", "wait 2.1");
		Assert.True(On("gameOverDialogue") && !On("missionStatementDialogue"));
		Assert.Equal("Retry again", Text("levelfailtext"));
		Do("GameManager ShowRewardedVideo");
		Assert.True(!On("gameOverDialogue") && On("gamePlayBar"));
		Assert.Equal(100f, Get<HealthManager>("Player").currentHealth);
	}

	[Fact]
	public void RestartNextLevelMainMenuAndMonstersPanel()
	{
		Level(1, 5);
		// On level 5, restart first offers the monsters panel. Closing it returns to the mission
		// statement.
		Do("GameManager btn_restart");
		Assert.True(On("unlockallmonsters_panel"));
		Do("GameManager unlock_all_monsters_cross");
		Assert.True(!On("unlockallmonsters_panel") && On("missionStatementDialogue"));
		Do("GameManager Unlock_all_monsters_ButtonPressed");
		// Buying from the panel loads character selection and sets gotoPlayerSelection to 1.
		// ContinueToMissionSelectionOrLoading shows that this flag sends the next continue
		// straight to a level scene.
		Assert.Equal("PlayerSelection", Application.loadedLevelName);
		Assert.Equal(1, PlayerPrefs.GetInt("gotoPlayerSelection"));
		Level(1, 5);
		// Next from mission 1, level 5 moves to mission 2, level 6 in the city scene. The level
		// number keeps counting across missions.
		Do("GameManager btn_next");
		Assert.Equal("cityLevels", Application.loadedLevelName);
		Assert.Equal(2, MissionSelection.MissionSelect);
		Assert.Equal(6, LevelSelection.LevelSelect);
		Level(1, 1);
		Do("GameManager improveScore", "wait 1.9");
		// The load lands about 1.9 s in. Up to nine extra frames are allowed for the scene change,
		// and the loop stops as soon as it happens.
		for (int i = 0; i < 9 && Application.loadedLevelName == "prisonLevels"; i++) Host.Frame();
		Assert.Equal("loadingScene", Application.loadedLevelName);
		Level(1, 1);
		Do("GameManager btn_main");
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void GunLockedOnLevelsOneToThreeThenFiring()
	{
		Level(1, 3);
		// On level 3 the gun panel pauses time and no firing button exists. Closing the panel
		// resumes time.
		Do("GameManager btn_Play", "GameManager lvl1_2_gun_panel_opened");
		Assert.True(On("UseGunInLevel3Panel") && !On("firing_btn"));
		Assert.Equal(0f, Time.timeScale);
		Do("GameManager lvl1_2_gun_panel_back");
		Assert.Equal(1f, Time.timeScale);
		Level(1, 4);
		Do("GameManager btn_Play", "GameManager lvl1_2_gun_panel_opened");
		Assert.True(On("firing_btn") && On("knife_btn") && !On("lvl1_2_gun_btn"));
		// Enemy1 is moved next to the player before firing. One shot lowers its health from 100 to
		// 75.
		Do("move Enemy1 120.3 0 10", "GameManager Firing");
		Assert.Equal(75f, GameObject.Find("Enemy1").GetComponent<HealthManager>().currentHealth);
	}

	[Fact]
	public void LevelsRepeatInGroupsOfFive()
	{
		// Levels 3, 8, 13 and 18 all show group 3 and spawn at SpawnPoint3. Group is ((level - 1)
		// mod 5) + 1; for example, level 8 gives 7 mod 5 = 2, and 2 + 1 = 3.
		foreach (int level in new[] { 3, 8, 13, 18 })
		{
			Level(1, level);
			Assert.True(On("Level3") && !On("Level2") && !On("Level4"));
			Assert.Equal(Obj("SpawnPoint3").transform.position, Obj("Player").transform.position);
			Do("GameManager btn_Play", "Enemy1 ApplyDamage 100", "Enemy2 ApplyDamage 100");
			// The key appears at the group's fixed point (80, 1, 6) once both enemies are dead.
			Assert.Equal(new Vector3(80f, 1f, 6f), GameObject.Find("Key").transform.position);
		}
	}

	[Fact]
	public void RewardIsShareOfTimeLeftPlusHealthAndTargets()
	{
		Level(1, 1);
		Do("GameManager btn_Play");
		// Time counting is turned off so the values set here are not changed before the frame
		// reads them. With 45 s on the clock and 80 health, the reward must read 330.
		Setup.isTimeCount = false;
		GameSetup.timePassed = 45f;
		Get<HealthManager>("Player").currentHealth = 80f;
		GameSetup.isLevelFinish = true;
		Host.Frame();
		Assert.Equal("330", Text("successCoinText"));
		// Only maxTime, timePassed and the ad flag change here, yet the next frame must show 280.
		// The reward therefore depends on the time share, not on timePassed alone.
		Setup.maxTime = 0.5f;
		GameSetup.timePassed = 0.25f;
		GameSetup.adShow = true;
		Host.Frame();
		Assert.Equal("280", Text("successCoinText"));
	}

	[Fact]
	public void ScoreBandsStartAtTheirEdges()
	{
		Level(1, 1);
		GameSetup.adShow = false;
		// Each entry is the lowest balance of its band. For example, 149 still gets 10% and 150
		// starts 20%. A balance of 0 gets the improve and retry messages instead, and 12000 stays
		// in the top band of 90%.
		int[] edges = { 0, 1, 149, 150, 400, 800, 1800, 3000, 5000, 7000, 9000, 12000 };
		int[] bands = { 0, 10, 10, 20, 30, 40, 50, 60, 70, 80, 90, 90 };
		for (int i = 0; i < edges.Length; i++)
		{
			Coins = edges[i];
			// Both the finish and the fail handlers run for each balance, so the success text and
			// the fail text are checked against the same band.
			Do("GameManager LevelFinish 0", "GameManager GameOver 0");
			Assert.Equal(i == 0 ? "Improve your score" : "Your score is better then " + bands[i] + "% users", Text("levelCompletetext"));
			Assert.Equal(i == 0 ? "Retry again" : "Your score is less then " + bands[i] + "% users", Text("levelfailtext"));
		}
	}

	[Fact]
	public void FinishingOpensTheNextLevelAndEveryFifthTheNextMission()
	{
		Level(1, 5);
		// Finishing level 5 opens level 6 and the second mission. Finishing level 7, which is
		// second in mission 2, opens that mission's third level. Finishing level 1 while 5 levels
		// are open keeps 5, so the open count never drops.
		Do("GameManager LevelFinish 0", "wait 0.1");
		Assert.Equal(6, PlayerPrefs.GetInt("Mission1LevelOpen"));
		Assert.Equal(2, PlayerPrefs.GetInt("MissionOpen"));
		Level(2, 7, "cityLevels");
		Do("GameManager LevelFinish 0", "wait 0.1");
		Assert.Equal(3, PlayerPrefs.GetInt("Mission2LevelOpen"));
		Assert.Equal(2, PlayerPrefs.GetInt("MissionOpen"));
		PlayerPrefs.SetInt("Mission1LevelOpen", 5);
		Level(1, 1);
		Do("GameManager LevelFinish 0", "wait 0.1");
		Assert.Equal(5, PlayerPrefs.GetInt("Mission1LevelOpen"));
	}

	[Fact]
	public void FailShowsCrashThenGameOverThenTimeUp()
	{
		Level(1, 1);
		Do("GameManager btn_Play");
		// A crash takes precedence over game over, and game over takes precedence over time-up.
		// timePassed is 0 in both cases, so time-up is also true.
		GameSetup.isCrashed = GameSetup.gameOver = true;
		GameSetup.timePassed = 0f;
		Host.Frame();
		Assert.True(On("crashDialogue") && !On("gameOverDialogue") && !On("timeUpDialogue"));
		Level(1, 1);
		Do("GameManager btn_Play");
		GameSetup.gameOver = true;
		GameSetup.timePassed = 0f;
		Host.Frame();
		Assert.True(On("gameOverDialogue") && !On("timeUpDialogue"));
	}

	[Fact]
	public void PauseIsBlockedWhileADialogShows()
	{
		Level(1, 1);
		// Escape does not pause before Play, and it does not pause while the success dialog shows.
		Do("key Escape");
		Assert.False(On("pauseDialogue"));
		Do("GameManager btn_Play");
		Clear();
		Do("key Escape");
		Assert.True(On("successDialogue") && !On("pauseDialogue"));
	}

	[Fact]
	public void CoinUnlocksNeedTheirPriceAndStoreGrantsOnlyWhenPaid()
	{
		Level(1, 1);
		// 9999 coins is below the price of both unlocks, so nothing is granted. 25000 pays for
		// both.
		Coins = 9999;
		Do("GameManager unlock_all_levels", "GameManager remove_ads");
		Assert.Equal(0, PlayerPrefs.GetInt("MissionOpen"));
		Coins = 25000;
		Do("GameManager unlock_all_levels", "GameManager remove_ads");
		Assert.Equal(5, PlayerPrefs.GetInt("MissionOpen"));
		Assert.Equal(5, PlayerPrefs.GetInt("Mission5LevelOpen"));
		Assert.Equal(1, PlayerPrefs.GetInt("RemoveAds"));
		Do("GameManager handlerIAPItem unlock_all_monsters");
		Assert.Equal(0, PlayerPrefs.GetInt("Player8Buy"));
		// The store's answer is replaced by one that always says paid. Only after that does the
		// monsters purchase write Player8Buy.
		PELDERIXInAppPurchases.TestStoreAnswersPaid = id => true;
		Do("GameManager handlerIAPItem unlock_all_monsters");
		Assert.Equal(1, PlayerPrefs.GetInt("Player8Buy"));
	}

	[Fact]
	public void MissionFiveLevelsFailDialogsReviveAndSuccess()
	{
		// The sequence deals lethal damage, declines the health panel, waits for game over, then
		// presses Escape to check that pause stays blocked.
		string[] die = { "Player ApplyDamage 100", "GameManager Health_panel_false", "wait 2.1", "key Escape" };
		Level(1, 1);
		Do("GameManager btn_Play");
		Do(die);
		Assert.True(On("gameOverDialogue") && !On("pauseDialogue"));
		Do("GameManager ShowRewardedVideo", "wait 31", "GameManager time_panel_back", "wait 31", "key Escape");
		Assert.True(On("timeUpDialogue") && !On("pauseDialogue"));
		Level(1, 1);
		// After taking more time and then dying, the revive must keep the clock below 240.
		Do("GameManager btn_Play", "wait 31", "GameManager WatchVideoToIncreaseTime");
		Do(die);
		Do("GameManager ShowRewardedVideo");
		Assert.True(!On("gameOverDialogue") && GameSetup.timePassed < 240f);
		// Level 21 wraps back to group 1, so the player spawns at SpawnPoint1.
		Level(5, 21);
		Assert.True(On("Level1") && !On("Level2"));
		Assert.Equal(Obj("SpawnPoint1").transform.position, Obj("Player").transform.position);
		Do("GameManager btn_Play");
		Clear();
		int coins = Coins;
		// Once the level is won, waiting 31 s opens no time panel and leaves the balance
		// unchanged.
		Do("wait 31");
		Assert.True(On("successDialogue") && !On("increase_timer_panel"));
		Assert.Equal(coins, Coins);
		Assert.InRange(coins, 500, 520);
	}
}
