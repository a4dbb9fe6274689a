using UnityEngine;
using System;

/// <summary>
/// The game's side of the ad network. Created on first use (or put in a scene) and kept across
/// scene loads; a second copy destroys itself. Removing ads is a saved flag that stops the
/// interstitials; rewarded ads stay.
/// </summary>
public class AdDisplayer : MonoBehaviour {

	static AdDisplayer instance;

	public static event Action CompleteRewardedAdToEarnCoins;
	public static event Action CompleteRewardedAdClosed;

	const string adsRemovedKey = "AdsRemoved";

	public int rewardedCoins = 50;

	public static AdDisplayer Instance {
		get {
			if (instance == null) {
				instance = new GameObject ("AdDisplayer").AddComponent<AdDisplayer> ();
			}
			return instance;
		}
	}

	void Awake () {
		if (instance != null && instance != this) {
			Destroy (gameObject);
			return;
		}
		instance = this;
		DontDestroyOnLoad (gameObject);
	}

	public static bool IsRewardedAdReady () {
		return AdNetwork.IsRewardedAdReady ();
	}

	public static bool IsAdRemoved () {
		return PlayerPrefs.GetInt (adsRemovedKey) == 1;
	}

	public static void RemoveAds () {
		PlayerPrefs.SetInt (adsRemovedKey, 1);
	}

	/// <summary>
	/// A finished ad raises CompleteRewardedAdToEarnCoins and then CompleteRewardedAdClosed; an ad
	/// closed early raises only the second.
	/// </summary>
	public void ShowRewardedAdToEarnCoins () {
		AdNetwork.ShowRewardedAd (rewardedAdFinished);
	}

	void rewardedAdFinished (bool watched) {
		if (watched && CompleteRewardedAdToEarnCoins != null) {
			CompleteRewardedAdToEarnCoins ();
		}
		if (CompleteRewardedAdClosed != null) {
			CompleteRewardedAdClosed ();
		}
	}

	public void ShowGameOverInterstitialWithDelay (float delay) {
		Invoke ("showGameOverInterstitial", delay);
	}

	void showGameOverInterstitial () {
		if (!IsAdRemoved ()) {
			AdNetwork.ShowInterstitial ();
		}
	}
}
