using UnityEngine;
using System;

/// <summary>
/// Every saved value of the game, kept in PlayerPrefs, with the key prefixes, counts and prices.
/// Lock keys read locked while missing: only a stored 0 means unlocked. Ball ids: 0 to
/// CharTotalNumber - 1, mission balls from 1000, premium balls from 2000.
/// </summary>
public class UserDefaultsHandler {

	public const string CharPrefix = "CharLock_";
	public const string CharTappedPrefix = "CharTapped_";
	public const string TubePrefix = "TubeLock_";
	public const string isCharRandomSelector = "isCharRandomSelector";
	public const string isVortexRandomSelector = "isVortexRandomSelector";
	public const string progressBarLevelScoreMulti = "progressBarLevelScoreMulti";
	public const string oneMoreLifeChances = "oneMoreLifeChances";
	public const string M_EasyCompletePrefix = "M_EasyComplete_";
	public const string M_MediumCompletePrefix = "M_MediumComplete_";
	public const string M_HardCompletePrefix = "M_HardComplete_";

	/// <summary>
	/// Ball 18 is the one unlocked by a rewarded video, so there are more than 19 balls.
	/// </summary>
	public const int CharTotalNumber = 20;
	public const int MissionCharTotalNumber = 5;
	public const int PremiumCharTotalNumber = 5;
	public const int TubeTotalNumber = 6;
	public const int CharPrice = 1000;

	const string gemsKey = "Gems", gemsSpendKey = "GemsSpend", highScoreKey = "HighScore";
	const string highScoreBeatenKey = "HighScoreBeaten", roundsPlayedKey = "RoundsPlayed";
	const string selectedCharKey = "SelectedChar", selectedTubeKey = "SelectedTube";
	const string progressBarLevelKey = "ProgressBarLevel", progressBarPercentageKey = "ProgressBarPercentage";
	const string levelBoosterKey = "LevelBooster", currencyMultiKey = "CurrencyMultiplier";
	const string currencyMultiRoundKey = "CurrencyMultiplierRound", nightKey = "isNight";
	const string unlockAllCharsKey = "UnlockAllCharacters", unlockAllPremiumKey = "UnlockAllPremiumChars";

	/// <summary>
	/// Missions in Resources/Missions.txt.
	/// </summary>
	public static int MissionTotalNumber {
		get { return PellalioMission.getMissionCount (); }
	}

	// Locks and taps
	public static void savePlaneLockStatus (string key, int status) { PlayerPrefs.SetInt (key, status); }
	public static void saveTubeLockStatus (string key, int status) { PlayerPrefs.SetInt (key, status); }
	public static bool isPlaneLockStatusInBool (string key) { return PlayerPrefs.GetInt (key, 1) != 0; }
	public static bool isTubeLockStatusInBool (string key) { return PlayerPrefs.GetInt (key, 1) != 0; }
	public static void setPlaneTapped (string key) { PlayerPrefs.SetInt (key, 1); }
	public static bool isPlaneTappedInBool (string key) { return PlayerPrefs.GetInt (key) == 1; }

	// Score and rounds
	/// <summary>
	/// Keeps the best score only.
	/// </summary>
	public static void saveHighScore (int score) {
		if (score > getHighScore ()) {
			PlayerPrefs.SetInt (highScoreKey, score);
		}
	}
	public static int getHighScore () { return PlayerPrefs.GetInt (highScoreKey); }
	/// <summary>
	/// Counts the rounds that beat the stored best.
	/// </summary>
	public static void saveHighScoreBeaten () { PlayerPrefs.SetInt (highScoreBeatenKey, PlayerPrefs.GetInt (highScoreBeatenKey) + 1); }
	public static void saveRoundsPlayed () { PlayerPrefs.SetInt (roundsPlayedKey, PlayerPrefs.GetInt (roundsPlayedKey) + 1); }

	// Gems
	public static int getGems () { return PlayerPrefs.GetInt (gemsKey); }
	/// <summary>
	/// A negative value takes gems away; callers check the balance first.
	/// </summary>
	public static void addGems (int gems) { PlayerPrefs.SetInt (gemsKey, getGems () + gems); }
	/// <summary>
	/// Adds to the total ever spent.
	/// </summary>
	public static void saveGemsSpend (int gems) { PlayerPrefs.SetInt (gemsSpendKey, PlayerPrefs.GetInt (gemsSpendKey) + gems); }

