// Stand-in for VoodooSauce, the publisher's SDK: analytics events, cross-promo, GDPR, app rater,
// premium and the player's A/B test cohort. Each call prints a line "VOODOO: ...".
using System;
using UnityEngine;

public static class VoodooSauce
{
	static string cohort;
	static bool cohortSet;

	public static bool IsPremium { get; set; }

	// Null puts back the default: the PLAYER_COHORT environment variable (unset: no cohort).
	public static void SetPlayerCohort (string name)
	{
		cohort = name;
		cohortSet = name != null;
	}

	// The player's test cohort; null or empty when the player is in none.
	public static string GetPlayerCohort ()
	{
		return cohortSet ? cohort : Environment.GetEnvironmentVariable ("PLAYER_COHORT");
	}

	public static void OnGameStarted ()
	{
		Debug.Log ("VOODOO: game started");
	}

	public static void OnGameFinished (int score)
	{
		Debug.Log ("VOODOO: game finished, score " + score);
	}

	public static void TrackCustomEvent (string eventName)
	{
		Debug.Log ("VOODOO: event " + eventName);
	}

	public static void ShowCrossPromo (Action onShown, Action onFailed)
	{
		Debug.Log ("VOODOO: cross-promo shown");
		if (onShown != null)
			onShown ();
	}

	public static void HideCrossPromo ()
	{
		Debug.Log ("VOODOO: cross-promo hidden");
	}

	public static void ShowGDPRBanner ()
	{
		Debug.Log ("VOODOO: GDPR banner");
	}

	// The settings screen closes at once.
	public static void ShowGDPRSettings (Action onClosed)
	{
		Debug.Log ("VOODOO: GDPR settings");
		if (onClosed != null)
			onClosed ();
	}

	// GDPR applies to this player.
	public static void RequestGdprApplicability (Action<bool> onResult)
	{
		Debug.Log ("VOODOO: GDPR applies");
		if (onResult != null)
			onResult (true);
	}

	public static void TryToShowAppRater ()
	{
		Debug.Log ("VOODOO: app rater");
	}

	public static void EnablePremium ()
	{
		IsPremium = true;
		Debug.Log ("VOODOO: premium enabled");
	}
}
