// Starts the game as the example host does, with the saved values and outside state cleared, and
// keeps what it prints. The engine and the game hold static state, so tests run one at a time.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public static class TestGame
{
	public static readonly List<string> Lines = new List<string> ();

	/// <summary>A new launch: Root scene, then the game scene's start menu.</summary>
	public static void Start (int seed = 1, string cohort = null)
	{
		Engine.Reset ();
		PlayerPrefs.DeleteAll ();
		PellalioGameState.Instance.setNormalMode ();
		PellalioGameState.Instance.setComingFromFortuneWheel (false);
		AppStore.setPaysForTest (false);
		VoodooSauce.IsPremium = false;
		Input.SetMouseButton (false);
		ChallengeCompletedController.getListChallengesComplete ();
		Lines.Clear ();
		Engine.Output = Lines.Add;
		Host.Start (seed, cohort);
	}

	/// <summary>Host commands, one a line.</summary>
	public static void Do (params string[] commands)
	{
		foreach (string command in commands) {
			Host.Execute (command);
		}
	}

	public static GameManagerBuildBox Manager => Object.FindObjectOfType<GameManagerBuildBox> ();
	public static UIManager Ui => Object.FindObjectOfType<UIManager> ();
	public static PellalioGridShopManager Shop => Object.FindObjectOfType<PellalioGridShopManager> ();
	public static GameObject Tagged (string tag) => GameObject.FindGameObjectWithTag (tag);
	public static bool Printed (string text) => Lines.Any (l => l.Contains (text));
}
