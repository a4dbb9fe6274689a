// The run itself: running, steering, obstacle rings, death, coins, the power-up, day/night, random
// picks at start, overlays, and the rules the rings and obstacle picks follow.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Obstacles = GameManagerBuildBox.Obstacles;
using State = GameManagerBuildBox.ObstaclesState;
using Object = UnityEngine.Object;

/// <summary>
/// Helpers the tests share for stepping the engine and placing obstacles. Center and Z look the
/// tagged object up again on every read, so they follow the ball's centre as it moves.
/// </summary>
static class Run
{
	public static Transform Center => TestGame.Tagged ("PlayerCenter").transform;
	public static float Z => Center.position.z;

	/// <summary>
	/// Checks done before each step and stops at maxFrames. If done is already true, no frame runs.
	/// With the default of 3000, a condition that never holds fails after 3000 steps.
	/// </summary>
	public static void Until (Func<bool> done, int maxFrames = 3000)
	{
		for (int i = 0; i < maxFrames && !done (); i++) {
			Engine.Step ();
		}
		// The loop can end on the frame cap as well as on success, so done is checked one last
		// time and the failure message names the cap.
		Assert.True (done (), "did not happen in " + maxFrames + " frames");
	}

	/// <summary>Puts an obstacle from the pool on the first segment beyond PlayerFront, as a
	/// segment does, and returns the obstacle's root.</summary>
	public static Transform PlaceRing (Obstacles kind, State state)
	{
		// The front's z is read once before the search. The +2 margin means only a box more than 2
		// units past the front qualifies, so a box the front is already on is not reused.
		float front = TestGame.Tagged ("PlayerFront").transform.position.z;
		// Ordering by z and taking First gives the nearest qualifying box. First throws if every
		// box is behind that point.
		ObstacleBuildBox box = Object.FindObjectsOfType<ObstacleBuildBox> ().Where (b => b.transform.position.z > front + 2)
			.OrderBy (b => b.transform.position.z).First ();
		// Clears whatever the box already shows so that only the placed ring is active there.
		box.hideAllChildren ();
		// The obstacle kind's enum value is used as the pool index.
		GameObject ring = Object.FindObjectOfType<ObstaclePoolManager> ().getObstacle ((int)kind);
		ring.transform.SetParent (box.transform);
		// Local position and rotation are reset so the ring sits exactly on its box, whatever
		// transform it had in the pool.
		ring.transform.localPosition = Vector3.zero;
		ring.transform.localRotation = Quaternion.identity;
		ring.SetActive (true);
		ring.GetComponent<ParentObstacleController> ().setObstacleWithMovingState (kind, state);
		return ring.transform;
	}

	/// <summary>
	/// The ring's ParentObstacleController child holds the individual spikes as its children,
	/// addressed by sibling index.
	/// </summary>
	public static Transform Spikes (Transform ring) => ring.GetComponent<ParentObstacleController> ().child.transform;

	/// <summary>Turns the ball onto the angle a part of an obstacle stands at.</summary>
	public static void Aim (Transform part) { Center.rotation = Quaternion.Euler (0, 0, part.eulerAngles.z); }

	/// <summary>
	/// Maps an angle in 0..360 to the signed range so assertions can use negatives. For example,
	/// 300 becomes -60 and 33 stays 33. 180 is not above 180, so it stays 180.
	/// </summary>
	public static float Signed (float angle) => angle > 180 ? angle - 360 : angle;
}

/// <summary>
/// Tests that drive whole runs through TestGame commands and frames. Each one checks what the
/// player would see or hear, and then checks that no script threw.
/// </summary>
public class RunJobTests
{
	[Fact]
	public void ATapStartsARunThatScoresSpeedsUpAndBringsPassedSegmentsBackInFront ()
	{
		TestGame.Start ();
		GameManagerBuildBox m = TestGame.Manager;
		Transform segments = TestGame.Tagged ("ObstacleController").transform;
		// The first segment and the farthest z are taken before the run so the recycled position
		// can be predicted afterwards.
		Transform first = segments.GetChild (0);
		float farthest = segments.Cast<Transform> ().Max (t => t.position.z);
		// Invincibility keeps obstacles from ending the run during the 400 frames.
		TestGame.Do ("invincible on", "tap", "run 400");
		Assert.Equal (GameManagerBuildBox.GameState.GAME_PLAY, m.gameState);
		Assert.True (m.GameScorer.score >= 6);
		Assert.True (m.playerSpeed > m.Player_Min_Speed);
		Assert.True (m.FastScore > 0);
		Assert.Equal (m.FastScore.ToString (), m.uiManager.textScore.text);
		// The first segment is expected one Platform_ObstacleDistance beyond the old farthest
		// segment, to three decimals. For example, a farthest z of 100 with a distance of 20 puts
		// it at 120.
		Assert.Equal (farthest + m.Platform_ObstacleDistance, first.position.z, 3);
		// At least one active child shows that a fresh obstacle was set up on the recycled
		// segment.
		Assert.Contains (first.Cast<Transform> (), t => t.gameObject.activeSelf);
		// Engine.Exceptions gathers exceptions thrown during frames, so an empty list means every
		// script ran without throwing.
		Assert.Empty (Engine.Exceptions);
	}

