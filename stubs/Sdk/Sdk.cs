// Stand-ins for the ad, analytics and billing SDKs the scripts call: they print what the SDK would do; nothing is sent, shown or charged.
using System;
using System.Globalization;
using UnityEngine;
using Consolidc;

namespace GameAnalyticsSDK
{
	public static class GameAnalytics
	{
		public static bool Initialized { get; private set; }

		internal static void Reset() { Initialized = false; }
		/// <summary>
		/// Only sets the flag in this stub; the real GameAnalytics SDK also reads its settings and
		/// starts a session.
		/// </summary>
		public static void Initialize() { Initialized = true; }
		public static void NewDesignEvent(string eventName) { Debug.Log("GameAnalytics design event: " + eventName); }
		public static void NewDesignEvent(string eventName, float eventValue)
		{
			Debug.Log("GameAnalytics design event: " + eventName + " = " + eventValue.ToString(CultureInfo.InvariantCulture));
		}
	}
}

namespace Consolidc
{
	public enum AdFormat { Interstitial, Banner, RewardedVideo }
}

internal static class SdkHost
{
	internal static void Reset()
	{
		GameAnalyticsSDK.GameAnalytics.Reset();
		ConsoliAds.Reset();
		PELDERIXInAppPurchases.TestStoreAnswersPaid = null;
	}
}

public class ConsoliAds
{
	public static event Action onRewardedVideoAdCompletedEvent;
	public static bool BannerShown { get; private set; }

	internal static void Reset()
	{
		onRewardedVideoAdCompletedEvent = null;
		BannerShown = false;
	}

	internal static void Show(AdFormat format, int place)
	{
		if (format == AdFormat.Banner) BannerShown = true;
		Debug.Log("ConsoliAds: " + format + " ad at place " + place + " (nothing shows here)");
	}

	internal static void HideBanner()
	{
		if (!BannerShown) return;
		BannerShown = false;
		Debug.Log("ConsoliAds: banner hidden");
	}

	internal static void RewardedVideoCompleted()
	{
		if (onRewardedVideoAdCompletedEvent != null) onRewardedVideoAdCompletedEvent();
	}
}

public class ConsoliPELDERIXUtills
{
	static bool AdsRemoved { get { return PlayerPrefs.GetInt("RemoveAds") == 1; } }

	public static void showAd(int place)
	{
		if (!AdsRemoved) ConsoliAds.Show(AdFormat.Interstitial, place);
	}

	public static void showBanner()
	{
		if (!AdsRemoved) ConsoliAds.Show(AdFormat.Banner, 0);
	}

	public static void hideBanner() { ConsoliAds.HideBanner(); }

	/// <summary>
	/// The completion event fires at once in this stub; a real rewarded video raises it only after
	/// the player has watched the ad.
	/// </summary>
	public static void showRewardedVideo()
	{
		ConsoliAds.Show(AdFormat.RewardedVideo, 0);
		ConsoliAds.RewardedVideoCompleted();
	}

	public static void removeAds()
	{
		PlayerPrefs.SetInt("RemoveAds", 1);
		ConsoliAds.HideBanner();
	}

	public static void sendFeedbackEmail() { Debug.Log("Feedback: opens a mail to the developer, subject \"Feedback\""); }
}

public class ConsoliGSSUtills : ConsoliPELDERIXUtills { }

public interface IGSSInAppPurchases
{
	void PurchaseFailed(string Id);
	void PurchaseSuccessful(string Id);
}

[Serializable]
public class SKU
{
	public string ID;
}

public class PELDERIXInAppPurchases : MonoBehaviour
{
	public SKU[] SKUS;

	public static Func<string, bool> TestStoreAnswersPaid;

	public static void PurchaseItem(string id, IGSSInAppPurchases listener)
	{
		bool paid = TestStoreAnswersPaid != null && TestStoreAnswersPaid(id);
		Debug.Log("Store: purchase of " + id + " asked; the store answers " + (paid ? "paid" : "unpaid"));
		if (paid) listener.PurchaseSuccessful(id);
		else listener.PurchaseFailed(id);
	}
}

public class GSSInAppPurchases : PELDERIXInAppPurchases { }

public class NativeAdTest : MonoBehaviour { }

public static class LocalInterstitialCall
{
	public static void CallExitAd() { Debug.Log("LocalInterstitialCall: exit ad (nothing shows here)"); }
}
