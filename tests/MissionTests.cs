// Missions: picking one, winning at M_FINISH, losing (with and without the second chance), every
// mission obstacle in a run; then the mission controllers' rules and PellalioMission's steps.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Category = MissionGenericController.MissionCategories;
using Difficulty = MissionGenericController.MissionDifficulty;
using Obstacles = GameManagerBuildBox.Obstacles;
using State = GameManagerBuildBox.GameState;

public class MissionJobTests
{
	/// <summary>Steps frames until the condition holds (false if it never does).</summary>
	internal static bool RunUntil (System.Func<bool> done, int frames = 3000)
	{
		// The condition is tested before every frame, so no frame is stepped when it already
		// holds. It is tested once more after the loop, so a condition met by the last allowed
		// frame still passes.
		for (int i = 0; i < frames && !done (); i++) {
			Engine.Step ();
		}
		return done ();
	}

	/// <summary>
	/// Null whenever TestGame.Manager is null, so comparing it with a State gives false then rather
	/// than throwing.
	/// </summary>
	internal static State? GameState => TestGame.Manager?.gameState;

	/// <summary>The obstacles the track segments hold, nearest first (as the host names them).</summary>
	internal static string[] Segments () => Object.FindObjectsOfType<ObstacleBuildBox> ()
		.OrderBy (b => b.transform.position.z)
		.Select (b => b.transform.Cast<Transform> ().FirstOrDefault (t => t.gameObject.activeSelf))
		.Where (t => t != null).Select (t => t.name.Replace ("(Clone)", "")).ToArray ();

	/// <summary>
	/// Every obstacle at or before M_Spike_Sequential in the enum's order shares the one host
	/// MissionSpikeRing; any later one is named as its enum value, so M_DOOR gives "M_DOOR".
	/// </summary>
	internal static string HostName (Obstacles o) => o <= Obstacles.M_Spike_Sequential ? "MissionSpikeRing" : o.ToString ();

	[Fact]
	public void PickingAMissionOpensTheGameWithItsSpeedFirstObstaclesAndHeading ()
	{
		TestGame.Start ();
		TestGame.Do ("mission 0 3 EASY", "run 2");
		GameManagerBuildBox gm = TestGame.Manager;
		Assert.Equal ("GameScene", Engine.CurrentScene);
		Assert.Equal (GameManagerBuildBox.GameMode.MISSION, gm.gameMode);
		Assert.Equal (0.6f, gm.playerSpeed);
		Assert.Equal (-1, gm.swipeControlDirection);
		Assert.Equal (PellalioGameState.Instance.getCurrentMisssion ().obstacleDistance, gm.Platform_ObstacleDistance);
		// Six segments are expected, nearest first; both spike obstacles show as MissionSpikeRing,
		// which is why HostName folds them together.
		Assert.Equal (new[] { "M_DOOR", "MissionSpikeRing", "M_RING", "M_DRILL", "M_NET", "MissionSpikeRing" }, MissionJobTests.Segments ());
		MissionDoorController door = Object.FindObjectOfType<MissionDoorController> ();
		// Both fields are checked in one assertion by comparing tuples; this door is expected at
		// HIGH even though EASY was picked.
		Assert.Equal ((Category.SMALL_2, Difficulty.HIGH), (door.category, door.difficulty));
		Assert.True (TestGame.Ui.textMissionHeading.enabled);
		// Mission type 0 shows ARCADE, with the mission number on its own line below it.
		Assert.Equal ("ARCADE\n3", TestGame.Ui.textMissionHeading.text);
		Assert.True (TestGame.Ui.btnTapToStart.activeInHierarchy);
		Assert.Empty (Engine.Exceptions);
	}