	/// <summary>In its hold mode the rotator turns the ball one way while the finger is down and
	/// the other way once it is lifted, at the game manager's rotation speed.</summary>
	[Fact]
	public void HoldingTurnsTheBallOneWayAndReleasingTheOther ()
	{
		TestGame.Start ();
		// The mode is switched on the centre's component before the tap that starts the run.
		TestGame.Tagged ("PlayerCenter").GetComponent<RotateDirectionChangeOnHold> ().gameType = RotateDirectionChangeOnHold.GamePlayType.ROTATE_CHAGE_ON_HOLD;
		TestGame.Do ("invincible on", "tap", "hold", "run 29");
		// After 29 held frames the local angle is 300, which Signed turns into -60. Precision 0
		// allows rounding to the whole degree.
		Assert.Equal (-60, Run.Signed (Run.Center.localEulerAngles.z), 0);
		TestGame.Do ("release", "run 29");
		// Twenty-nine frames after release the angle is back to 0, so both turning directions use
		// the same speed.
		Assert.Equal (0, Run.Signed (Run.Center.localEulerAngles.z), 0);
	}

	/// <summary>In its tap mode the ball rests until the first tap turns it, and each tap turns
	/// it back.</summary>
	[Fact]
	public void InTapModeATapTurnsTheBallFromRestAndTheNextTurnsItBack ()
	{
		TestGame.Start ();
		TestGame.Tagged ("PlayerCenter").GetComponent<RotateDirectionChangeOnHold> ().gameType = RotateDirectionChangeOnHold.GamePlayType.ROTATE_CHAGE_ON_TAP;
		TestGame.Do ("invincible on", "tap", "run 28");
		Assert.Equal (-60, Run.Signed (Run.Center.localEulerAngles.z), 0);
		TestGame.Do ("tap", "run 28");
		Assert.Equal (0, Run.Signed (Run.Center.localEulerAngles.z), 0);
		// Sounds are checked through printed "SOUND: " lines.
		Assert.True (TestGame.Printed ("SOUND: PlayerOnDirectionChange"));
	}

	/// <summary>
	/// The sign of swipeControlDirection decides the sign of the turn. The same 300 swipe gives +33
	/// with direction 1 and -33 with direction -1.
	/// </summary>
	[Theory]
	[InlineData (1, 33)]
	[InlineData (-1, -33)]
	public void ASwipeTurnsTheBallRoundTheTubeTheWayTheControlSays (int direction, float turn)
	{
		TestGame.Start ();
		TestGame.Do ("invincible on", "tap");
		TestGame.Manager.swipeControlDirection = direction;
		TestGame.Do ("swipe 300");
		Assert.Equal (turn, Run.Signed (Run.Center.localEulerAngles.z), 0);
		Assert.Empty (Engine.Exceptions);
	}

	[Fact]
	public void ARingGrowsInFrontTurnsWhileMovingAndShrinksBehindForAFastPoint ()
	{
		TestGame.Start ();
		TestGame.Do ("invincible on", "tap", "run 70");
		GameManagerBuildBox m = TestGame.Manager;
		// Move_Continous is used so that the later angle checks can see the spikes turning.
		Transform ring = Run.PlaceRing (Obstacles.Spike_Front_1, State.Move_Continous);
		Transform spikes = Run.Spikes (ring);
		Transform spike = spikes.GetChild (0);
		// Waits until the first spike starts to grow, so the 40 frames below are counted from the
		// start of the growth.
		Run.Until (() => spike.localScale.x > 0);
		// FastScore is captured before the pass so that exactly one point can be checked for it.
		int fast = m.FastScore;
		Engine.Run (40);
		// After 40 frames of growth, spike 0 is expected at full height 60, to one decimal.
		Assert.Equal (60, spike.localScale.y, 1);
		// Two angles taken 10 frames apart must differ while the ring is in front of the ball.
		float angle = spikes.localEulerAngles.z;
		Engine.Run (10);
		Assert.NotEqual (angle, spikes.localEulerAngles.z);
		// Waits until the centre is 2 units past the ring's z.
		Run.Until (() => Run.Z > ring.position.z + 2);
		Assert.Equal (fast + 1, m.FastScore);
		Engine.Run (40);
		// Once behind, the spike has shrunk to zero height. The angle then stays fixed over 10
		// frames, so the turning stops too.
		Assert.Equal (0, spike.localScale.y);
		angle = spikes.localEulerAngles.z;
		Engine.Run (10);
		Assert.Equal (angle, spikes.localEulerAngles.z);
		Assert.Empty (Engine.Exceptions);
	}

