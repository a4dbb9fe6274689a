using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The ball challenges in Resources/Challenges.txt: play a number of rounds to unlock a ball. The
/// rounds have their own saved count. Balls unlocked this way wait in a list until the unlock popup
/// reads it.
/// </summary>
public class ChallengeCompletedController {

	public static readonly ChallengeCompletedController Instance = new ChallengeCompletedController ();

	const string roundsKey = "ChallengeRounds";

	static SortedDictionary<int, int> challenges;
	static List<int> completed = new List<int> ();

	/// <summary>
	/// Ball index to rounds needed, read once. Lines are "charIndex rounds"; "#" starts a comment.
	/// </summary>
	static SortedDictionary<int, int> getChallenges () {
		if (challenges == null) {
			challenges = new SortedDictionary<int, int> ();
			string text = (Resources.Load ("Challenges") as TextAsset).text;
			foreach (string line in text.Split ('\n')) {
				string[] parts = line.Trim ().Split (' ');
				if (parts.Length == 2 && !parts[0].StartsWith ("#")) {
					challenges[int.Parse (parts[0])] = int.Parse (parts[1]);
				}
			}
		}
		return challenges;
	}

	public static int getRounds () {
		return PlayerPrefs.GetInt (roundsKey);
	}

	/// <summary>
	/// One more round played: every still-locked ball whose challenge is now met is unlocked.
	/// </summary>
	public void incrementRounds () {
		int rounds = getRounds () + 1;
		PlayerPrefs.SetInt (roundsKey, rounds);
		foreach (KeyValuePair<int, int> challenge in getChallenges ()) {
			string lockKey = UserDefaultsHandler.CharPrefix + challenge.Key;
			if (rounds >= challenge.Value && UserDefaultsHandler.isPlaneLockStatusInBool (lockKey)) {
				UserDefaultsHandler.savePlaneLockStatus (lockKey, 0);
				completed.Add (challenge.Key);
			}
		}
	}

	/// <summary>
	/// The balls unlocked since the last call; the list is emptied once read.
	/// </summary>
	public static List<int> getListChallengesComplete () {
		List<int> list = new List<int> (completed);
		completed.Clear ();
		return list;
	}

	/// <summary>
	/// Rounds the ball's challenge needs; 0 when the ball has none.
	/// </summary>
	public static int getChallengeRounds (int charIndex) {
		int rounds;
		getChallenges ().TryGetValue (charIndex, out rounds);
		return rounds;
	}

	/// <summary>
	/// "done/total", for example "3/5"; empty when the ball has no challenge.
	/// </summary>
	public static string getChallengeStatus (int charIndex) {
		int total = getChallengeRounds (charIndex);
		if (total == 0) {
			return string.Empty;
		}
		return Mathf.Min (getRounds (), total) + "/" + total;
	}
}