	[Fact]
	public void AMissionRunToItsFinishIsWonSavedAndReturnsToTheMissionScene ()
	{
		TestGame.Start ();
		// invincible on keeps the run going through every obstacle until it reaches the finish.
		TestGame.Do ("mission 0 1 EASY", "run 2", "invincible on", "tap");
		Assert.True (MissionJobTests.RunUntil (() => MissionJobTests.GameState == State.GAME_MISSION_COMPLETED));
		// An easy win sets only the easy completion flag of mission 0; the medium flag stays 0.
		Assert.Equal (1, PlayerPrefs.GetInt (UserDefaultsHandler.M_EasyCompletePrefix + 0));
		Assert.Equal (0, PlayerPrefs.GetInt (UserDefaultsHandler.M_MediumCompletePrefix + 0));
		// The return to MissionScene must come within 90 frames of the win.
		Assert.True (MissionJobTests.RunUntil (() => Engine.CurrentScene == "MissionScene", 90));
		Assert.Empty (Engine.Exceptions);
	}

	[Fact]
	public void AMissionDeathGivesOneSecondChanceThatResumesAtTheObstacleReachedThenGoesBackToTheMissionScene ()
	{
		TestGame.Start ();
		// Without invincibility the ball is expected to die on an obstacle of the run.
		TestGame.Do ("mission 0 1 EASY", "run 2", "tap");
		Assert.True (MissionJobTests.RunUntil (() => MissionJobTests.GameState == State.GAME_OVER));
		Assert.True (TestGame.Ui.btnOneMoreLifeBackground.activeInHierarchy);
		PellalioMission mission = PellalioGameState.Instance.getCurrentMisssion ();
		int reached = mission.obstacleCrossedNum;
		// The death must come after at least one crossed obstacle and before the last step, so
		// steps[reached] below is a real step.
		Assert.InRange (reached, 1, mission.steps.Count - 1);

		TestGame.Do ("press clickOneMoreLife", "run 2");
		// GameScene has been loaded three times: at launch, when the mission was picked and when
		// the second chance restarted it. DecliningTheSecondChance expects only two.
		Assert.Equal (3, TestGame.Lines.Count (l => l == "SCENE: GameScene"));
		// The nearest segment after resuming must be the host of the obstacle the ball had
		// reached, not the mission's first one.
		Assert.Equal (MissionJobTests.HostName (mission.steps[reached].obstacle), MissionJobTests.Segments ()[0]);

		TestGame.Do ("tap");
		Assert.True (MissionJobTests.RunUntil (() => MissionJobTests.GameState == State.GAME_OVER));
		// The second chance is offered once: after the next death its button stays hidden.
		Assert.False (TestGame.Ui.btnOneMoreLifeBackground.activeInHierarchy);
		Assert.True (MissionJobTests.RunUntil (() => Engine.CurrentScene == "MissionScene", 90));
		Assert.Empty (Engine.Exceptions);
	}

	[Fact]
	public void EveryMissionObstacleKindAppearsInTheMissionsWithoutExceptions ()
	{
		TestGame.Start ();
		HashSet<string> seen = new HashSet<string> ();
		// Missions are numbered from 1 to getMissionCount inclusive.
		for (int num = 1; num <= PellalioMission.getMissionCount (); num++) {
			TestGame.Do ("mission 0 " + num + " EASY", "run 2", "invincible on", "tap");
			Assert.True (MissionJobTests.RunUntil (() => {
				// Segments are sampled every tenth frame and only while a game manager exists, so
				// names from all the missions build up in seen.
				if (Engine.FrameCount % 10 == 0 && TestGame.Manager != null) {
					seen.UnionWith (MissionJobTests.Segments ());
				}
				return Engine.CurrentScene == "MissionScene";
			}));
		}
		// Superset lets seen hold other names too, but each of the nine must have shown up in some
		// mission.
		Assert.Superset (new HashSet<string> { "M_DRILL", "M_FAN", "M_DOOR", "M_NET", "M_RING", "M_STRIPS", "M_CUBES", "M_GEMS", "MissionSpikeRing" }, seen);
		Assert.Empty (Engine.Exceptions);
	}
}