	[Fact]
	public void DoorFanAndLaserOpenAsTheFrontMeetsThemAndCloseBehindTheCentre ()
	{
		TestGame.Start ();
		TestGame.Do ("invincible on", "tap", "run 70");
		// The forward mover on the centre's parent is disabled so the ball stays put. The test
		// moves the obstacle root past it instead.
		TestGame.Tagged ("PlayerCenter").transform.parent.GetComponent<PlayerMoveForword> ().enabled = false;
		GameObject root = null, coins = null;
		DoorController door = null;
		FanController fan = null;
		LaserController laser = null;
		// Creates an empty child. SetParent with false keeps its local transform at identity under
		// the parent.
		GameObject Part (string name, Transform parent)
		{
			GameObject go = new GameObject (name);
			go.transform.SetParent (parent, false);
			return go;
		}
		// Each obstacle gets a 10x10x1 trigger box before its controller is added.
		T Obstacle<T> (string name) where T : MonoBehaviour, new()
		{
			GameObject go = Part (name, root.transform);
			BoxCollider box = go.AddComponent<BoxCollider> ();
			box.isTrigger = true;
			box.size = new Vector3 (10, 10, 1);
			return go.AddComponent<T> ();
		}
		// The locals start as null and are filled inside the build callback; everything after the
		// callback reads them.
		Engine.Build (() => {
			root = new GameObject ("Obstacles");
			coins = new GameObject ("DoorCoins");
			door = Obstacle<DoorController> ("Door");
			// The door gets four leaves and the coin holder gets four coins, created side by side.
			door.allCoins = coins;
			for (int i = 0; i < 4; i++) {
				Part ("Door" + i, door.transform);
				Part ("Coin" + i, coins.transform);
			}
			fan = Obstacle<FanController> ("Fan");
			// The fan carries an AnimationScript, whose isAnimated flag the test checks for on and
			// off.
			fan.gameObject.AddComponent<AnimationScript> ().rotationAngle = new Vector3 (0, 0, 90);
			fan.fan = Part ("Blades", fan.transform);
			laser = Obstacle<LaserController> ("Laser");
			laser.laser = Part ("Beam", laser.transform);
		});
		door.setDoors (Obstacles.M_DOOR);
		Engine.Step ();
		// After one frame with the M_DOOR layout, the laser beam is still hidden.
		Assert.False (laser.laser.activeSelf);

		// Moving the root to PlayerFront's z makes the front meet all three obstacles at once.
		root.transform.position = new Vector3 (0, 0, TestGame.Tagged ("PlayerFront").transform.position.z);
		Engine.Run (40);
		// With M_DOOR, leaf 1 opens to half width and leaf 0 is hidden. Coins reach 0.6 depth, the
		// blades slide to x 10, the fan animates and the beam shows.
		Assert.Equal (0.5f, door.transform.GetChild (1).localScale.x, 2);
		Assert.False (door.transform.GetChild (0).gameObject.activeSelf);
		Assert.Equal (0.6f, coins.transform.GetChild (0).localScale.z, 2);
		Assert.Equal (10, fan.fan.transform.localPosition.x, 2);
		Assert.True (fan.GetComponent<AnimationScript> ().isAnimated);
		Assert.True (laser.laser.activeSelf);

		// The root is put on the centre for one frame, then 10 units behind it, so the centre
		// passes the obstacles before they fall behind.
		root.transform.position = new Vector3 (0, 0, Run.Z);
		Engine.Step ();
		root.transform.position = new Vector3 (0, 0, Run.Z - 10);
		// 130 frames is the time allowed for every part to close.
		Engine.Run (130);
		Assert.Equal (0, door.transform.GetChild (1).localScale.x);
		Assert.Equal (0, coins.transform.GetChild (0).localScale.x);
		Assert.Equal (0, fan.fan.transform.localPosition.x, 2);
		Assert.False (fan.GetComponent<AnimationScript> ().isAnimated);
		Assert.False (laser.laser.activeSelf);

		// At score 0 the fan does not slide in, so passing it leaves it where it is.
		TestGame.Manager.GameScorer.score = 0;
		// The same pass as above, but with score 0.
		root.transform.position = new Vector3 (0, 0, TestGame.Tagged ("PlayerFront").transform.position.z);
		Engine.Run (40);
		root.transform.position = new Vector3 (0, 0, Run.Z);
		Engine.Step ();
		root.transform.position = new Vector3 (0, 0, Run.Z - 10);
		Engine.Run (130);
		Assert.Equal (0, fan.fan.transform.localPosition.x, 2);
		Assert.Empty (Engine.Exceptions);
	}

