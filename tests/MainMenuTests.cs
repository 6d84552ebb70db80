// Tests of the main menu: coins, play, exit, ads, store, links, privacy policy, daily bonus; then the rules they rest on.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MainMenuTests : GameTest
{
	[Fact]
	public void FirstLaunchTopsCoinsUpTo100()
	{
		// With no stored balance, the first launch tops the balance up to 100.
		Load("MainMenu");
		Assert.Equal(100, Coins);
		Assert.Equal("Your Coins : 100", Text("coinsText"));
		Coins = 250;
		Host.Frame();
		// The main label is prefixed with a tab. It refreshes on the frame after the balance
		// changes.
		Assert.Equal("\t250", Text("coinsTextMain"));
	}

	[Fact]
	public void PlayOpensPlayerSelectionAndBeginOpensLevelSelection()
	{
		Load("MainMenu");
		Do("MainMenu btn_play");
		Assert.Equal("PlayerSelection", Application.loadedLevelName);
		Load("MainMenu");
		Do("MainMenu begin");
		Assert.Equal("LevelSelection", Application.loadedLevelName);
	}

	[Fact]
	public void EscapeShowsExitAdNoRestoresYesQuits()
	{
		Load("MainMenu");
		// The first Escape opens the exit dialog with an ad. The second closes it without one.
		Assert.Contains("exit ad", Said("key Escape"));
		Assert.DoesNotContain("exit ad", Said("key Escape"));
		// The dialog is shown and the play object hidden by hand, so that btn_no's restore of both
		// can be seen.
		Do("MainMenu ActivateObject exitDialogue", "MainMenu DeactivateObject play", "MainMenu btn_no");
		Assert.False(Obj("exitDialogue").activeSelf);
		Assert.True(Obj("play").activeSelf);
		Assert.Contains("exit ad", Said("key Escape"));
		Do("MainMenu btn_yes");
		Assert.True(Host.HasQuit);
	}

	[Fact]
	public void CoinsFromVideoAlterationRemoveAdsAndWipe()
	{
		Load("MainMenu");
		// A video adds 50 (100 to 150) and "+" adds 1000. Removing ads costs 8000 (9000 to 1000),
		// and the R key deletes the stored keys.
		Do("MainMenu ShowRewardedVideo");
		Assert.Equal(150, Coins);
		Do("MainMenu CoinsAlteration +");
		Assert.Equal(1150, Coins);
		Coins = 9000;
		Do("MainMenu removeAds", "MainMenu RemoveAdYes");
		Assert.Equal(1000, Coins);
		Assert.Equal(1, PlayerPrefs.GetInt("RemoveAds"));
		Do("key R");
		Assert.False(PlayerPrefs.HasKey("RemoveAds") || PlayerPrefs.HasKey("CashPref"));
	}

	[Fact]
	public void CoinsFloorAtZeroAndRemoveAdsButtonNeedsThePrice()
	{
		Load("MainMenu");
		Coins = 600;
		// "-" floors the balance at 0 instead of going negative. "*" on 0 leaves 0.
		Do("MainMenu CoinsAlteration -");
		Assert.Equal(0, Coins);
		Do("MainMenu CoinsAlteration *");
		Assert.Equal(0, Coins);
		// The remove-ads button is enabled at exactly 8000 coins and disabled at 7999, each time
		// on the next frame.
		Coins = 7999;
		Host.Frame();
		Assert.False(Get<Button>("removeAdsPanelBtn").interactable);
		Coins = 8000;
		Host.Frame();
		Assert.True(Get<Button>("removeAdsPanelBtn").interactable);
	}

	[Fact]
	public void StoreAnswersUnpaidAndTheFailureIsLogged()
	{
		Load("MainMenu");
		// With the store answering unpaid, each purchase logs its cancel message and writes none
		// of its keys.
		Assert.Contains("Unlock All(Levels) InApp Canceled", Said("MainMenu UnlocklevelsButtonPressed"));
		Assert.Contains("Unlock All features  InApp Canceled", Said("MainMenu Unlock_all_features_ButtonPressed"));
		Assert.False(PlayerPrefs.HasKey("MissionOpen") || PlayerPrefs.HasKey("Player2Buy"));
	}

	[Fact]
	public void PaidPurchasesGrantTheirUnlocks()
	{
		Load("MainMenu");
		PELDERIXInAppPurchases.TestStoreAnswersPaid = id => true;
		// The monsters purchase writes only Player8Buy. The features bundle writes five keys at
		// once.
		Do("MainMenu Unlock_all_monsters_ButtonPressed");
		Assert.Equal(1, PlayerPrefs.GetInt("Player8Buy"));
		Assert.False(PlayerPrefs.HasKey("MissionOpen"));
		Do("MainMenu Unlock_all_features_ButtonPressed");
		Assert.Equal(new[] { 1, 5, 5, 1, 1 }, new[] { "RemoveAds", "MissionOpen", "Mission3LevelOpen", "UnlockJump", "DisableLaser" }.Select(k => PlayerPrefs.GetInt(k)));
	}

	[Fact]
	public void LinksAndFeedbackPrintTheirAddressOrMail()
	{
		Load("MainMenu");
		// All five handlers run under one Said, so their logged output is checked together.
		string said = Said("MainMenu more_apps", "MainMenu rate_us", "MainMenu facebook_page", "MainMenu youtube_page", "MainMenu sendfeedback");
		Assert.Contains("OpenURL: https://apps.example/store/apps/developer", said);
		Assert.Contains("OpenURL: https://apps.example/store/apps/details?id=com.example.sampleapp", said);
		Assert.Contains("OpenURL: https://social.example/", said);
		Assert.Contains("OpenURL: https://video.example/", said);
		Assert.Contains("mail", said);
	}

	[Fact]
	public void RemoveAdsButtonHidesOnceAdsAreRemoved()
	{
		Load("MainMenu");
		Assert.True(Obj("RemoveAdsBtn").activeSelf);
		// The remove-ads flag is read when the scene starts, so the button only hides after a
		// reload.
		Do("MainMenu RemoveAdYes");
		Load("MainMenu");
		Assert.False(Obj("RemoveAdsBtn").activeSelf);
	}

	[Fact]
	public void PrivacyPolicyOpensAndItsFlagClearsTwoSecondsAfterClosing()
	{
		Load("MainMenu");
		Do("PrivacyPolicy PrivacyPolicyButtonHandler");
		Assert.True(Obj("PrivacyPolicyLink").activeSelf);
		Do("PrivacyPolicy PrivacyPolicyLinkHandler");
		Assert.True(Obj("PrivacyPolicyPanel").activeSelf && PrivacyPolicyHandler.isPanelActive);
		Assert.False(Obj("privacyPolicyBtn").activeSelf || Obj("PrivacyPolicyLink").activeSelf);
		// Closing restores the button at once, but isPanelActive stays true for about 2 s: still
		// true at 1.9 s and false by 2.1 s.
		Do("PrivacyPolicy PrivacyPolicyCloseButtonHandler", "wait 1.9");
		Assert.True(Obj("privacyPolicyBtn").activeSelf && !Obj("PrivacyPolicyPanel").activeSelf && PrivacyPolicyHandler.isPanelActive);
		Do("wait 0.2");
		Assert.False(PrivacyPolicyHandler.isPanelActive);
	}

	[Fact]
	public void DailyBonusOffersBonusZeroOnFirstLaunchAndGivesIt()
	{
		Load("MainMenu");
		// The daily bonus panel appears about 1 s after load: hidden at 0.9 s, shown at 1.1 s. On
		// first launch only the first bonus is enabled.
		Do("wait 0.9");
		Assert.False(Obj("DailyBonusPanel").activeSelf);
		Do("wait 0.2");
		Assert.True(Obj("DailyBonusPanel").activeSelf);
		Assert.True(Get<Button>("Bonus1").interactable && !Get<Button>("Bonus2").interactable);
		// Bonus 0 adds 50 (100 to 150), stores 1 as the next bonus and records the time it was
		// claimed.
		Do("DailyBonus GiveBonus 0");
		Assert.Equal(150, Coins);
		Assert.Equal(1, PlayerPrefs.GetInt(TimeManagement.DAILY_BONUS_NUMBER));
		Assert.True(PlayerPrefs.HasKey(TimeManagement.DAILY_BONUS_LAST_TIME));
		Assert.False(Obj("DailyBonusPanel").activeSelf);
	}

	[Theory]
	[InlineData(1.0, 3)]
	[InlineData(3.0, 0)]
	[InlineData(0.01, -1)]
	public void DailyBonusContinuesAfterOneDayAndStartsOverAfterTwo(double daysAgo, int offered)
	{
		// The claim time is stored as a DateTime.ToBinary string. With bonus 3 stored, 1 day later
		// offers bonus 3 and 3 days later offers bonus 0 and writes 0. After 0.01 days no panel
		// shows and 3 is kept.
		PlayerPrefs.SetString(TimeManagement.DAILY_BONUS_LAST_TIME, DateTime.Now.AddDays(-daysAgo).ToBinary().ToString());
		PlayerPrefs.SetInt(TimeManagement.DAILY_BONUS_NUMBER, 3);
		Load("MainMenu");
		Do("wait 2.2");
		Assert.Equal(offered >= 0, Obj("DailyBonusPanel").activeSelf);
		if (offered >= 0) Assert.Equal(new[] { offered }, Enumerable.Range(0, 7).Where(i => Get<Button>("Bonus" + (i + 1)).interactable));
		Assert.Equal(offered == 0 ? 0 : 3, PlayerPrefs.GetInt(TimeManagement.DAILY_BONUS_NUMBER));
	}

	[Fact]
	public void LastDailyBonusStartsOverAndGoldGrantsNoCoins()
	{
		Load("MainMenu");
		// The last bonus, 6, adds no coins and deletes the claim time, so the week starts over.
		Do("wait 1.1", "DailyBonus GiveBonus 6");
		Assert.Equal(100, Coins);
		Assert.False(PlayerPrefs.HasKey(TimeManagement.DAILY_BONUS_LAST_TIME));
	}

	[Fact]
	public void AdsHelperSurvivesSceneLoadsAsOneInstance()
	{
		Load("MainMenu");
		Do("MainMenu btn_play");
		// The ads object is carried into the next scene. After returning to the menu, only one
		// instance must be live.
		Assert.True(Obj("UnityAds").activeInHierarchy);
		Load("MainMenu");
		Host.Frame();
		Assert.Single(Host.Live, g => g.GetComponent<UnityAdvertisement>() != null);
		// The unlock reward is unavailable at first and becomes available after about 125 s.
		Assert.False(UnityAdvertisement.canShowUnlockReward);
		Do("wait 125");
		Assert.True(UnityAdvertisement.canShowUnlockReward);
	}

	[Fact]
	public void MistakenCommandIsReportedAndTheNextRunsOnALoadedScenesFirstFrame()
	{
		Load("MainMenu");
		// Bad commands are reported with their text and do not stop the rest. ChangeScene runs on
		// the new scene's first frame, and there Mission1 is already enabled.
		string said = Said("wait abc", "load 99", "MainMenu ActivateObject NoSuchObj", "MainMenu btn_play", "PlayerSelection ChangeScene 2");
		Assert.Contains("wait abc: ", said);
		Assert.Contains("load 99: ", said);
		Assert.Contains("MainMenu ActivateObject NoSuchObj: No object named NoSuchObj", said);
		Assert.True(Get<Button>("Mission1").interactable);
	}
}
