using UnityEngine;
using System;

/// <summary>
/// The daily gift: one random gems reward a day, the day of the last one saved.
/// </summary>
public class DailyRewardController {

	public static readonly DailyRewardController Instance = new DailyRewardController ();

	const string rewardDateKey = "DailyRewardDate";

	static string today () {
		return DateTime.Now.ToString ("yyyy-MM-dd");
	}

	public bool CanRewardNow () {
		return PlayerPrefs.GetString (rewardDateKey) != today ();
	}

	/// <summary>
	/// 20 to 100 gems, in tens.
	/// </summary>
	public int GetRandomReward () {
		return UnityEngine.Random.Range (2, 11) * 10;
	}

	public void rewardCollected () {
		PlayerPrefs.SetString (rewardDateKey, today ());
	}
}
