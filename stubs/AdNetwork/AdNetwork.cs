// Stand-in for the ad network SDK: the rewarded ad is always ready and, when shown, is watched to
// the end at once; the interstitial only prints a line. Each ad prints "AD: ...".
using System;
using UnityEngine;

public static class AdNetwork
{
	public static bool IsRewardedAdReady ()
	{
		return true;
	}

	// Calls back with true: the ad was watched to the end.
	public static void ShowRewardedAd (Action<bool> onFinished)
	{
		Debug.Log ("AD: rewarded video");
		if (onFinished != null)
			onFinished (true);
	}

	public static void ShowInterstitial ()
	{
		Debug.Log ("AD: interstitial");
	}
}