	// Selection
	public static int getSelectedPlayer () { return PlayerPrefs.GetInt (selectedCharKey); }
	public static void saveCharSelected (int index) { PlayerPrefs.SetInt (selectedCharKey, index); }
	public static int getSelectedTube () { return PlayerPrefs.GetInt (selectedTubeKey); }
	public static void saveTubeSelected (int index) { PlayerPrefs.SetInt (selectedTubeKey, index); }
	public static bool isCharRandom () { return PlayerPrefs.GetInt (isCharRandomSelector) == 1; }
	public static bool isVortexRandom () { return PlayerPrefs.GetInt (isVortexRandomSelector) == 1; }
	public static int getNumberOfChars () { return CharTotalNumber; }

	/// <summary>
	/// Sprites count from 1: the ball grid's child i (ball i - 1) shows "CharSprite/Ball" + i.
	/// </summary>
	public static string getBallSpritePath (int index) { return "CharSprite/Ball" + index; }

	/// <summary>
	/// Tubes 0 and 1 are free; tube i costs 250 * (i - 1) after that.
	/// </summary>
	public static int getTubePriceForIndex (int index) { return index < 2 ? 0 : 250 * (index - 1); }

	/// <summary>
	/// True when some locked tube costs no more than the gems held.
	/// </summary>
	public static bool isAnyTubeUnlockAble () {
		for (int i = 0; i < TubeTotalNumber; i++) {
			if (isTubeLockStatusInBool (TubePrefix + i) && getTubePriceForIndex (i) <= getGems ()) {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// "RRGGBBAA" (or "RRGGBB", opaque) to a colour. Touches no saved value, so field initialisers
	/// may call it.
	/// </summary>
	public static Color hexToColor (string hex) {
		hex = hex.TrimStart ('#');
		float[] c = { 0, 0, 0, 1 };
		for (int i = 0; i < 4 && i * 2 + 2 <= hex.Length; i++) {
			c[i] = Convert.ToInt32 (hex.Substring (i * 2, 2), 16) / 255f;
		}
		return new Color (c[0], c[1], c[2], c[3]);
	}

	// Level progress bar (level counts from 0)
	public static int getProgressBarLevel () { return PlayerPrefs.GetInt (progressBarLevelKey); }
	public static void saveProgressBarLevel (int level) { PlayerPrefs.SetInt (progressBarLevelKey, level); }
	public static int getProgressBarPercentage () { return PlayerPrefs.GetInt (progressBarPercentageKey); }
	public static void saveProgressBarPercentage (int val) { PlayerPrefs.SetInt (progressBarPercentageKey, val); }
	public static int getLevelBooster () { return PlayerPrefs.GetInt (levelBoosterKey, 1); }
	public static void saveLevelBooster (int val) { PlayerPrefs.SetInt (levelBoosterKey, val); }

	// Currency multiplier and the rounds it still lasts
	public static int getCurrencyMulti () { return PlayerPrefs.GetInt (currencyMultiKey, 1); }
	public static void saveCurrencyMultiplier (int val) { PlayerPrefs.SetInt (currencyMultiKey, val); }
	public static int getCurrencyMultiRound () { return PlayerPrefs.GetInt (currencyMultiRoundKey); }
	public static void saveCurrencyMultiplierRound (int val) { PlayerPrefs.SetInt (currencyMultiRoundKey, val); }

	// Purchases
	public static bool isUnlockAllCharacters () { return PlayerPrefs.GetInt (unlockAllCharsKey) == 1; }
	public static bool isPremiumAllCharUnlocked () { return PlayerPrefs.GetInt (unlockAllPremiumKey) == 1; }
	public static void saveUnlockAllPremiumChars () { PlayerPrefs.SetInt (unlockAllPremiumKey, 1); }

	public static string getFacebookUrl () { return "https://www.facebook.com/"; }

	/// <summary>
	/// Flips the saved day/night flag (missing reads day).
	/// </summary>
	public static void toggleDay () { PlayerPrefs.SetInt (nightKey, PlayerPrefs.GetInt (nightKey) == 1 ? 0 : 1); }
}
