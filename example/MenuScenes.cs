// Scenes 1-4 of the start: player, mission and level selection, and the loading scene.
using UnityEngine;
using UnityEngine.UI;
using static Build;

public static class MenuScenes
{
	public static void PlayerSelection()
	{
		GameObject go = Obj("PlayerSelection");
		go.With<AudioSource>();
		go.With<PlayerSelection>(p =>
		{
			p.desiredPosition = 0;
			p.Players = new GameObject[8];
			p.prices = new int[8];
			// Players stand 4 units apart on x and cost 500 times their index, so Player1 is free
			// and Player8 costs 3500.
			for (int i = 0; i < 8; i++)
			{
				p.Players[i] = Obj("Player" + (i + 1)).At(4 * i, 0, 0);
				p.prices[i] = 500 * i;
			}
			p.BuyBtn = Btn("BuyBtn").gameObject;
			p.SelectBtn = Btn("SelectBtn").gameObject;
			p.pelderixInApp = MainMenuScene.Store<PELDERIXInAppPurchases>(Obj("InApp"));
		}).Fill();
	}

	public static void MissionSelection()
	{
		GameObject go = Obj("MissionSelection");
		go.With<AudioSource>();
		go.With<MissionSelection>(m =>
		{
			m.bg = Obj("bg");
			m.scroll = Obj("scroll");
			m.btns = Obj("btns");
			m.levelsContent = new GameObject[5];
			for (int i = 0; i < 5; i++)
			{
				// Mission buttons start non-interactable, each holding a Lock child.
				Button b = Btn("Mission" + (i + 1), m.btns);
				b.interactable = false;
				Obj("Lock" + (i + 1), b.gameObject);
				m.levelsContent[i] = b.gameObject;
			}
			m.unlockLevelsPrice = 10000;
			m.pelderixInApp = MainMenuScene.Store<PELDERIXInAppPurchases>(Obj("InApp"));
		}).Fill();
	}

	public static void LevelSelection()
	{
		GameObject go = Obj("LevelSelection");
		go.With<AudioSource>();
		go.With<LevelSelection>(l =>
		{
			l.levelsContent = new GameObject[5];
			// Five level buttons at the scene root, the same count as the five level groups of the
			// prison and city scenes.
			for (int i = 0; i < 5; i++) l.levelsContent[i] = Btn("Level" + (i + 1)).gameObject;
			l.watchVideoPanel = Obj("watchVideoPanel");
			l.gssInApp = MainMenuScene.Store<GSSInAppPurchases>(Obj("InApp"));
		}).Fill();
	}

	/// <summary>
	/// The loading scene holds only its script, with no fields wired.
	/// </summary>
	public static void Loading() { Obj("loadingScene").With<loadingScene>(); }
}