	[Fact]
	public void TouchingASpikeEndsTheRunOffersOneMoreLifeThenShowsTheScoreBestAndGems ()
	{
		TestGame.Start ();
		// Seven gems are added before the run, so the total shown at game over is 7 plus the coins
		// of this run.
		UserDefaultsHandler.addGems (7);
		GameManagerBuildBox m = TestGame.Manager;
		TestGame.Do ("invincible on", "tap", "run 300");
		Transform spike = Run.Spikes (Run.PlaceRing (Obstacles.Spike_Front_1, State.Stationary)).GetChild (0);
		Run.Until (() => spike.localScale.x > 0);
		// The ball is aimed at the grown spike before invincibility is turned off, so its next
		// contact is a death.
		Run.Aim (spike);
		TestGame.Do ("invincible off");
		Run.Until (() => m.gameState == GameManagerBuildBox.GameState.GAME_OVER);
		Assert.True (TestGame.Printed ("SOUND: PlayerDeath"));
		Assert.True (m.uiManager.btnOneMoreLife.activeInHierarchy);
		// The one-more-life offer shows the value 5, and the game-over score stays hidden while
		// the offer is up.
		Assert.Equal ("5", m.uiManager.textOneMoreLife.text);
		Assert.False (m.uiManager.textGameOverScore.enabled);

		// Three hundred frames after death there is still no replay button. It shows within the
		// next 120 frames, together with the game-over sound.
		Engine.Run (300);
		Assert.False (m.uiManager.btnReplay.activeInHierarchy);
		Engine.Run (120);
		Assert.True (TestGame.Printed ("SOUND: GameOver"));
		Assert.True (m.FastScore > 0);
		Assert.Equal (m.FastScore.ToString (), m.uiManager.textGameOverScore.text);
		Assert.Equal ("HIGH SCORE " + m.FastScore, m.uiManager.textHighScore.text);
		// The run's FastScore is stored as the high score.
		Assert.Equal (m.FastScore, UserDefaultsHandler.getHighScore ());
		Assert.Equal ((7 + m.currentCurrency).ToString (), m.uiManager.textTotalCurrency.text);
		Assert.True (m.uiManager.btnReplay.activeInHierarchy);
		Assert.Empty (Engine.Exceptions);
	}

	[Fact]
	public void TheBallTouchingACoinRaisesTheCurrencyWithTheCoinSound ()
	{
		TestGame.Start ();
		GameManagerBuildBox m = TestGame.Manager;
		m.Coin_Probability = 100;
		// The Coin layout shows no spikes (see SpikeLayoutsShowTheseSpikes), so this run needs no
		// invincibility.
		TestGame.Do ("tap", "run 70");
		Transform ring = Run.PlaceRing (Obstacles.Coin, State.Stationary);
		// Single requires exactly one active coin under the ring's "Coins" child.
		Transform coin = ring.Cast<Transform> ().First (t => t.name == "Coins").Cast<Transform> ().Single (c => c.gameObject.activeSelf);
		Run.Aim (coin);
		Run.Until (() => Run.Z > ring.position.z + 2);
		Assert.Equal (1, m.currentCurrency);
		Assert.Equal ("1", m.uiManager.textCurrency.text);
		Assert.True (TestGame.Printed ("SOUND: Currency"));
		// The collected coin is hidden, and the run continues.
		Assert.False (coin.gameObject.activeSelf);
		Assert.Equal (GameManagerBuildBox.GameState.GAME_PLAY, m.gameState);
		Assert.Empty (Engine.Exceptions);
	}

