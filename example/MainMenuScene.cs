// Scene 0 of the start, the main menu: coins, ads, store, links, exit dialog, privacy policy and daily bonus.
using UnityEngine;
using UnityEngine.UI;
using static Build;

public static class MainMenuScene
{
	/// <summary>
	/// Ten ids shared by every store built through Store, so each scene's stores list the same SKUs
	/// in this order.
	/// </summary>
	public static readonly string[] Skus = { "remove_ads", "unlock_levels", "unlock_character", "unlock_hulk", "unlock_levels_remove_ads",
		"unlock_jump", "disable_laser", "health_increase", "unlock_all_monsters", "unlock_all_features" };

	/// <summary>
	/// The constraint also admits GSSInAppPurchases, as a subclass; each call builds a fresh SKU
	/// array from Skus.
	/// </summary>
	public static T Store<T>(GameObject go) where T : PELDERIXInAppPurchases
	{
		return go.With<T>(s => s.SKUS = System.Array.ConvertAll(Skus, id => new SKU { ID = id }));
	}

	public static void Build()
	{
		Obj("BackgroundMusic").With<AudioSource>();
		Obj("TimeManagement").With<TimeManagement>();
		Obj("UnityAds").With<UnityAdvertisement>(u => u.maxTriggerMints = 2);
		GameObject menu = Obj("MainMenu");
		menu.With<AudioSource>();
		// Fields wired in the setter are kept; Fill then adds placeholders for any public field
		// still unset.
		menu.With<MainMenu>(m =>
		{
			// BackgroundMusic is created active just above, so this Find succeeds; it only sees
			// objects built before this line.
			m.backGorundMusic = GameObject.Find("BackgroundMusic");
			m.play = Btn("play").gameObject;
			m.feedback_btn = Btn("feedback_btn").gameObject;
			m.moreapps = Btn("moreapps").gameObject;
			m.exitBtn = Btn("exitBtn").gameObject;
			m.privacyPolicyBtn = Btn("privacyPolicyBtn").gameObject;
			m.removeAdsPanelBtn = Btn("removeAdsPanelBtn").gameObject;
			m.RewardedVideoBtns = new[] { Btn("FreeCoinsVideoBtn") };
			m.coinsText = Label("coinsText");
			m.coinsTextMain = Label("coinsTextMain");
			m.gssInApp = Store<GSSInAppPurchases>(Obj("InApp"));
			m.facebookAdTest = Obj("NativeAd").With<NativeAdTest>();
			m.buttonSound = Clip("button");
		}).Fill();
		Obj("PrivacyPolicy").With<PrivacyPolicyHandler>(p =>
		{
			// Finds the button that the MainMenu setup created above, so this object must be built
			// after it.
			p._privacyPolicyButton = GameObject.Find("privacyPolicyBtn");
			p._privacyPolicyLink = Btn("PrivacyPolicyLink", null, false).gameObject;
			p._privacyPolicyPanel = Obj("PrivacyPolicyPanel", null, false);
			p._privacyPolicyCloseButton = Btn("PrivacyPolicyClose", p._privacyPolicyPanel).gameObject;
		});
		GameObject removeAds = Obj("RemoveAdsCheck");
		removeAds.With<RemoveAdsCheck>();
		Btn("RemoveAdsBtn", removeAds);
		GameObject panel = Obj("DailyBonusPanel", null, false);
		// Seven bonuses; the last, 500, is Gold and the rest are Cash, e.g. Bonus3 pays 150 cash.
		int[] amounts = { 50, 100, 150, 200, 250, 300, 500 };
		Obj("DailyBonus").With<DailyBonus>(d =>
		{
			d.dailyBonusUIObject = panel;
			d.dailyBonuses = new DailyBonus.Bonus[amounts.Length];
			for (int i = 0; i < amounts.Length; i++)
			{
				// Each bonus button sits on the inactive panel with a Coin image child.
				Button b = Btn("Bonus" + (i + 1), panel);
				Obj("Coin", b.gameObject).With<Image>();
				d.dailyBonuses[i] = new DailyBonus.Bonus { bonusButton = b, bonusAmount = amounts[i], bonusType = i == 6 ? DailyBonus.BonusType.Gold : DailyBonus.BonusType.Cash };
			}
		});
	}
}