public class MissionRuleTests
{
	/// <summary>A small mission controller in the running game scene: numberObstacles arms (one
	/// built, the rest cloned by the controller), each with two parts.</summary>
	static MissionGenericController Build (System.Type type, int count = 5, System.Action<GameObject, GameObject> extra = null)
	{
		MissionGenericController c = null;
		Engine.Build (() => {
			GameObject root = new GameObject (type.Name);
			GameObject arm = new GameObject ("Arm");
			arm.transform.SetParent (root.transform, false);
			GameObject part = new GameObject ("Part");
			part.transform.SetParent (arm.transform, false);
			new GameObject ("Part2").transform.SetParent (arm.transform, false);
			root.AddComponent<AnimationScript> ();
			extra?.Invoke (root, part);
			c = (MissionGenericController)root.AddComponent (type);
			// With the default count of 5, the category tests below expect five arms under the
			// root.
			c.numberObstacles = count;
		});
		return c;
	}

	/// <summary>
	/// The first arm left active, then its first child, which is that arm's Part.
	/// </summary>
	static GameObject FirstShownPart (MissionGenericController c) =>
		c.transform.Cast<Transform> ().First (t => t.gameObject.activeSelf).GetChild (0).gameObject;

	/// <summary>
	/// With five arms, SMALL_n leaves n shown and turns them 360/n apart (SMALL_3: 0, 120, 240).
	/// The SKIP categories keep the 72-degree spacing and hide the arm at 0 (SKIP_1), or the arms
	/// at 0 and 72 (SKIP_2).
	/// </summary>
	[Theory]
	[InlineData (Category.SMALL_1, new[] { 0 })]
	[InlineData (Category.SMALL_2, new[] { 0, 180 })]
	[InlineData (Category.SMALL_3, new[] { 0, 120, 240 })]
	[InlineData (Category.SMALL_4, new[] { 0, 90, 180, 270 })]
	[InlineData (Category.BIG_2, new[] { 0, 180 })]
	[InlineData (Category.SMALL_SKIP_1, new[] { 72, 144, 216, 288 })]
	[InlineData (Category.SMALL_SKIP_2, new[] { 144, 216, 288 })]
	public void ACategoryHidesArmsAndSpreadsTheRestOrKeepsGaps (Category category, int[] shownAngles)
	{
		TestGame.Start ();
		MissionGenericController c = Build (typeof (MissionStripsController));
		Assert.Equal (5, c.transform.childCount);
		c.setCategory (category, Difficulty.EASY, GameManagerBuildBox.ObstaclesState.Stationary, MissionGenericController.MissionDirection.ClockWise);
		// hideCount must agree with what is shown: SMALL_3 hides 5 - 3 = 2.
		Assert.Equal (5 - shownAngles.Length, c.hideCount (category));
		// Rounding before % 360 folds an angle such as 359.6 into 0: 359.6 rounds to 360, and 360
		// % 360 is 0.
		Assert.Equal (shownAngles, c.transform.Cast<Transform> ().Where (t => t.gameObject.activeSelf)
			.Select (t => (int)System.Math.Round (t.localEulerAngles.z) % 360).ToArray ());
	}

	[Fact]
	public void ASecondBuiltArmIsKeptAndOnlyTheMissingArmsAreCloned ()
	{
		TestGame.Start ();
		MissionGenericController c = Build (typeof (MissionStripsController), 5, (root, part) => {
			GameObject arm = new GameObject ("Arm2");
			arm.transform.SetParent (root.transform, false);
			new GameObject ("Part").transform.SetParent (arm.transform, false);
		});
		// The hand-built Arm2 counts toward the five, so three clones are added. All five arms,
		// Arm2 included, are set 72 degrees apart.
		Assert.Equal (5, c.transform.childCount);
		Assert.Equal (new[] { 0, 72, 144, 216, 288 }, c.transform.Cast<Transform> ().Select (t => (int)System.Math.Round (t.localEulerAngles.z) % 360).ToArray ());
	}