	[Fact]
	public void APowerUpDoublesTheSpeedBreaksObstaclesAndStops ()
	{
		TestGame.Start ();
		GameManagerBuildBox m = TestGame.Manager;
		GameObject aura = TestGame.Tagged ("Player").GetComponent<ModelPrefabs> ().powerUpAura;
		TestGame.Do ("invincible on", "tap", "run 70");
		Transform ring = Run.PlaceRing (Obstacles.Spike_Front_1, State.Stationary);
		Transform spike = Run.Spikes (ring).GetChild (0);
		// Waits until the centre is 3 units before the ring, then aims at a spike with
		// invincibility off. Without the power-up the ball would hit it.
		Run.Until (() => Run.Z > ring.position.z - 3);
		Run.Aim (spike);
		TestGame.Do ("invincible off");
		// The power-up is started directly rather than through a pickup.
		m.showPowerUpStartAnim ();
		// The speed becomes exactly twice Player_Max_Speed.
		Assert.Equal (2 * m.Player_Max_Speed, m.playerSpeed);
		Assert.True (TestGame.Printed ("SOUND: PowerUpTaken"));
		Assert.True (aura.activeSelf);
		Engine.Run (5);
		// Within 5 frames the spike is hidden and the break sound plays, and the run is not over.
		Assert.False (spike.gameObject.activeSelf);
		Assert.True (TestGame.Printed ("SOUND: TapperCurrency"));
		Assert.Equal (GameManagerBuildBox.GameState.GAME_PLAY, m.gameState);

		// After 5.5 seconds of engine time the power-up, its aura and the doubled speed are gone.
		Engine.RunSeconds (5.5f);
		Assert.False (m.isPowerUpOn);
		Assert.False (aura.activeSelf);
		Assert.True (m.playerSpeed < m.Player_Max_Speed);
		Assert.Empty (Engine.Exceptions);
	}

	[Fact]
	public void TheDayToggleSwitchesTube0And1AndTheScoreColour ()
	{
		TestGame.Start ();
		GameManagerBuildBox m = TestGame.Manager;
		TextMesh floating = m.ScoreDisplay.GetComponent<TextMesh> ();
		// Each press flips the selected tube between 0 and 1 and sets matching score colours:
		// white for tube 1, black and 151515FF for tube 0.
		TestGame.Do ("press toogleDay");
		Assert.Equal (1, UserDefaultsHandler.getSelectedTube ());
		Assert.Equal (Color.white, floating.color);
		Assert.Equal (Color.white, m.uiManager.textScore.color);
		TestGame.Do ("press toogleDay");
		Assert.Equal (0, UserDefaultsHandler.getSelectedTube ());
		Assert.Equal (Color.black, floating.color);
		Assert.Equal (UserDefaultsHandler.hexToColor ("151515FF"), m.uiManager.textScore.color);
		Assert.Empty (Engine.Exceptions);
	}

	[Fact]
	public void RandomBallAndTubeAtStartPickOnlyUnlockedOnes ()
	{
		TestGame.Start ();
		// Random selection is turned on for the ball and the tube. Ball 5 and tube 3 are saved
		// with status 0, and the assertions expect picks only from {0,5} and {0,3}.
		PlayerPrefs.SetInt (UserDefaultsHandler.isCharRandomSelector, 1);
		PlayerPrefs.SetInt (UserDefaultsHandler.isVortexRandomSelector, 1);
		UserDefaultsHandler.savePlaneLockStatus (UserDefaultsHandler.CharPrefix + 5, 0);
		UserDefaultsHandler.saveTubeLockStatus (UserDefaultsHandler.TubePrefix + 3, 0);
		HashSet<int> balls = new HashSet<int> (), tubes = new HashSet<int> ();
		for (int i = 0; i < 10; i++) {
			// Ball 7 and tube 4 are selected again before each start. Neither is in the expected
			// sets, so a selection left unchanged would show up in the results.
			UserDefaultsHandler.saveCharSelected (7);
			UserDefaultsHandler.saveTubeSelected (4);
			TestGame.Do ("normal");
			balls.Add (UserDefaultsHandler.getSelectedPlayer ());
			tubes.Add (UserDefaultsHandler.getSelectedTube ());
		}
		// Across ten starts both expected values must appear. The sets are sorted before
		// comparing.
		Assert.Equal (new[] { 0, 5 }, balls.OrderBy (b => b));
		Assert.Equal (new[] { 0, 3 }, tubes.OrderBy (t => t));
		Assert.Empty (Engine.Exceptions);
	}

