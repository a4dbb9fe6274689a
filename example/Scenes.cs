// The example host's scenes: what the Unity editor's scenes and prefabs hold, built in code from
// the game's own components with the tags, children and inspector values their scripts expect.
// Geometry: the tube runs along z with radius 5; the ball rolls at radius 4 below the axis and a
// swipe turns it round the axis; obstacles stand out from the wall towards the axis.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Obstacles = GameManagerBuildBox.Obstacles;

/// <summary>
/// Register must run before any scene is loaded, because the builders below only run when the
/// engine loads a scene by name.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// The mission obstacles' collider sizes and centres are divided by this.
	/// </summary>
	public const float MeshScale = 130f;

	public static void Register ()
	{
		Engine.RegisterScene ("Root", BuildRoot);
		Engine.RegisterScene ("GameScene", BuildGame);
		Engine.RegisterScene ("CharSelectorShop", BuildShop);
		// Tubes are numbered from 1, and each gets a colour asset under the resource path
		// "TubeObstacleColors/TubeNColors". Every tube has the same two colour pairs; only the
		// camera colour differs, black for tube 2 and white for the rest.
		for (int tube = 1; tube <= UserDefaultsHandler.TubeTotalNumber; tube++) {
			GameObject colors = Asset ("Tube" + tube + "Colors");
			TubeObstacleColors c = colors.AddComponent<TubeObstacleColors> ();
			c.obstacleColors = new List<TubeObstacleColors.ObstacleColors> {
				new TubeObstacleColors.ObstacleColors { ObstacleColor1 = Color.red, ObstacleColor2 = Color.black },
				new TubeObstacleColors.ObstacleColors { ObstacleColor1 = Color.blue, ObstacleColor2 = Color.white },
			};
			c.CameraColor = tube == 2 ? Color.black : Color.white;
			Engine.RegisterResource ("TubeObstacleColors/Tube" + tube + "Colors", colors);
		}
	}

	// ---- helpers ----

	public static GameObject Make (string name, Transform parent = null, string tag = null)
	{
		GameObject go = new GameObject (name);
		if (parent != null) {
			// worldPositionStays false keeps the new object's local position, rotation and scale
			// as they are under the new parent.
			go.transform.SetParent (parent, false);
		}
		if (tag != null) {
			go.tag = tag;
		}
		return go;
	}

	/// <summary>
	/// Every object handed to the game as a prefab or resource is made through this helper.
	/// </summary>
	static GameObject Asset (string name) => Engine.MakeAsset (new GameObject (name));

	/// <summary>
	/// Only the rotation about z is set, which turns the object round the tube's axis. For example,
	/// angle 90 is a quarter turn.
	/// </summary>
	static GameObject At (GameObject go, float x, float y, float z, float angle = 0)
	{
		go.transform.localPosition = new Vector3 (x, y, z);
		go.transform.localRotation = Quaternion.Euler (0, 0, angle);
		return go;
	}

	/// <summary>
	/// Colliders are triggers unless the caller says otherwise; only the ball's collider is not.
	/// The size is set by reflection so one helper covers every collider type, and a type with no
	/// public field named size gets no size set.
	/// </summary>
	static T Box<T> (GameObject go, Vector3 size, Vector3 center = default, bool trigger = true) where T : Collider, new()
	{
		T c = go.AddComponent<T> ();
		c.isTrigger = trigger;
		c.center = center;
		typeof (T).GetField ("size")?.SetValue (c, size);
		return c;
	}

	/// <summary>A slab across the whole tube at the object's z.</summary>
	static void CrossSection (GameObject go) { Box<BoxCollider> (go, new Vector3 (10, 10, 1)); }

	static MeshRenderer Mesh (GameObject go, int materials = 1)
	{
		MeshRenderer r = go.AddComponent<MeshRenderer> ();
		// Each material slot gets its own new material named after the object.
		r.sharedMaterials = Enumerable.Range (0, materials).Select (i => new Material { name = go.name }).ToArray ();
		return r;
	}

	/// <summary>A deadly part reaching from the wall to the ball's radius, in the object's
	/// own units (size and centre are multiplied by the scale the game gives it).</summary>
	static GameObject Deadly (GameObject go, Vector3 size, Vector3 center)
	{
		Mesh (go, 2);
		go.AddComponent<Enemy> ();
		Box<BoxCollider> (go, size, center);
		return go;
	}

	static Text Label (Transform parent, string name, string text = "")
	{
		Text t = Make (name, parent).AddComponent<Text> ();
		t.text = text;
		return t;
	}

	/// <summary>Fills a screen script's empty inspector fields with UI objects named after them.</summary>
	static void FillUi (MonoBehaviour script, Transform canvas)
	{
		// Only public fields that are still null are filled, so anything a builder assigns before
		// calling FillUi is kept. GameObject fields get an Image and both motion components.
		// Fields of types other than GameObject, Text, Sprite and EnergyBar stay null.
		foreach (FieldInfo f in script.GetType ().GetFields (BindingFlags.Public | BindingFlags.Instance)) {
			if (f.GetValue (script) != null) {
				continue;
			}
			if (f.FieldType == typeof (GameObject)) {
				GameObject go = Make (f.Name, canvas);
				go.AddComponent<Image> ();
				go.AddComponent<EMOpenCloseMotion> ();
				go.AddComponent<EMSimpleMotion> ();
				f.SetValue (script, go);
			} else if (f.FieldType == typeof (Text)) {
				f.SetValue (script, Label (canvas, f.Name));
			} else if (f.FieldType == typeof (Sprite)) {
				// These sprites are not attached to any object; they only give the field a named
				// value.
				f.SetValue (script, new Sprite { name = f.Name });
			} else if (f.FieldType == typeof (EnergyBar)) {
				f.SetValue (script, Make (f.Name, canvas).AddComponent<EnergyBar> ());
			}
		}
	}

	static BallPopUpController Popup (GameObject popUp)
	{
		BallPopUpController c = popUp.AddComponent<BallPopUpController> ();
		c.textTitle = Label (popUp.transform, "title");
		c.textDescription = Label (popUp.transform, "description");
		c.imageItem = Make ("picture", popUp.transform).AddComponent<Image> ();
		// The popup starts hidden.
		popUp.SetActive (false);
		return c;
	}

	// ---- Root ----

	static void BuildRoot ()
	{
		GameObject root = Make ("Root");
		root.AddComponent<RootScript> ();
		root.AddComponent<FPS60> ();
		root.AddComponent<FBController> ();
	}

	// ---- the game ----

	static void BuildGame ()
	{
		GameObject managerObj = Make ("GameManager", null, "GameManager");
		GameManagerBuildBox manager = managerObj.AddComponent<GameManagerBuildBox> ();
		manager.Platform_ObstacleDistance = 30;
		manager.Player_Min_Speed = 0.5f;
		manager.Player_Max_Speed = 1f;
		manager.Player_Incremental_Speed = 0.05f;
		// There are two game plays, both Random with 2 to 4 phases: the first with stationary
		// obstacles, the second with Move_Any.
		manager.gamePlays = new List<GameManagerBuildBox.GamePlay> {
			new GameManagerBuildBox.GamePlay { score = 2, gamePlayType = GameManagerBuildBox.GamePlayType.Random, movingState = GameManagerBuildBox.ObstaclesState.Stationary, obstaclePhaseCountMin = 2, obstaclePhaseCountMax = 4 },
			new GameManagerBuildBox.GamePlay { score = 4, gamePlayType = GameManagerBuildBox.GamePlayType.Random, movingState = GameManagerBuildBox.ObstaclesState.Move_Any, obstaclePhaseCountMin = 2, obstaclePhaseCountMax = 4 },
		};
		manager.fixedObstacleValues = new List<Obstacles> { Obstacles.Spike_Alternate_2, Obstacles.Spike_RandomGap_11, Obstacles.Spike_Front_3, Obstacles.Spike_Sequential, Obstacles.Cube_Single_Moving, Obstacles.CShape, Obstacles.Cube_Flower };
		manager.playerDayTexture = new Texture2D { name = "ballDay" };
		manager.playerNightTexture = new Texture2D { name = "ballNight" };

		GameObject scorer = Make ("GameScorer", null, "GameScorer");
		manager.GameScorer = scorer.AddComponent<GameScorer> ();
		manager.GameScorer.gameManager = managerObj;

		// The player rig moves forward; PlayerCenter turns round the tube's axis with the ball.
		GameObject rig = Make ("PlayerRig");
		rig.AddComponent<PlayerMoveForword> ().GameManager = manager;
		GameObject center = Make ("PlayerCenter", rig.transform, "PlayerCenter");
		CrossSection (center);
		// The ball sits 4 units below PlayerCenter. Turning PlayerCenter about z therefore carries
		// the ball round the axis at radius 4.
		GameObject ball = At (Make ("Ball", center.transform, "Player"), 0, -4, 0);
		// The ball's collider is not a trigger, unlike every other collider built here.
		Box<MeshCollider> (ball, Vector3.one, default, false);
		// When enabled, the spin is 360 degrees a second about x.
		ball.AddComponent<AnimationScript> ().rotationAngle = new Vector3 (360, 0, 0);
		ModelPrefabs model = ball.AddComponent<ModelPrefabs> ();
		model.mesh = Make ("BallMesh", ball.transform, "PlayerMesh");
		Mesh (model.mesh);
		GameObject sparks = Make ("BallSparks", ball.transform);
		sparks.AddComponent<ParticleSystem> ();
		Mesh (sparks);
		model.trail = Make ("Trail", ball.transform);
		// The trail, the power-up aura and the death effect all start inactive.
		model.trail.SetActive (false);
		model.powerUpAura = Make ("PowerUpAura", ball.transform);
		model.powerUpAura.SetActive (false);
		model.deathEffect = Make ("DeathEffect", ball.transform);
		model.deathEffect.SetActive (false);
		manager.Characters = new[] { model.mesh };
		SwipeVortex swipe = rig.AddComponent<SwipeVortex> ();
		swipe.vortexPivot = center.transform;
		manager.playerSwipe = swipe;
		RotateDirectionChangeOnHold rotate = center.AddComponent<RotateDirectionChangeOnHold> ();
		rotate.gameType = RotateDirectionChangeOnHold.GamePlayType.ROTATE_ON_SLIDE;
		rotate.Player = ball;
		// Relative to the rig, PlayerFront is 20 units ahead, the garbage collector 30 units
		// behind, and the camera 10 units behind.
		CrossSection (At (Make ("PlayerFront", rig.transform, "PlayerFront"), 0, 0, 20));
		CrossSection (At (Make ("GarbageCollector", rig.transform, "GarbageCollector"), 0, 0, -30));
		GameObject cam = At (Make ("Camera", rig.transform, "MainCamera"), 0, 0, -10);
		manager.cam = cam.AddComponent<Camera> ();
		cam.AddComponent<DOTweenAnimation> ();
		manager.ScoreDisplay = Make ("ScoreDisplay");
		manager.ScoreDisplay.AddComponent<TextMesh> ();
		manager.playerDeath = Make ("PlayerDeath");
		manager.playerDeath.AddComponent<ParticleSystem> ();
		Mesh (manager.playerDeath);
		manager.obstacleBroken = Make ("ObstacleBroken");
		manager.obstacleBroken.AddComponent<ParticleSystem> ();
		Mesh (manager.obstacleBroken);
		manager.powerUp = Make ("PowerUp");

		// The tube: segments tubeGap apart, each with a trigger child the garbage collector meets.
		GameObject tubeObj = Make ("Tube", null, "TubeController");
		TubeController tube = tubeObj.AddComponent<TubeController> ();
		tube.GameManager = manager;
		tube.powerUpCol = new List<Color> { Color.green, Color.blue };
		// The tube is made of ten segments, each with an Edge child that carries VortexTube and a
		// full cross-section trigger.
		for (int i = 0; i < 10; i++) {
			GameObject segment = Make ("TubeSegment" + i, tubeObj.transform);
			Mesh (segment);
			GameObject edge = Make ("Edge", segment.transform);
			edge.AddComponent<VortexTube> ();
			CrossSection (edge);
		}

		// The obstacle controller starts 40 units down the tube.
		GameObject obstaclesObj = At (Make ("Obstacles", null, "ObstacleController"), 0, 0, 40);
		ObstaclesController obstacles = obstaclesObj.AddComponent<ObstaclesController> ();
		obstacles.GameManager = manager;
		obstacles.mainObstaclePrefab = Asset ("Segment");
		obstacles.mainObstaclePrefab.AddComponent<ObstacleBuildBox> ();
		CrossSection (obstacles.mainObstaclePrefab);

		GameObject poolObj = Make ("PoolManager", null, "PoolManager");
		ObstaclePoolManager pool = poolObj.AddComponent<ObstaclePoolManager> ();
		pool.prefabs = ObstaclePrefabs ();
		GameObject particlesObj = Make ("ParticlePoolManager", null, "ParticlePoolManager");
		ParticlePoolManager particles = particlesObj.AddComponent<ParticlePoolManager> ();
		GameObject burst = Asset ("CoinBurst");
		burst.AddComponent<ParticleSystem> ();
		particles.prefabs = new List<GameObject> { burst };
		manager.ParticlePoolManager = particlesObj;

		GameObject sound = Make ("SoundManager");
		SoundManager sounds = sound.AddComponent<SoundManager> ();
		// Every AudioClip field gets a clip named after the field with each "sound" removed; a
		// field soundX gets a clip named X.
		foreach (FieldInfo f in typeof (SoundManager).GetFields ().Where (f => f.FieldType == typeof (AudioClip))) {
			f.SetValue (sounds, new AudioClip { name = f.Name.Replace ("sound", "") });
		}
		Make ("FPS").AddComponent<FPSScript> ();

		GameObject canvas = Make ("Canvas");
		UIManager ui = canvas.AddComponent<UIManager> ();
		ui.GameManager = manager;
		manager.uiManager = ui;
		// The one-more-life objects are built by hand before FillUi, so FillUi sees them as set
		// and leaves them alone. The free button gets a "count" label as its child.
		GameObject lifeBackground = Make ("btnOneMoreLifeBackground", canvas.transform);
		ui.btnOneMoreLifeBackground = lifeBackground;
		ui.btnOneMoreLife = Make ("btnOneMoreLife", lifeBackground.transform);
		ui.btnOneMoreLife.AddComponent<Image> ();
		ui.btnOneMoreLife.AddComponent<EMSimpleMotion> ();
		ui.btnOneMoreLifeFree = Make ("btnOneMoreLifeFree", lifeBackground.transform);
		Label (ui.btnOneMoreLifeFree.transform, "count");
		ui.btnOneMoreLifeBuy = Make ("btnOneMoreLifeBuy", lifeBackground.transform);
		ui.textOneMoreLife = Label (lifeBackground.transform, "textOneMoreLife");
		FillUi (ui, canvas.transform);
		// popUpUnlockChar only exists once FillUi has created it, so it can only be made a popup
		// after that call.
		Popup (ui.popUpUnlockChar);
		ui.RewardUI.AddComponent<RewardUIController> ().textReward = Label (ui.RewardUI.transform, "textReward");
		ui.progressBar.AddComponent<EnergyBar> ();
		ui.ProgressBarScoreMulti.AddComponent<EnergyBar> ();
		// These parts are moved under progressBarBG, so hiding that background below also hides
		// them in the hierarchy. The same applies to the settings container and its parts.
		foreach (GameObject part in new[] { ui.progressBar, ui.levelKnob, ui.lvlIndicator, ui.lvlGLow, ui.textLvl.gameObject, ui.levelUpNow }) {
			part.transform.SetParent (ui.progressBarBG.transform);
		}
		foreach (GameObject part in new[] { ui.btnSettingBg, ui.btnGDPR, ui.btnVibration, ui.btnSound, ui.btnRestore }) {
			part.transform.SetParent (ui.btnSettingContainer.transform);
		}
		ui.helpFinger.transform.SetParent (ui.helpSliding.transform);
		ui.indicatorNew.transform.SetParent (ui.btnShop.transform);
		ui.textScoreMultiLevel.transform.SetParent (ui.ProgressBarScoreMulti.transform);
		ui.textScoreMultiLevelNext.transform.SetParent (ui.ProgressBarScoreMulti.transform);
		// These objects start hidden; the popup was already hidden by Popup.
		foreach (GameObject hidden in new[] { ui.RewardUI, ui.btnSettingBg, ui.btnSettingContainer, ui.btnGDPR, ui.btnComingSoonChar, ui.lvlGLow, ui.levelUpNow, ui.ScreenShotImage, ui.progressBarBG, ui.ProgressBarScoreMulti, ui.playerScoreMeter.gameObject }) {
			hidden.SetActive (false);
		}
	}

	/// <summary>One prefab per obstacle kind, indexed as GameManagerBuildBox.Obstacles.</summary>
	static List<GameObject> ObstaclePrefabs ()
	{
		// Only four shared prefabs are made here, so the same object fills several list entries.
		// Each mission obstacle kind gets its own.
		GameObject spikes = SpikeRing<SpikesController> ("SpikeRing");
		GameObject cShape = CShape ();
		GameObject flower = CubeFlower ();
		GameObject missionSpikes = SpikeRing<MissionSpikesController> ("MissionSpikeRing");
		List<GameObject> prefabs = new List<GameObject> ();
		// The choice depends on the enum's order. Every kind up to Cube_Single_Moving, Coin
		// included, uses the spike ring; kinds up to CShape_YoyoRotation use the C shape.
		// Cube_Flower uses the flower, any other kind up to M_Spike_Sequential uses the mission
		// spikes, and everything after gets MissionObstacle.
		for (Obstacles o = Obstacles.Coin; o <= Obstacles.M_GEMS; o++) {
			prefabs.Add (o <= Obstacles.Cube_Single_Moving ? spikes : o <= Obstacles.CShape_YoyoRotation ? cShape : o == Obstacles.Cube_Flower ? flower
				: o <= Obstacles.M_Spike_Sequential ? missionSpikes : MissionObstacle (o));
		}
		return prefabs;
	}

	static GameObject ObstacleRoot (string name, out GameObject child)
	{
		// The obstacle's parts go on the child. Its AnimationScript starts with isAnimated off,
		// and its slab spans the tube.
		GameObject root = Asset (name);
		child = Make (name + "Child", root.transform);
		root.AddComponent<ParentObstacleController> ().child = child;
		child.AddComponent<AnimationScript> ();
		CrossSection (child);
		return root;
	}

	/// <summary>16 spikes at 22.5 degrees, grown to (0.5, 60, 100), and 16 coins beside the ring.</summary>
	static GameObject SpikeRing<T> (string name) where T : SpikesController, new()
	{
		GameObject root = ObstacleRoot (name, out GameObject ring);
		T spikes = ring.AddComponent<T> ();
		spikes.allCoins = Make ("Coins", root.transform);
		// Sixteen steps of 22.5 degrees cover the full 360. At the (0.5, 60, 100) scale in the
		// summary, each spike's collider becomes (0.8, 2.4, 2) centred 4.5 below the axis, so it
		// spans from 3.3 to 5.7 units below it and crosses the ball's radius of 4.
		for (int i = 0; i < 16; i++) {
			Deadly (At (Make ("Spike" + i, ring.transform), 0, 0, 0, i * 22.5f), new Vector3 (1.6f, 0.04f, 0.02f), new Vector3 (0, -0.075f, 0));
			GameObject coin = Make ("Coin" + i, spikes.allCoins.transform);
			// Each coin's collider sits at the ball's radius, 4 units below its parent, and its
			// parent has no angle of its own.
			Coin (At (Make ("CoinMesh", coin.transform), 0, -4, 0));
		}
		return root;
	}

	static void Coin (GameObject coin)
	{
		coin.AddComponent<CurrencyCollector> ();
		// Coins are 4 by 4 by 4 triggers.
		Box<BoxCollider> (coin, new Vector3 (4, 4, 4));
	}

	static GameObject CShape ()
	{
		GameObject root = ObstacleRoot ("CShape", out GameObject child);
		CShapeController c = child.AddComponent<CShapeController> ();
		c.cShapeMesh = Make ("CShapeMesh", child.transform);
		// Ten pieces of 30 degrees leave a 60 degree gap at the mesh's zero angle.
		for (int i = 2; i < 12; i++) {
			// Each piece's collider is centred 4.25 below the axis with a height of 2.5, so it
			// spans 3 to 5.5 units below the axis and covers the ball's radius of 4.
			Deadly (At (Make ("Piece" + i, c.cShapeMesh.transform), 0, 0, 0, i * 30), new Vector3 (2, 2.5f, 1), new Vector3 (0, -4.25f, 0));
		}
		return root;
	}

	static GameObject CubeFlower ()
	{
		GameObject root = ObstacleRoot ("CubeFlower", out GameObject child);
		CubeFlowerController flower = child.AddComponent<CubeFlowerController> ();
		flower.allCoins = Make ("Coins", root.transform);
		for (int i = 0; i < 14; i++) {
			// The cubes are made without At, so all 14 start at the child's origin with no angle.
			Deadly (Make ("Cube" + i, child.transform), new Vector3 (1.2f, 1.2f, 1), new Vector3 (0, -4.3f, 0));
			GameObject coin = Make ("Coin" + i, flower.allCoins.transform);
			Coin (At (Make ("CoinMesh", coin.transform), 0, -4, 0));
		}
		return root;
	}

	/// <summary>A mission obstacle: one arm (cloned round the circle by the controller) whose
	/// first child is the part that moves in.</summary>
	static GameObject MissionObstacle (Obstacles kind)
	{
		GameObject root = ObstacleRoot (kind.ToString (), out GameObject child);
		GameObject arm = Make ("Arm", child.transform);
		GameObject part = Make ("Part", arm.transform);
		Vector3 tiny = new Vector3 (1.5f, 1.5f, 1) / MeshScale;
		// The drill, fan, cubes and strips obstacles fall through to the shared tiny deadly part
		// at the end of this method.
		switch (kind) {
		case Obstacles.M_DRILL: child.AddComponent<MissionDrillController> (); break;
		case Obstacles.M_FAN: child.AddComponent<MissionFanController> (); break;
		case Obstacles.M_CUBES: child.AddComponent<MissionCubesController> (); break;
		case Obstacles.M_STRIPS: child.AddComponent<MissionStripsController> (); break;
		case Obstacles.M_DOOR:
			child.AddComponent<MissionDoorController> ();
			// The door slides in from outside the tube; its part reaches from it to the wall.
			Deadly (part, new Vector3 (1.5f, 5, 1) / MeshScale, new Vector3 (0, 2.5f, 0) / MeshScale);
			return root;
		case Obstacles.M_NET:
			child.AddComponent<MissionNetController> ();
			// The net has two identical deadly parts on its one arm.
			Deadly (part, new Vector3 (1.2f, 3, 1), new Vector3 (0, -2, 0));
			Deadly (Make ("Part2", arm.transform), new Vector3 (1.2f, 3, 1), new Vector3 (0, -2, 0));
			return root;
		case Obstacles.M_RING:
			child.AddComponent<MissionRingController> ();
			Deadly (part, new Vector3 (1.5f, 1.5f, 1), Vector3.zero);
			// The ring's part carries a Bar with a meshed Inner child.
			Mesh (Make ("Inner", Make ("Bar", part.transform).transform));
			return root;
		case Obstacles.M_GEMS:
			child.AddComponent<MissionGemsController> ();
			part.AddComponent<CurrencyCollectedCount> ();
			// The gem part is a trigger 1.5 times the tiny size. Host's Ahead lists parts with
			// CurrencyCollectedCount as gems.
			Box<BoxCollider> (part, tiny * 1.5f, new Vector3 (0, -4, 0) / MeshScale);
			return root;
		}
		Deadly (part, tiny, new Vector3 (0, -4.25f, 0) / MeshScale);
		return root;
	}

	// ---- the shop ----

	static void BuildShop ()
	{
		GameObject canvas = Make ("ShopCanvas");
		GameObject grids = Make ("Grids", canvas.transform);
		PellalioGridShopManager shop = null;
		GameObject Grid (string scroll, string tag, int tiles)
		{
			GameObject scrollObj = Make (scroll, grids.transform);
			GameObject grid = Make (tag, scrollObj.transform, tag);
			// Each grid holds a single template tile and is told how many tiles to show.
			grid.AddComponent<PopulateScrollView> ().numberOfChars = tiles;
			GameObject tile = Make ("Tile", grid.transform);
			// The order of the children is fixed: Picture 0, Frame 1, Check 2, Price 3, Meter 4.
			// Host's Tile reads the tile by these indices.
			foreach (string part in new[] { "Picture", "Frame", "Check", "Price", "Meter" }) {
				Make (part, tile.transform).AddComponent<Image> ();
			}
			// Price gets Icon as child 0 and the Amount label as child 1.
			Make ("Icon", tile.transform.GetChild (3));
			Label (tile.transform.GetChild (3), "Amount");
			// Check, Price and Meter start hidden, so a fresh tile shows only its picture and
			// frame.
			for (int i = 2; i < 5; i++) {
				tile.transform.GetChild (i).gameObject.SetActive (false);
			}
			return scrollObj;
		}
		// The ball and tube grids have one tile more than their totals; the mission and premium
		// grids have exactly their totals.
		GameObject balls = Grid ("scrollBalls", "Balls", UserDefaultsHandler.CharTotalNumber + 1);
		GameObject missionBalls = Grid ("scrollMissionBalls", "MissionBalls", UserDefaultsHandler.MissionCharTotalNumber);
		GameObject tubes = Grid ("scrollTube", "Tubes", UserDefaultsHandler.TubeTotalNumber + 1);
		GameObject premium = Grid ("scrollPremiumBalls", "PremiumBalls", UserDefaultsHandler.PremiumCharTotalNumber);
		shop = canvas.AddComponent<PellalioGridShopManager> ();
		shop.scrollBalls = balls;
		shop.scrollMissionBalls = missionBalls;
		shop.scrollTube = tubes;
		shop.scrollPremiumBalls = premium;
		// Each tab button is stored in the shop field of the same name. Its "top" label is the
		// name without "btn", so "btnBalls" shows "Balls".
		foreach (string tab in new[] { "btnBalls", "btnTube", "btnMissionBall", "btnPremiumBall" }) {
			GameObject button = Make (tab, canvas.transform);
			Label (button.transform, "top", tab.Substring (3));
			Label (button.transform, "bottom");
			Make ("icon", button.transform).AddComponent<Image> ();
			typeof (PellalioGridShopManager).GetField (tab).SetValue (shop, button);
		}
		// The currency buttons are set before FillUi so that it keeps them and their price labels.
		shop.btnCurrencyActive = Make ("btnCurrencyActive", canvas.transform);
		Label (shop.btnCurrencyActive.transform, "price");
		shop.btnCurrencyInActive = Make ("btnCurrencyInActive", canvas.transform);
		Label (shop.btnCurrencyInActive.transform, "price");
		FillUi (shop, canvas.transform);
		// The buttons are moved under the popup before Popup hides it, so they are hidden along
		// with it.
		foreach (GameObject button in new[] { shop.btnBuy, shop.btnBuyCancel, shop.btnOkBig, shop.btnOkSmall, shop.btnWatchVideo, shop.btnCurrencyActive, shop.btnCurrencyInActive }) {
			button.transform.SetParent (shop.popUp.transform);
		}
		Popup (shop.popUp);
		shop.progressBar.AddComponent<EnergyBar> ();
	}
}