	/// <summary>
	/// Columns after the difficulty: one-time rotation angle, continuous rotation speed and yoyo
	/// time.
	/// </summary>
	[Theory]
	[InlineData (typeof (MissionFanController), Category.SMALL_2, Difficulty.MEDIUM, 150, 50, 0.5f)]
	[InlineData (typeof (MissionFanController), Category.BIG_1, Difficulty.HIGH, 200, 40, 0.2f)]
	[InlineData (typeof (MissionFanController), Category.SMALL_SKIP_1, Difficulty.HIGH, 40, 40, 0.2f)]
	[InlineData (typeof (MissionCubesController), Category.SMALL_SKIP_1, Difficulty.HIGH, 40, 80, 0.2f)]
	[InlineData (typeof (MissionCubesController), Category.SMALL_4, Difficulty.MEDIUM, 150, 25, 2f)]
	[InlineData (typeof (MissionDrillController), Category.SMALL_1, Difficulty.EASY, 20, 55, 1f)]
	[InlineData (typeof (MissionDrillController), Category.SMALL_SKIP_1, Difficulty.MEDIUM, 100, 40, 0.5f)]
	[InlineData (typeof (MissionDoorController), Category.SMALL_2, Difficulty.MEDIUM, 100, 20, 1.2f)]
	[InlineData (typeof (MissionDoorController), Category.BIG_1, Difficulty.EASY, 30, 30, 1f)]
	[InlineData (typeof (MissionNetController), Category.SMALL_3, Difficulty.MEDIUM, 60, 55, 1.2f)]
	[InlineData (typeof (MissionNetController), Category.SMALL_1, Difficulty.EASY, 30, 30, 1f)]
	[InlineData (typeof (MissionRingController), Category.SMALL_2, Difficulty.MEDIUM, 70, 30, 1f)]
	[InlineData (typeof (MissionRingController), Category.BIG_2, Difficulty.HIGH, 30, 30, 1f)]
	[InlineData (typeof (MissionGemsController), Category.BIG_1, Difficulty.MEDIUM, 50, 65, 0.5f)]
	[InlineData (typeof (MissionGemsController), Category.SMALL_4, Difficulty.MEDIUM, 30, 30, 2f)]
	[InlineData (typeof (MissionStripsController), Category.SMALL_1, Difficulty.HIGH, 30, 2, 1f)]
	public void EachControllerTurnsByItsTables (System.Type type, Category category, Difficulty difficulty, float oneTimeAngle, float speed, float yoyoTime)
	{
		TestGame.Start ();
		MissionGenericController c = Build (type);
		c.setCategory (category, difficulty, GameManagerBuildBox.ObstaclesState.Stationary, MissionGenericController.MissionDirection.ClockWise);
		// Comparing tuples checks the three getters in one assertion.
		Assert.Equal ((oneTimeAngle, speed, yoyoTime), (c.getOneTimeRotationAngel (), c.getContinousRotationSpeed (), c.getRotationYoyoTime ()));
	}

	/// <summary>
	/// axis picks the value watched: 's' the part's local x scale, 'y' its local y position, 'x'
	/// its local x position. shown is expected after animating in, hidden after animating out.
	/// </summary>
	[Theory]
	[InlineData (typeof (MissionFanController), Category.SMALL_1, Difficulty.EASY, 's', 130, 0)]
	[InlineData (typeof (MissionDrillController), Category.BIG_1, Difficulty.EASY, 's', 260, 0)]
	[InlineData (typeof (MissionCubesController), Category.SMALL_2, Difficulty.EASY, 's', 130, 0)]
	[InlineData (typeof (MissionDoorController), Category.SMALL_1, Difficulty.MEDIUM, 'y', 1.7f, 6)]
	[InlineData (typeof (MissionDoorController), Category.SMALL_2, Difficulty.EASY, 'y', 4, 6)]
	[InlineData (typeof (MissionNetController), Category.SMALL_2, Difficulty.EASY, 'y', -2, -6)]
	[InlineData (typeof (MissionRingController), Category.SMALL_1, Difficulty.EASY, 'x', -3.5f, -6.5f)]
	public void EachControllerAnimatesItsPartInAndOut (System.Type type, Category category, Difficulty difficulty, char axis, float shown, float hidden)
	{
		TestGame.Start ();
		MissionGenericController c = Build (type);
		c.setCategory (category, difficulty, GameManagerBuildBox.ObstaclesState.Stationary, MissionGenericController.MissionDirection.ClockWise);
		GameObject part = FirstShownPart (c);
		float Value () => axis == 's' ? part.transform.localScale.x : axis == 'y' ? part.transform.localPosition.y : part.transform.localPosition.x;
		c.animateObstacleIn (part);
		Engine.Run (60);
		Assert.True (part.activeSelf);
		// Precision 3 compares to three decimal places, allowing for the tween's float arithmetic.
		Assert.Equal (shown, Value (), 3);
		c.animateObstacleOut (part);
		Engine.Run (60);
		Assert.Equal (hidden, Value (), 3);
		Assert.Empty (Engine.Exceptions);
	}