	[Fact]
	public void TheFpsOverlayShowsFrameTimeAndRate ()
	{
		TestGame.Start ();
		Engine.Run (120);
		// At 60 frames a second, one frame is 1000/60 ≈ 16.7 ms.
		Assert.Contains ("16.7 ms (60 fps)", Engine.GuiLabels);
	}

	[Fact]
	public void FacebookInitLogsItsState ()
	{
		TestGame.Start ();
		Assert.True (TestGame.Printed ("LOG: OnInitCompleteCalled IsLoggedIn='False' IsInitialized='True'"));
	}

	[Fact]
	public void BinaryRandomGeneratorNeverRepeatsAValueMoreThanMaxRepsTimes ()
	{
		// Built on a bare GameObject, without TestGame.Start.
		BinaryRandomGenerator g = new GameObject ("Random").AddComponent<BinaryRandomGenerator> ();
		g.maxReps = 2;
		// Five hundred draws may contain only 0 and 1, and both must appear.
		int[] values = Enumerable.Range (0, 500).Select (i => g.getNumber ()).ToArray ();
		Assert.Equal (new[] { 0, 1 }, values.Distinct ().OrderBy (v => v));
		// The loop starts at 2 so each value is compared with the two before it. With maxReps 2,
		// three equal values in a row fail.
		for (int i = 2; i < values.Length; i++) {
			Assert.False (values[i] == values[i - 1] && values[i] == values[i - 2], "three in a row at " + i);
		}
	}

	[Fact]
	public void ShopGridsEndWithNumberOfCharsTiles ()
	{
		TestGame.Start ();
		TestGame.Do ("press clickShop", "run 2");
		PopulateScrollView balls = TestGame.Tagged ("Balls").GetComponent<PopulateScrollView> ();
		Assert.Equal (balls.numberOfChars, balls.transform.childCount);
		Assert.Empty (Engine.Exceptions);
	}
}

/// <summary>
/// Tests that call the layout and pick methods directly and check the rules they follow.
/// </summary>
public class RunRuleTests
{
	/// <summary>
	/// Returns the sibling indices of the inactive spikes, in order.
	/// </summary>
	static int[] Off (Transform spikes) => spikes.Cast<Transform> ().Where (s => !s.gameObject.activeSelf).Select (s => s.GetSiblingIndex ()).ToArray ();

	/// <summary>
	/// Starts a game and takes one pool ring's spike holder. Each test then overwrites that
	/// holder's layout with the kind under test.
	/// </summary>
	static Transform SpikeRing ()
	{
		TestGame.Start ();
		return Run.Spikes (Object.FindObjectOfType<ObstaclePoolManager> ().getObstacle ((int)Obstacles.Spike_Sequential).transform);
	}

	[Theory]
	[InlineData (Obstacles.Spike_Alternate_2, "0 1 4 5 8 9 12 13")]
	[InlineData (Obstacles.Spike_Alternate_7, "0 1 2 3 4 5 6 14 15")]
	[InlineData (Obstacles.Spike_Front_1, "0 8")]
	[InlineData (Obstacles.Spike_Front_3, "0 1 2 8 9 10")]
	[InlineData (Obstacles.Spike_Front_5, "0 1 2 3 4 8 9 10 11 12")]
	[InlineData (Obstacles.Cube_Single_Moving, "0")]
	[InlineData (Obstacles.Coin, "")]
	public void SpikeLayoutsShowTheseSpikes (Obstacles kind, string shown)
	{
		Transform spikes = SpikeRing ();
		spikes.GetComponent<SpikesController> ().setSpikesWithMovingState (kind, State.Stationary);
		// Active sibling indices are joined with spaces. For Coin, no spike is active, which gives
		// the empty string.
		string on = string.Join (" ", spikes.Cast<Transform> ().Where (s => s.gameObject.activeSelf).Select (s => s.GetSiblingIndex ()));
		Assert.Equal (shown, on);
	}

