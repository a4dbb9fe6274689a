// The example host: does the engine's part for the game. It starts the Root scene, runs the frame
// loop and turns typed commands (one a line on standard input) into taps, swipes and button
// presses, printing what a player would see and hear.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Everything here is static; Main reads commands from standard input and passes each one to
/// Execute, Execute drives the engine frame by frame, and Press and Screen do the work for the
/// press and screen commands.
/// </summary>
public static class Host
{
	/// <summary>
	/// Printed as it stands by the help command; it is the only usage text the host has.
	/// </summary>
	public const string Help = @"commands:
  run N                 run N frames (60 a second)
  tap                   tap the screen (taps the start button when it shows)
  hold | release        put the finger down / lift it
  swipe DX [FRAMES]     drag the finger DX pixels (right is positive) over FRAMES frames (10)
  press HANDLER [ARG]   run a button's handler by name; ARG is a number, or GRID INDEX for a
                        shop tile (e.g. press oneBallClicked Balls 3)
  mission TYPE NUM DIFFICULTY   pick a mission (what the mission menu does): TYPE 0 arcade or
                        1 story, NUM from 1, DIFFICULTY EASY|MEDIUM|HIGH; opens the game
  normal                back to the normal game (reopens the game)
  invincible on|off     the game manager's turnOffEnemy switch
  screen                print the screen
  help | quit";

	/// <summary>Registers the scenes and opens the Root scene, as the engine does at launch.</summary>
	public static void Start (int seed, string cohort)
	{
		// Seeding comes before the scenes are registered and loaded, so any random draws made
		// while Root starts come from the seeded sequence and the same seed gives the same draws.
		UnityEngine.Random.InitState (seed);
		// Stays null unless --cohort is given.
		VoodooSauce.SetPlayerCohort (cohort);
		Scenes.Register ();
		Engine.LoadScene ("Root");
		// Gives the new scene two frames before the first command is read.
		Engine.Run (2);
	}