	/// <summary>A gem ring just ahead of the ball, its gem on the ball's path or across the tube.</summary>
	[Theory]
	[InlineData (Category.BIG_1, true, true)]
	[InlineData (Category.BIG_1, false, false)]
	[InlineData (Category.SMALL_1, false, true)]
	[InlineData (Category.SMALL_1, true, false)]
	public void BigGemsKillOnPickupSmallGemsKillWhenOneIsLeftAndAPassedRingCounts (Category category, bool gemOnPath, bool dies)
	{
		TestGame.Start ();
		TestGame.Do ("mission 0 1 EASY", "run 2", "tap");
		// The gem ring is centred 6 units ahead of the player along z, inside a 10 by 10 trigger
		// that spans the tube.
		float z = TestGame.Tagged ("Player").transform.position.z + 6;
		MissionGenericController gems = Build (typeof (MissionGemsController), 1, (root, part) => {
			root.transform.position = new Vector3 (0, 0, z);
			root.AddComponent<BoxCollider> ().size = new Vector3 (10, 10, 1);
			root.GetComponent<BoxCollider> ().isTrigger = true;
			part.transform.localPosition = new Vector3 (0, gemOnPath ? -4 : 4, 0);
			part.AddComponent<CurrencyCollectedCount> ();
			part.AddComponent<BoxCollider> ().size = new Vector3 (2, 2, 2);
			part.GetComponent<BoxCollider> ().isTrigger = true;
		});
		gems.setCategory (category, Difficulty.EASY, GameManagerBuildBox.ObstaclesState.Stationary, MissionGenericController.MissionDirection.ClockWise);
		// The shown gem is set to full size after setCategory, whatever scale the category gave
		// it.
		FirstShownPart (gems).transform.localScale = Vector3.one;
		// Crossed count before the ring, to see whether passing it adds one.
		int crossed = PellalioGameState.Instance.getCurrentMisssion ().obstacleCrossedNum;
		Engine.Run (45);
		// The cases traced: a BIG_1 gem on the path kills, and one off the path is passed. A
		// SMALL_1 gem off the path is left as the last gem and kills; on the path it is picked up
		// and the ring counts.
		Assert.Equal (dies ? State.GAME_OVER : State.GAME_PLAY, TestGame.Manager.gameState);
		Assert.Equal (dies ? crossed : crossed + 1, PellalioGameState.Instance.getCurrentMisssion ().obstacleCrossedNum);
		// The death sound is printed only in the cases where the ball dies.
		Assert.Equal (dies, TestGame.Printed ("SOUND: PlayerDeath"));
		Assert.Empty (Engine.Exceptions);
	}