	[Theory]
	[InlineData (Obstacles.Spike_Sequential, "12,13,14,15|11,12,13,14,15|10,11,12,13,14,15")]
	[InlineData (Obstacles.Spike_RandomGap_11, "0,1,3,4,5,6,8,9,13,14,15|1,2,4,5,7,8,10,11,12,13,15|1,3,4,5,8,9,10,11,12,13,15|0,1,2,4,5,6,7,11,12,13,15|0,1,2,3,4,7,8,10,11,13,14|0,2,3,4,5,6,8,9,12,13,15|0,1,2,5,6,8,9,10,11,13,14|0,1,3,4,8,9,10,11,12,14,15|0,1,2,4,5,6,7,8,12,13,15|1,3,6,7,8,9,11,12,13,14,15|0,2,3,4,6,7,9,10,11,14,15|0,2,3,4,6,7,8,10,11,12,14|0,1,2,3,6,7,9,10,11,13,14|2,3,4,5,6,7,11,12,13,14,15|1,2,3,5,6,7,9,10,12,13,15|1,2,3,5,6,7,8,9,11,12,15|0,2,4,5,6,7,10,11,12,13,15|0,1,2,3,6,7,9,10,11,12,13|2,3,4,6,7,9,10,11,14,15|2,4,5,7,8,10,11,12,13,14|1,2,4,5,6,7,10,11,14,15|0,2,3,4,5,6,8,9,13,14|1,2,4,5,6,7,11,12,14,15|0,1,3,4,7,8,9,13,14,15|1,2,3,4,6,7,8,12,13,14|0,2,3,4,7,8,9,12,13,14|0,2,3,4,5,7,8,9,10,12,13,14|0,1,2,4,5,6,9,10,11,12,13,15|0,1,3,4,5,6,8,9,11,12,13,14")]
	public void RandomLayoutsTurnOffExactlyOneListedGapSet (Obstacles kind, string gapSets)
	{
		Transform spikes = SpikeRing ();
		// Each '|'-separated entry is one allowed set of inactive indices.
		string[] allowed = gapSets.Split ('|');
		HashSet<string> seen = new HashSet<string> ();
		// Each of the 40 draws must match a listed set exactly. More than one distinct set across
		// them shows the draw varies.
		for (int i = 0; i < 40; i++) {
			spikes.GetComponent<SpikesController> ().setSpikesWithMovingState (kind, State.Stationary);
			string off = string.Join (",", Off (spikes));
			Assert.Contains (off, allowed);
			seen.Add (off);
		}
		Assert.True (seen.Count > 1);
	}

	[Fact]
	public void CShapeAnglesStayWithinTheLimitStepByStep ()
	{
		TestGame.Start ();
		GameManagerBuildBox m = TestGame.Manager;
		// These values set the step between 50 and 100 and the angle limit to ±100, starting from
		// 0.
		m.minCshapeOffsetNew = 50;
		m.maxCshapeOffsetNew = 100;
		m.maxAngleCShapeNew = 100;
		m.currentAngleCShapeNew = 0;
		float previous = 0;
		for (int i = 0; i < 500; i++) {
			float angle = m.getObstacleAngleCShapeNEW ();
			Assert.InRange (angle, -100, 100);
			// Each angle stays within ±100, and each step from the previous angle is 50 to 99 in
			// size.
			Assert.InRange (Math.Abs (angle - previous), 50, 99);
			previous = angle;
		}
	}

	[Theory]
	[InlineData (90)]
	[InlineData (-90)]
	public void CShapeAngleTurnsBackWhenTheRoomIsShort (int start)
	{
		TestGame.Start ();
		GameManagerBuildBox m = TestGame.Manager;
		for (int i = 0; i < 30; i++) {
			// The angle is reset before each call so all 30 draws start from the same place. With
			// start 90, a step of -99..-50 means a result between -9 and 40.
			m.currentAngleCShapeNew = start;
			float step = (m.getObstacleAngleCShapeNEW () - start) * Math.Sign (start);
			Assert.InRange (step, -99, -50);
		}
	}