	public static int Main (string[] args)
	{
		int seed = 1;
		string cohort = null;
		// Arguments are read in flag/value pairs, and the i + 1 < Length guard ignores a trailing
		// flag that has no value; unknown flags are skipped together with their value. For
		// example, "--seed 7 --cohort X" gives seed 7 and cohort X, and a lone "--seed" leaves the
		// seed at 1.
		for (int i = 0; i + 1 < args.Length; i += 2) {
			if (args[i] == "--seed") {
				seed = int.Parse (args[i + 1]);
			} else if (args[i] == "--cohort") {
				cohort = args[i + 1];
			}
		}
		Start (seed, cohort);
		string line;
		// End of input (ReadLine returns null) ends the session just as quit does.
		while ((line = Console.ReadLine ()) != null) {
			line = line.Trim ();
			if (line.Length == 0) {
				continue;
			}
			// Each command is echoed before its output, so a transcript shows which command
			// printed what.
			Console.WriteLine ("> " + line);
			if (line == "quit") {
				break;
			}
			try {
				Execute (line);
			} catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException || e is InvalidOperationException) {
				Console.WriteLine ("? " + e.Message);
			}
		}
		// The exit code is 1 when the engine recorded any exception during the session.
		return Engine.Exceptions.Count == 0 ? 0 : 1;
	}

	public static void Execute (string line)
	{
		// The line was trimmed and is known to be non-empty, so w[0] always exists; runs of spaces
		// do not produce empty words.
		string[] w = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		switch (w[0]) {
		// A line whose first word is "#" does nothing, so scripts can carry notes.
		case "#":
			break;
		case "run":
			Engine.Run (int.Parse (w[1]));
			break;
		case "tap":
			UIManager ui = UnityEngine.Object.FindObjectOfType<UIManager> ();
			// When the start button is showing, the tap calls tapToStart directly and then still
			// performs a real press and release at the screen centre.
			if (ui != null && ui.btnTapToStart.activeInHierarchy) {
				ui.GameManager.tapToStart ();
			}
			// Screen.width / 2 is integer division, so an odd width rounds the centre down.
			Input.mousePosition = new Vector3 (UnityEngine.Screen.width / 2, UnityEngine.Screen.height / 2, 0);
			Input.SetMouseButton (true);
			// One frame passes with the button down and one with it up, so scripts see the press
			// and the release in separate frames.
			Engine.Step ();
			Input.SetMouseButton (false);
			Engine.Step ();
			break;
		case "hold":
		case "release":
			// The finger position stays wherever the last tap or swipe left it.
			Input.SetMouseButton (w[0] == "hold");
			Engine.Step ();
			break;
		case "swipe":
			// Without a frame count the drag takes 10 frames. For "swipe 100" the finger moves 10
			// pixels a frame, and the whole command takes 12 frames: one down, ten moving, one up.
			// With 0 frames the loop never runs, so the finger only goes down and up.
			int frames = w.Length > 2 ? int.Parse (w[2]) : 10;
			float dx = float.Parse (w[1], CultureInfo.InvariantCulture);
			Input.mousePosition = new Vector3 (UnityEngine.Screen.width / 2, UnityEngine.Screen.height / 2, 0);
			Input.SetMouseButton (true);
			Engine.Step ();
			for (int i = 0; i < frames; i++) {
				Input.mousePosition += new Vector3 (dx / frames, 0, 0);
				Engine.Step ();
			}
			Input.SetMouseButton (false);
			Engine.Step ();
			break;
		case "press":
			// Every word after the handler name is passed on, so a grid tile takes two words: the
			// grid tag and the tile index.
			Press (w[1], w.Skip (2).ToArray ());
			break;
		case "mission":
			// The difficulty word has to match the enum name exactly, or Enum.Parse throws an
			// ArgumentException, which Main prints.
			PellalioGameState.Instance.setMission (int.Parse (w[1]), int.Parse (w[2]), Enum.Parse<MissionGenericController.MissionDifficulty> (w[3]));
			// The mission is stored first, then the game scene is opened, and one frame is run so
			// the new scene exists before the next command.
			ScenePlayer.sceneBasicGame ();
			Engine.Step ();
			break;
		case "normal":
			PellalioGameState.Instance.setNormalMode ();
			ScenePlayer.sceneBasicGame ();
			Engine.Step ();
			break;
		case "invincible":
			// Any word other than "on" turns the switch off.
			UnityEngine.Object.FindObjectOfType<GameManagerBuildBox> ().turnOffEnemy = w[1] == "on";
			break;
		case "screen":
			Console.Write (Screen ());
			break;
		case "help":
			Console.WriteLine (Help);
			break;
		default:
			Console.WriteLine ("? unknown command; try help");
			break;
		}
	}

	/// <summary>Runs the first public handler of that name on a script in the scene.</summary>
	public static void Press (string handler, params string[] args)
	{
		// Only methods declared in the game's own assembly count, so engine or UnityEngine methods
		// that happen to share the name are never run.
		Assembly game = typeof (GameManagerBuildBox).Assembly;
		foreach (MonoBehaviour script in UnityEngine.Object.FindObjectsOfType<MonoBehaviour> ()) {
			MethodInfo m = script.GetType ().GetMethod (handler, BindingFlags.Public | BindingFlags.Instance);
			// The parameter count must match the arguments: no arguments needs a parameterless
			// handler, and any arguments need exactly one parameter. "press oneBallClicked Balls
			// 3" passes two words but matches a one-parameter handler.
			if (m == null || m.DeclaringType.Assembly != game || m.GetParameters ().Length != (args.Length == 0 ? 0 : 1)) {
				continue;
			}
			object[] values = null;
			if (args.Length > 0) {
				Type type = m.GetParameters ()[0].ParameterType;
				if (type != typeof (GameObject)) {
					// Convert.ChangeType turns the word into the parameter's type using the
					// invariant culture; for an int parameter, "3" becomes 3.
					values = new object[] { Convert.ChangeType (args[0], type, CultureInfo.InvariantCulture) };
				} else {
					// For a GameObject parameter, the first word is the grid's tag and the second
					// is the tile's position among that grid's children. A missing second word
					// throws IndexOutOfRangeException.
					GameObject grid = GameObject.FindGameObjectWithTag (args[0]);
					if (grid == null) {
						throw new ArgumentException ("no grid " + args[0] + " on the screen");
					}
					values = new object[] { grid.transform.GetChild (int.Parse (args[1])).gameObject };
				}
			}
			// Exceptions thrown inside the handler arrive wrapped by reflection. They are passed
			// to the engine under the name Script.handler instead of ending the command loop.
			try {
				m.Invoke (script, values);
			} catch (TargetInvocationException e) {
				Engine.Report (e.InnerException, script.GetType ().Name + "." + handler);
			}
			// Only the first matching script runs, in the order FindObjectsOfType returns them.
			return;
		}
		throw new ArgumentException ("no button handler " + handler + " in this scene");
	}

	/// <summary>The scene, the run's numbers and every active UI object with its text and sprite.</summary>
	public static string Screen ()
	{
		StringBuilder s = new StringBuilder ();
		s.Append ("== " + Engine.CurrentScene);
		GameManagerBuildBox gm = UnityEngine.Object.FindObjectOfType<GameManagerBuildBox> ();
		GameObject center = GameObject.FindGameObjectWithTag ("PlayerCenter");
		if (gm != null) {
			// When no PlayerCenter is found, the angle and z are printed as 0. Speed is shown with
			// up to two decimals.
			s.AppendFormat (CultureInfo.InvariantCulture, " | {0} {1} | score {2} fast {3} | currency {4} | speed {5:0.##} | ball angle {6:0} | z {7:0}",
				gm.gameMode, gm.gameState, gm.GameScorer.score, gm.FastScore, gm.currentCurrency, gm.playerSpeed,
				center == null ? 0 : center.transform.localEulerAngles.z, center == null ? 0 : center.transform.position.z);
		}
		// The saved gems, best score, ball and tube are printed in every scene, including the
		// shop.
		s.AppendLine (" | gems " + UserDefaultsHandler.getGems () + " | best " + UserDefaultsHandler.getHighScore ()
			+ " | ball " + UserDefaultsHandler.getSelectedPlayer () + " tube " + UserDefaultsHandler.getSelectedTube ());
		if (gm != null) {
			s.Append (Ahead (center));
		}
		// The cast lets ?? choose between two unrelated script types: the game's UI manager if
		// there is one, otherwise the shop.
		MonoBehaviour screen = (MonoBehaviour)UnityEngine.Object.FindObjectOfType<UIManager> () ?? UnityEngine.Object.FindObjectOfType<PellalioGridShopManager> ();
		if (screen != null) {
			// Each top-level child of the screen object is described recursively, and the results
			// are joined on one line.
			s.AppendLine ("UI: " + string.Join (", ", screen.transform.Cast<Transform> ().SelectMany (t => Describe (t))));
		}
		foreach (PopulateScrollView grid in UnityEngine.Object.FindObjectsOfType<PopulateScrollView> ()) {
			// Tile returns an empty string for an inactive tile, so inactive tiles leave extra
			// spaces in the line instead of disappearing.
			s.AppendLine (grid.tag + ": " + string.Join (" ", grid.transform.Cast<Transform> ().Select (Tile)));
		}
		foreach (string label in Engine.GuiLabels) {
			s.AppendLine ("GUI: " + label);
		}
		return s.ToString ();
	}

	/// <summary>The next obstacle in front of the ball and the angles (as the ball's) its deadly
	/// parts, coins and gems stand at.</summary>
	static string Ahead (GameObject ball)
	{
		// Subtracting one unit lets an obstacle still count as ahead when it is up to one unit
		// behind the ball's z.
		float z = ball.transform.position.z - 1;
		// Only obstacles with at least one active child qualify; among them the nearest by z is
		// chosen.
		ObstacleBuildBox next = UnityEngine.Object.FindObjectsOfType<ObstacleBuildBox> ().Where (b => b.transform.position.z > z && b.transform.childCount > 0
			&& b.transform.Cast<Transform> ().Any (t => t.gameObject.activeSelf)).OrderBy (b => b.transform.position.z).FirstOrDefault ();
		if (next == null) {
			return "";
		}
		// This local function lists, sorted and without repeats, the angles of every T component
		// under the chosen obstacle.
		string Angles<T> () where T : Component => string.Join (" ", next.GetComponentsInChildren<T> ().Select (c => {
			Collider col = c.GetComponent<Collider> ();
			// The collider's centre in world space is used when the object has a collider;
			// otherwise the object's own origin is used.
			Vector3 p = c.transform.TransformPoint (col == null ? Vector3.zero : col.center);
			// A point more than 0.5 units off the tube's axis is measured by its own direction
			// from the axis. A point nearer the axis falls back to the object's local down
			// direction, rotated into the world.
			Vector3 d = new Vector3 (p.x, p.y, 0).magnitude > 0.5f ? new Vector3 (p.x, p.y, 0) : c.transform.rotation * new Vector3 (0, -1, 0);
			// atan2(x, -y) makes straight below the axis 0 degrees, which is where the ball rests
			// at (0, -4). A point at (4, 0) gives 90. A point at (-4, 0) gives -90, and adding 360
			// before % 360 turns that into 270.
			return (int)Math.Round ((Math.Atan2 (d.x, -d.y) * 180 / Math.PI + 360) % 360);
		}).Distinct ().OrderBy (a => a));
		// The first active child names the obstacle, with Unity's "(Clone)" suffix removed.
		Transform obstacle = next.transform.Cast<Transform> ().First (t => t.gameObject.activeSelf);
		return string.Format (CultureInfo.InvariantCulture, "ahead at z {0:0}: {1} deadly at [{2}] coins at [{3}] gems at [{4}]\n", next.transform.position.z,
			obstacle.name.Replace ("(Clone)", ""), Angles<Enemy> (), Angles<CurrencyCollector> (), Angles<CurrencyCollectedCount> ());
	}

	static string[] Describe (Transform t)
	{
		// Inactive objects are skipped, and so are shop grids, because Screen prints those
		// separately, one tile per entry.
		if (!t.gameObject.activeInHierarchy || t.GetComponent<PopulateScrollView> () != null) {
			return new string[0];
		}
		string item = t.name;
		Text text = t.GetComponent<Text> ();
		// A disabled or empty Text drops the object's name. Anything appended after this still
		// shows, because appending to null in C# starts from an empty string; the object vanishes
		// only if nothing is appended.
		if (text != null && (!text.enabled || text.text.Length == 0)) {
			item = null;
		} else if (text != null) {
			item += " \"" + text.text.Replace ("\n", " / ") + "\"";
		}
		Image image = t.GetComponent<Image> ();
		if (image != null && image.sprite != null) {
			item += " <" + image.sprite.name + ">";
		}
		EnergyBar bar = t.GetComponent<EnergyBar> ();
		if (bar != null) {
			item += " [" + bar.valueCurrent + "/" + bar.valueMax + "]";
		}
		// Children are described the same way, and their entries go in brackets after the parent.
		string[] inner = t.Cast<Transform> ().SelectMany (Describe).ToArray ();
		if (inner.Length > 0) {
			item += " (" + string.Join (", ", inner) + ")";
		}
		return item == null ? new string[0] : new[] { item };
	}

	/// <summary>A shop tile: its index, then ✓ selected, L locked (with the challenge meter), $ a
	/// price, * new.</summary>
	static string Tile (Transform tile)
	{
		// An inactive tile prints as an empty string.
		if (!tile.gameObject.activeSelf) {
			return "";
		}
		// The child indices follow the tile built in Scenes: 2 is Check, 3 is Price, 4 is Meter,
		// and Price's child 1 is the Amount label.
		string amount = tile.GetChild (3).GetChild (1).GetComponent<Text> ().text;
		// A tile is its sibling index followed by its markers. For example, tile 5 with Check and
		// Price showing and an amount of "200" prints "5✓$200"; with Price showing but an empty
		// amount it prints "5*".
		return tile.GetSiblingIndex ()
			+ (tile.GetChild (2).gameObject.activeSelf ? "✓" : "")
			+ (tile.GetChild (4).gameObject.activeSelf ? "L" : "")
			+ (tile.GetChild (3).gameObject.activeSelf ? (amount.Length > 0 ? "$" + amount : "*") : "");
	}
}
