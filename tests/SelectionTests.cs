// Tests of player, mission and level selection and loading, from the main menu on, and the rules they rest on.
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SelectionTests : GameTest
{
	/// <summary>
	/// Open reads a button's interactable flag, while Active reads a GameObject's own active flag.
	/// </summary>
	static bool Open(string button) { return Get<Button>(button).interactable; }
	static bool Active(string name) { return Obj(name).activeSelf; }
	static string Scene { get { return Application.loadedLevelName; } }

	[Fact]
	public void BrowseTheEightCharacters()
	{
		Load("MainMenu");
		// One step right selects character 1 and shows both arrows. The target position grows by 4
		// per step.
		Do("MainMenu btn_play", "PlayerSelection SelectionBtn right", "wait 1");
		Assert.Equal(1, PlayerSelection.SelectCount);
		Assert.True(Active("leftBtn") && Active("rightBtn"));
		Assert.Equal(4, Get<PlayerSelection>("PlayerSelection").desiredPosition);
		float x = Obj("PlayerSelection").transform.position.x;
		Do("wait 2");
		// After 1 s the selector is past x 1, and 2 s later it is at least 0.5 further on, so it
		// glides rather than jumping.
		Assert.InRange(x, 1f, Obj("PlayerSelection").transform.position.x - 0.5f);
	}

	[Fact]
	public void SelectionClampsAtBothEnds()
	{
		Load("PlayerSelection");
		// Left at character 0 stays at 0 and hides the left arrow. Nine steps right stop at 7,
		// position 28, and hide the right arrow.
		Do("PlayerSelection SelectionBtn left");
		Assert.Equal(0, PlayerSelection.SelectCount);
		Assert.Equal(0, Get<PlayerSelection>("PlayerSelection").desiredPosition);
		Assert.False(Active("leftBtn"));
		for (int i = 0; i < 9; i++) Do("PlayerSelection SelectionBtn right");
		Assert.Equal(7, PlayerSelection.SelectCount);
		Assert.Equal(28, Get<PlayerSelection>("PlayerSelection").desiredPosition);
		Assert.False(Active("rightBtn"));
	}

	[Fact]
	public void BuyACharacterWithCoins()
	{
		// Character 0 is free. Character 1 costs 500: buying it from 600 leaves 100 and enables
		// select. Character 2 costs 1000, which 100 cannot pay.
		Coins = 600;
		Load("PlayerSelection");
		Assert.Equal("Free", Text("buyText"));
		Assert.True(Open("SelectBtn"));
		Do("PlayerSelection SelectionBtn right");
		Assert.Equal("500", Text("buyText"));
		Assert.True(Open("BuyBtn"));
		Assert.False(Open("SelectBtn"));
		Do("PlayerSelection BuyButton");
		Assert.Equal("Bought", Text("buyText"));
		Assert.Equal("100", Text("coins"));
		Assert.True(Open("SelectBtn") && !Open("BuyBtn"));
		Do("PlayerSelection SelectionBtn right");
		Assert.Equal("1000", Text("buyText"));
		Assert.False(Open("BuyBtn"));
	}

	[Fact]
	public void PriceTestMeetsThePriceExactly()
	{
		// Buy is enabled at exactly 1000. It is disabled one frame after the balance drops to 999,
		// so the price is checked every frame.
		Coins = 1000;
		Load("PlayerSelection");
		Do("PlayerSelection SelectionBtn right", "PlayerSelection SelectionBtn right");
		Assert.True(Open("BuyBtn"));
		Coins = 999;
		Do("wait 0.1");
		Assert.False(Open("BuyBtn"));
	}

	[Fact]
	public void EarnCoinsPanelVideosAndStore()
	{
		Load("MainMenu");
		// The earn-coins panel opens about 5 s after changing the selection. Its video writes
		// Player2Buy and closes the panel.
		Do("MainMenu btn_play", "PlayerSelection SelectionBtn right", "wait 4.9");
		Assert.False(Active("EarnCoinPanel"));
		Do("wait 0.2");
		Assert.True(Active("EarnCoinPanel"));
		Assert.False(Active("Player2"));
		Do("PlayerSelection WatchRewardedVideo");
		Assert.Equal(1, PlayerPrefs.GetInt("Player2Buy"));
		Assert.False(Active("EarnCoinPanel"));
		// The ads helper's video adds 50 (100 to 150), and by then Player2 shows.
		Do("UnityAds ShowRewardedVideo");
		Assert.Equal(150, Coins);
		Assert.True(Active("Player2"));
		// The character purchase writes Player8Buy only once the store says paid.
		Do("PlayerSelection PurchaseCharacterPressed");
		Assert.Equal(0, PlayerPrefs.GetInt("Player8Buy"));
		PELDERIXInAppPurchases.TestStoreAnswersPaid = id => true;
		Do("PlayerSelection PurchaseCharacterPressed");
		Assert.Equal(1, PlayerPrefs.GetInt("Player8Buy"));
	}

	[Fact]
	public void WeekRollsOverUnlockButtonsNeedThePriceVideoUnlocksKeepAndShow()
	{
		string dayAgo = System.DateTime.Now.AddDays(-1).ToBinary().ToString();
		// With bonus 6 a day old, the last bonus is claimed and the week restarts. The next claim,
		// bonus 0, stores 1.
		PlayerPrefs.SetString(TimeManagement.DAILY_BONUS_LAST_TIME, dayAgo);
		PlayerPrefs.SetInt(TimeManagement.DAILY_BONUS_NUMBER, 6);
		Load("MainMenu");
		Do("wait 1.1", "DailyBonus GiveBonus 6");
		PlayerPrefs.SetInt(TimeManagement.DONT_SHOW_AGAIN, 1);
		Load("MainMenu");
		Do("wait 1.1", "DailyBonus GiveBonus 0");
		Assert.Equal(1, PlayerPrefs.GetInt(TimeManagement.DAILY_BONUS_NUMBER));
		// A day later only Bonus2 is enabled. Claiming it adds 100, from 150 to 250.
		PlayerPrefs.SetString(TimeManagement.DAILY_BONUS_LAST_TIME, dayAgo);
		PlayerPrefs.SetInt(TimeManagement.DONT_SHOW_AGAIN, 1);
		Load("MainMenu");
		Do("wait 1.1");
		Assert.True(Open("Bonus2") && !Open("Bonus1") && !Open("Bonus3"));
		Do("DailyBonus GiveBonus 1");
		Assert.Equal(250, Coins);

		// The unlock buttons need 10000: both are disabled at 9999 and both enable a frame after
		// reaching 10000.
		Coins = 9999;
		PlayerPrefs.SetInt("MissionOpen", 4);
		Load("MissionSelection");
		Assert.False(Open("unLockLevelMainBtn") || Open("unLockLevelPanelBtn"));
		Coins = 10000;
		Do("wait 0.1");
		Assert.True(Open("unLockLevelMainBtn") && Open("unLockLevelPanelBtn"));
		// The video opens mission 5, and the mission stays open after entering its levels and
		// going back.
		Do("MissionSelection ShowRewardedVideo", "MissionSelection ChangeScene Mission5", "wait 0.1", "LevelSelection OnBtnBack", "wait 0.1");
		Assert.True(Open("Mission5") && !Active("Lock5"));
		Do("MissionSelection ShowRewardedVideo", "wait 0.1");
		Assert.Equal(5, PlayerPrefs.GetInt("MissionOpen"));
		Assert.Empty(Host.Errors);

		// A character unlocked by the earn-coins video stays unlocked and shows.
		Load("PlayerSelection");
		Do("PlayerSelection SelectionBtn right", "wait 5.1", "PlayerSelection WatchRewardedVideo");
		Assert.True(Active("Player2") && !Active("EarnCoinPanel"));
	}

	[Fact]
	public void ContinueToMissionSelectionOrLoading()
	{
		Load("PlayerSelection");
		// Continue goes to mission selection. With gotoPlayerSelection set, it goes straight to
		// the city scene and resets the flag to 0.
		Do("PlayerSelection ChangeScene 2");
		Assert.Equal("MissionSelection", Scene);
		PlayerPrefs.SetInt("gotoPlayerSelection", 1);
		Load("PlayerSelection");
		Do("PlayerSelection ChangeScene 2");
		Assert.Equal("cityLevels", Scene);
		Assert.Equal(0, PlayerPrefs.GetInt("gotoPlayerSelection"));
	}

	[Fact]
	public void MissionsOpenFromMissionOpen()
	{
		// With 2 missions open, Mission3 is locked. A video opens the next mission only, and an
		// unpaid purchase leaves 3 open.
		PlayerPrefs.SetInt("MissionOpen", 2);
		Load("MissionSelection");
		Assert.True(Open("Mission2") && !Active("Lock2"));
		Assert.True(!Open("Mission3") && Active("Lock3"));
		Do("MissionSelection ShowRewardedVideo");
		Assert.True(Open("Mission3") && !Active("Lock3"));
		Assert.False(Open("Mission4"));
		Do("MissionSelection UnlocklevelsButtonPressed");
		Assert.Equal(3, PlayerPrefs.GetInt("MissionOpen"));
		PELDERIXInAppPurchases.TestStoreAnswersPaid = id => true;
		Do("MissionSelection UnlocklevelsButtonPressed");
		// The paid purchase stores 5 open levels in mission 3. UnlockLevels costs 10000 (10500 to
		// 500) and opens mission 5.
		Assert.Equal(5, PlayerPrefs.GetInt("Mission3LevelOpen"));
		Coins = 10500;
		Do("MissionSelection UnlockLevels");
		Assert.True(Open("Mission5") && !Active("Lock5"));
		Assert.Equal(500, Coins);
	}

	[Fact]
	public void ChooseAMissionAndGoBack()
	{
		Load("MissionSelection");
		Do("MissionSelection ChangeScene Mission3");
		Assert.Equal(3, MissionSelection.MissionSelect);
		Assert.Equal("LevelSelection", Scene);
		// Back goes from level selection to mission selection, then from mission selection to
		// character selection.
		Do("LevelSelection OnBtnBack");
		Assert.Equal("MissionSelection", Scene);
		Do("MissionSelection OnBtnBack");
		Assert.Equal("PlayerSelection", Scene);
	}

	[Fact]
	public void LevelsOpenPerMission()
	{
		PlayerPrefs.SetInt("Mission2LevelOpen", 3);
		Load("MissionSelection");
		// With 3 levels open, Level4 is disabled. The monsters panel appears about 1 s in: hidden
		// at 0.9 s, shown at 1.1 s.
		Do("MissionSelection ChangeScene Mission2", "wait 0.9");
		Assert.True(Open("Level3") && !Open("Level4"));
		Assert.False(Active("monsterinappPanel"));
		Do("wait 0.2");
		Assert.True(Active("monsterinappPanel"));
		// The video opens the next level only. The paid purchase opens all five levels and also
		// writes Player8Buy.
		Do("LevelSelection My_rewarded_video");
		Assert.True(Open("Level4") && !Open("Level5"));
		Assert.False(Active("watchVideoPanel"));
		Do("LevelSelection UnlocklevelsButtonPressed");
		Assert.Equal(0, PlayerPrefs.GetInt("Mission5LevelOpen"));
		PELDERIXInAppPurchases.TestStoreAnswersPaid = id => true;
		Do("LevelSelection UnlocklevelsButtonPressed", "LevelSelection PurchaseCharacterPressed");
		Assert.True(Open("Level5"));
		Assert.Equal(5, PlayerPrefs.GetInt("Mission5LevelOpen"));
		Assert.Equal(1, PlayerPrefs.GetInt("Player8Buy"));
	}

	[Fact]
	public void UnlockCountsClampOneToFive()
	{
		// Stored counts are clamped: 9 missions become 5 and 7 levels become 5. -1 missions leaves
		// only mission 1, and a mission with no key opens one level.
		PlayerPrefs.SetInt("MissionOpen", 9);
		PlayerPrefs.SetInt("Mission1LevelOpen", 7);
		Load("MissionSelection");
		Assert.Equal(5, PlayerPrefs.GetInt("MissionOpen"));
		Do("MissionSelection ChangeScene Mission1", "wait 0.1");
		Assert.Equal(5, PlayerPrefs.GetInt("Mission1LevelOpen"));
		PlayerPrefs.SetInt("MissionOpen", -1);
		Load("MissionSelection");
		Assert.True(Open("Mission1") && !Open("Mission2"));
		Do("MissionSelection ChangeScene Mission4", "wait 0.1");
		Assert.Equal(1, PlayerPrefs.GetInt("Mission4LevelOpen"));
		Assert.True(Open("Level1") && !Open("Level2"));
	}

	[Fact]
	public void ChooseALevelThenLoading()
	{
		Load("MissionSelection");
		// The level number is (mission - 1) * 5 + button number; mission 2, Level3 gives 5 + 3 =
		// 8. The loading screen stays about 4 s before the city scene loads.
		Do("MissionSelection ChangeScene Mission2", "LevelSelection OnBtnLevel Level3");
		Assert.Equal(8, LevelSelection.LevelSelect);
		Assert.True(Active("loading"));
		Do("wait 3.8");
		Assert.Equal("LevelSelection", Scene);
		Do("wait 0.2");
		Assert.Equal("cityLevels", Scene);
	}

	[Fact]
	public void LevelNumberFromMissionAndButton()
	{
		Load("MissionSelection");
		Do("MissionSelection ChangeScene Mission1", "LevelSelection OnBtnLevel Level5");
		// Mission 1, Level5 gives 0 + 5 = 5. Mission 2, Level1 gives 6, and mission 5, Level5
		// gives 20 + 5 = 25.
		Assert.Equal(5, LevelSelection.LevelSelect);
		Assert.Equal(5, PlayerPrefs.GetInt("Mission4LevelOpen"));
		Load("MissionSelection");
		Do("MissionSelection ChangeScene Mission2", "LevelSelection OnBtnLevel Level1");
		Assert.Equal(6, LevelSelection.LevelSelect);
		Assert.Equal(1, PlayerPrefs.GetInt("RemoveAds"));
		Load("MissionSelection");
		Do("MissionSelection ChangeScene Mission5", "LevelSelection OnBtnLevel Level5");
		Assert.Equal(25, LevelSelection.LevelSelect);
	}

	[Fact]
	public void LoadingOpensPrisonOrCity()
	{
		// The loading scene picks the level scene from the mission: mission 5 gives the prison and
		// mission 4 the city.
		MissionSelection.MissionSelect = 5;
		Load("loadingScene");
		Do("wait 0.1");
		Assert.Equal("prisonLevels", Scene);
		MissionSelection.MissionSelect = 4;
		Load("loadingScene");
		Do("wait 0.1");
		Assert.Equal("cityLevels", Scene);
	}

	[Fact]
	public void UnityAdsVideoRewardsTheMenuOfEachScene()
	{
		Load("MainMenu");
		// In mission selection the ads video adds 50. In level selection it opens the next level
		// instead, leaving the balance at 150.
		Do("MainMenu btn_play", "PlayerSelection ChangeScene 2", "UnityAds ShowRewardedVideo");
		Assert.Equal(150, Coins);
		Do("MissionSelection ChangeScene Mission1", "UnityAds ShowRewardedVideo");
		Assert.Equal(150, Coins);
		Assert.True(Open("Level2") && !Open("Level3"));
	}
}