	[Fact]
	public void DecliningTheSecondChanceGoesBackToTheMissionScene ()
	{
		TestGame.Start ();
		TestGame.Do ("mission 0 1 EASY", "run 2", "tap");
		Assert.True (MissionJobTests.RunUntil (() => MissionJobTests.GameState == State.GAME_OVER));
		Assert.True (TestGame.Ui.btnOneMoreLifeBackground.activeInHierarchy);
		// Nothing is pressed, so the offer runs out; up to 8 * 60 frames are allowed for the scene
		// to change.
		Assert.True (MissionJobTests.RunUntil (() => Engine.CurrentScene == "MissionScene", 8 * 60));
		// Two GameScene loads, at launch and at the mission pick, show that no second-chance
		// reload happened.
		Assert.Equal (2, TestGame.Lines.Count (l => l == "SCENE: GameScene"));
	}

	[Theory]
	[InlineData (0, 2, Difficulty.MEDIUM, "ARCADE\n17")]
	[InlineData (1, 2, Difficulty.HIGH, "STORY\n2")]
	public void TheMissionHeadingNumbersArcadeMissionsAcrossDifficulties (int type, int num, Difficulty difficulty, string heading)
	{
		TestGame.Start ();
		TestGame.Do ("mission " + type + " " + num + " " + difficulty, "run 2");
		Assert.Equal (heading, TestGame.Ui.textMissionHeading.text);
	}

	/// <summary>
	/// Mission 5 at EASY starts with M_FAN as mission 1 does; the picked difficulty carries into
	/// mission 1's and mission 2's first steps.
	/// </summary>
	[Theory]
	[InlineData (1, Difficulty.MEDIUM, Obstacles.M_FAN, Difficulty.MEDIUM)]
	[InlineData (2, Difficulty.HIGH, Obstacles.M_NET, Difficulty.HIGH)]
	[InlineData (5, Difficulty.EASY, Obstacles.M_FAN, Difficulty.EASY)]
	public void ThePickedDifficultyRaisesEveryStepCappedAtHighAndNumbersWrap (int num, Difficulty picked, Obstacles first, Difficulty firstStep)
	{
		// Loaded directly, without starting the game.
		PellalioMission mission = PellalioMission.load (0, num, picked);
		Assert.Equal (first, mission.steps[0].obstacle);
		Assert.Equal (firstStep, mission.steps[0].difficulty);
	}

	[Fact]
	public void MissionCompleteMarksEasyThenMediumThenHardOfAMissionBeforeTheNext ()
	{
		TestGame.Start ();
		// Each missionComplete call must set the next unset flag in turn: easy, medium and hard of
		// mission 0, then easy of mission 1.
		foreach (string key in new[] { UserDefaultsHandler.M_EasyCompletePrefix + 0, UserDefaultsHandler.M_MediumCompletePrefix + 0,
			UserDefaultsHandler.M_HardCompletePrefix + 0, UserDefaultsHandler.M_EasyCompletePrefix + 1 }) {
			Assert.Equal (0, PlayerPrefs.GetInt (key));
			TestGame.Manager.missionComplete ();
			Assert.Equal (1, PlayerPrefs.GetInt (key));
		}
		// After four calls, mission 1's medium flag is still unset.
		Assert.Equal (0, PlayerPrefs.GetInt (UserDefaultsHandler.M_MediumCompletePrefix + 1));
	}

	[Fact]
	public void AMissionHandsOutItsStepsThenFinishForGood ()
	{
		PellalioMission mission = PellalioMission.load (0, 2, Difficulty.EASY);
		Assert.NotEmpty (mission.steps);
		// Asks for three more obstacles than there are steps; ToList makes the calls, in order,
		// before the comparison.
		IEnumerable<Obstacles> walked = Enumerable.Range (0, mission.steps.Count + 3).Select (_ => mission.getObstacleNumber ()).ToList ();
		// The steps come out in order, then M_FINISH for every extra call.
		Assert.Equal (mission.steps.Select (s => s.obstacle).Concat (Enumerable.Repeat (Obstacles.M_FINISH, 3)), walked);
		// A crossed count past the end, followed by setObstacleNum, still yields M_FINISH.
		mission.obstacleCrossedNum = mission.steps.Count + 5;
		mission.setObstacleNum ();
		Assert.Equal (Obstacles.M_FINISH, mission.getObstacleNumber ());
	}
}