	[Fact]
	public void StagesAdvanceAfterTheirScoreInPhasesAndObstaclesChangeOnlyAtPhaseEnds ()
	{
		TestGame.Start ();
		GameManagerBuildBox m = TestGame.Manager;
		// Builds a Random stage with the given score and moving state, whose phases last 3 or 4
		// obstacles.
		GameManagerBuildBox.GamePlay Stage (int score, State state) => new GameManagerBuildBox.GamePlay {
			score = score, gamePlayType = GameManagerBuildBox.GamePlayType.Random, movingState = state, obstaclePhaseCountMin = 3, obstaclePhaseCountMax = 4 };
		m.gamePlays = new List<GameManagerBuildBox.GamePlay> { m.gamePlays[0], Stage (1, State.Move_Yoyo), Stage (2, State.Move_Continous), Stage (0, State.Move_OneTime) };
		List<(int set, int got, State state)> calls = new List<(int, int, State)> ();
		for (int i = 0; i < 60; i++) {
			// A phase end draws from this one-value list, so a change shows where a phase ended.
			int value = 1 + i % 14;
			m.fixedObstacleValues = new List<Obstacles> { (Obstacles)value };
			calls.Add ((value, m.getObstacleNumber (), m.getObstacleMovingState ()));
		}
		// The first non-Stationary call marks entry into the added stages. It must come after at
		// least one Stationary call.
		int entry = calls.FindIndex (c => c.state != State.Stationary);
		Assert.True (entry > 0);
		List<string> phases = new List<string> ();
		int start = entry;
		for (int i = entry + 1; i < calls.Count && phases.Count < 6; i++) {
			// The obstacle either repeats the previous one or takes this call's listed value, so
			// it changes only at a phase end.
			Assert.True (calls[i].got == calls[i - 1].got || calls[i].got == calls[i].set);
			if (calls[i].got != calls[i - 1].got) {
				// A phase's length is the count of calls since the last change, labelled with the
				// state of its first call.
				phases.Add ((i - start) + " " + calls[start].state);
				start = i;
			}
		}
		// Every expected length is 3 or 4, and the states follow the stage list: two Yoyo phases,
		// three Continous phases, then OneTime.
		Assert.Equal (new[] { "4 Move_Yoyo", "3 Move_Yoyo", "4 Move_Continous", "3 Move_Continous", "3 Move_Continous", "4 Move_OneTime" }, phases);
	}

	[Fact]
	public void ASequentialStageWalksTheListOneKindAPhaseThenTheNextStageStarts ()
	{
		TestGame.Start ();
		GameManagerBuildBox m = TestGame.Manager;
		m.gamePlays = new List<GameManagerBuildBox.GamePlay> { m.gamePlays[0],
			new GameManagerBuildBox.GamePlay { score = 2, gamePlayType = GameManagerBuildBox.GamePlayType.Squential, movingState = State.Move_Yoyo, obstaclePhaseCountMin = 2, obstaclePhaseCountMax = 3 },
			new GameManagerBuildBox.GamePlay { score = 9, gamePlayType = GameManagerBuildBox.GamePlayType.Random, movingState = State.Move_OneTime, obstaclePhaseCountMin = 2, obstaclePhaseCountMax = 3 } };
		m.fixedObstacleValues = new List<Obstacles> { Obstacles.CShape, Obstacles.Cube_Flower, Obstacles.Spike_Front_3 };
		List<string> calls = new List<string> ();
		for (int i = 0; i < 40; i++) {
			// The moving state is asked for before the obstacle number on every call.
			calls.Add (m.getObstacleMovingState () + " " + (Obstacles)m.getObstacleNumber ());
		}
		// Starting from the first Yoyo call, six calls are enough to cover the whole sequential
		// stage and the next stage's first call.
		string walked = string.Join (", ", calls.SkipWhile (c => !c.StartsWith ("Move_Yoyo")).Take (6));
		// Each listed kind holds for a phase of two calls, in list order. After the stage, the
		// Random stage begins with OneTime.
		Assert.Equal ("Move_Yoyo CShape, Move_Yoyo CShape, Move_Yoyo Cube_Flower, Move_Yoyo Cube_Flower, Move_Yoyo Spike_Front_3, Move_OneTime Spike_Front_3", walked);
	}

	[Theory]
	[InlineData ("ObstacleController", 0)]
	[InlineData ("ObstacleController", 3)]
	[InlineData ("TubeController", 0)]
	[InlineData ("TubeController", 4)]
	public void ARecycledSegmentGoesOneDistancePastThePreviousInTheList (string tag, int index)
	{
		TestGame.Start ();
		Transform list = TestGame.Tagged (tag).transform;
		// For index 0, the previous segment wraps around to the last child.
		Transform previous = list.GetChild (index == 0 ? list.childCount - 1 : index - 1);
		Transform segment = list.GetChild (index);
		if (tag == "TubeController") {
			list.GetComponent<TubeController> ().resetObstacleInLast (segment.gameObject);
			// The segment lands one tubeGap past its predecessor. For example, a predecessor at 40
			// with a gap of 20 puts it at 60.
			Assert.Equal (previous.position.z + list.GetComponent<TubeController> ().tubeGap, segment.position.z, 3);
		} else {
			list.GetComponent<ObstaclesController> ().resetObstacleInLast (segment.gameObject);
			Assert.Equal (previous.position.z + TestGame.Manager.Platform_ObstacleDistance, segment.position.z, 3);
		}
	}
}
