using UnityEngine;
using UnityEngine.UI;
using System;

/// <summary>
/// The reward panel: shows the amount won and adds it to the gems. After showTime seconds it
/// raises CompletedRewardedUIAnimation and hides its object.
/// </summary>
public class RewardUIController : MonoBehaviour {

	public Text textReward;
	public float showTime = 1f;
	/// <summary>
	/// Whether the panel offers more coins for a video; set off for a video's own reward.
	/// </summary>
	public bool isMoreCoinsShow;

	public event Action CompletedRewardedUIAnimation;

	public void Reward (int value) {
		textReward.text = "+" + value;
		UserDefaultsHandler.addGems (value);
		CancelInvoke ();
		Invoke ("rewardShown", showTime);
	}

	void rewardShown () {
		if (CompletedRewardedUIAnimation != null) {
			CompletedRewardedUIAnimation ();
		}
		gameObject.SetActive (false);
	}
}
