/*
 * Runs one game session. At load it picks a random character and tube when those options are on,
 * loads the tube's colour prefab and applies mission settings. During play it holds the play
 * state, speed, score, currency and the score-multiplier meter. Awake must finish before Start,
 * because the colour prefab depends on the tube chosen there, and mission values replace inspector
 * defaults before Start copies Player_Min_Speed into playerSpeed. GameScorer calls incrementScore
 * as frames pass, which drives updateSpeed and the trail, while incrementFastScore adds points and
 * fills the meter. Obstacle queries branch on mode: mission runs ask currentMission, and normal
 * runs step through the gamePlays stages.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using DG.Tweening;

using GameJam;

public class GameManagerBuildBox : MonoBehaviour {
	/// <summary>
	/// Normal runs never return Move_Any itself: getObstacleMovingState swaps it for one of the
	/// three moving states at random.
	/// </summary>
	public enum ObstaclesState
	{
		Stationary, Move_OneTime, Move_Yoyo, Move_Continous, Move_Any
	}
    public enum  Obstacles{

        Coin,
        Spike_Alternate_2,
        Spike_Alternate_7,
        Spike_RandomGap_11,
        Spike_Front_1,
        Spike_Front_2,
        Spike_Front_3,
        Spike_Front_4,
        Spike_Front_5,
        Spike_Sequential,
        Cube_Single_Moving,
        CShape,
        CShape_SingleRotation,
        CShape_YoyoRotation,
        Cube_Flower,

        //--------MISSION OR BONUS or GOLD GAME
        M_Spike_Alternate_2,
        M_Spike_Alternate_7,
        M_Spike_RandomGap_11,
        M_Spike_Front_1,
        M_Spike_Front_2,
        M_Spike_Front_3,
        M_Spike_Front_4,
        M_Spike_Front_5,
        M_Spike_Sequential,
        M_DRILL,
        M_FAN,
        M_DOOR,
        M_NET,
        M_RING,
        M_STRIPS,
        M_CUBES,
        M_GEMS,
        M_FINISH,
		Empty
   }
	
	public enum GameState
	{
		GAME_PLAY, GAME_OVER, GAME_MISSION_COMPLETED, GAME_GEMS_CRUSH
	}

	public enum GameMode
	{
		NORMAL, MISSION, BONUS
	}

	public enum GamePlayType
	{
		Random, Squential
	}

	public int currentCurrency;
	public int currentIndex;
	public int numberOfObstacles= 4;
	public Camera cam;
	[Header("Platform values")]
	public float Platform_ObstacleDistance= 6f;
	public float playerSpeed= 0f;
	[Header("Player values")]
	public float Player_Min_Speed=15f;
	public float Player_Max_Speed=30f;
    public float Player_Incremental_Speed=1.2f;
	public float Player_Rotation_Speed= 120f;
	public SwipeVortex playerSwipe;
	public GameState gameState= GameState.GAME_OVER;
	public GameObject ParticlePoolManager;
	public GameScorer GameScorer;
	[System.Serializable]
	public struct GamePlay{
		public int score;
		public GamePlayType gamePlayType;
		public ObstaclesState movingState;
		public float maxSpeed;
		public int obstaclePhaseCountMin;
		public int obstaclePhaseCountMax;
	}

	[Header("Config values")]
	public List<GamePlay> gamePlays= new List<GamePlay>();
	/// <summary>
	/// Chance tested by isCurrencyOn against a roll of 0 to 99.
	/// </summary>
	public int Coin_Probability= 10;
	public Texture playerDayTexture,playerNightTexture;
	public int FastScore,SecondChanceScore;
	public int Speed_Step= 5;
	public Obstacles staticObstacleNum= Obstacles.CShape;
	public Obstacles obstacleNum= Obstacles.Spike_Alternate_2;
	public int rotationMultiplier= 1;
	public int maxAngle=30;

	/// <summary>
	/// Coins added per pickup by incrementCurrency, read from saved settings in Start.
	/// </summary>
	int currencyMultiplier= 1;

	public int Random_11_Index;
	public bool shouldShowStaticGameVersion;
	public GameMode gameMode;
	public PellalioMission currentMission;

	//C Shape Obstacle Configuration 2
	[Header("C Shape Obstacle Configuration 2")]
	public  int previousAngleCShapeNew= 0;
	/// <summary>
	/// Running C-shape rotation. getObstacleAngleCShapeNEW adds each new offset onto it, so each
	/// C-shape turns relative to the previous one.
	/// </summary>
	public int currentAngleCShapeNew;
	public int cShapeColorChangeScoreStep= 4;
	public int minCshapeOffsetNew= 50;
	public int maxCshapeOffsetNew= 100;
	public int maxAngleCShapeNew= 100;

	//Colors 
	[Header("Colors")]

	TubeObstacleColors tubeObstacleColors;
	int tubeMatIndex;

	private Material tubeMat;
	private Material cShapeMat;
	/// <summary>
	/// Score at which the obstacle colour last changed, so repeated getObstacleColor calls at the
	/// same score reset it only once.
	/// </summary>
	int scoreAtColorChange= 0;

	int colorIndex;
	int spikeHeadColorIndex;
	public UIManager uiManager;
	public int Score;
	/// <summary>
	/// Rounds left with the boosted currency multiplier; GameOverUI counts it down or resets the
	/// multiplier to 1.
	/// </summary>
	private int currencyMultiplierRound= 0;

	/// <summary>
	/// Obstacle kinds a normal run draws from. Start and getObstacleNumber index it, so it must not
	/// be empty.
	/// </summary>
	public List<Obstacles> fixedObstacleValues= new List<Obstacles>();
	int squentialPhaseCount;
	int squentialMaxPhaseCount;
	/// <summary>
	/// Phase index within the current stage; -1 means no phase has ended yet, and updateGamePlay
	/// puts it back to -1.
	/// </summary>
	int sequentialIndex= -1;
	bool canShowOneMoreLife= true;
	private GameObject Player;
	public bool isPowerUpOn;
	public GameObject powerUp;
	public float powerUpProbability= 5f;
	int obstaclePassed;

	/// <summary>
	/// Points per call in the meter cohort, equal to the saved meter level plus one.
	/// </summary>
	int scoreMultiplierOnMeter= 1;
	public int scoreMeterMaxLimit= 10;
	public int scoreIncrementMeter= 2;
	public int swipeControlDirection= 1;
	/// <summary>
	/// startPowerUpTimer raises this once a second until it reaches powerUpTimerLimit.
	/// </summary>
	int powerUpTimer= 10;
	int powerUpTimerLimit= 15;
	int scoreMultiMeterFillMaxValue= 20;
	public int ABtest9MeterScore = 0;
	/// <summary>
	/// Order matters here. The random pick must save the tube before loadTubeObstacleColorObj reads
	/// it, and setMissionValues must run before Start uses the speed and angle fields.
	/// </summary>
	void Awake()
	{
		
		Player= GameObject.FindGameObjectWithTag ("Player");
		setRandomCharAndTube ();

		loadTubeObstacleColorObj ();
		gameMode= PellalioGameState.Instance.getGameMode ();
		setMissionValues ();
		PellalioVibration.setIphone6Vibrationoff ();
	}

	/// <summary>
	/// When random character or random tube is on, builds a pool of usable ids and saves one drawn
	/// uniformly from it. Id 0 is always in the pool, so the draw never runs on an empty list.
	/// </summary>
	void setRandomCharAndTube()
	{
		if (UserDefaultsHandler.isCharRandom()) {
			List<int> tempList= new List<int>();
			tempList.Add(0);
			for (int i = 1; i < UserDefaultsHandler.getNumberOfChars(); i++) {
				if(!UserDefaultsHandler.isPlaneLockStatusInBool(UserDefaultsHandler.CharPrefix + i))
				{
					tempList.Add(i);
				}
			}

			for(int i= 0;i<UserDefaultsHandler.MissionCharTotalNumber;i++)
			{
				// Mission characters are stored under ids 1000 and up and premium ones under 2000
				// and up, both with the same lock prefix as the regular ones.
				int missionCharId= 1000 + i;
                if (!UserDefaultsHandler.isPlaneLockStatusInBool(UserDefaultsHandler.CharPrefix + missionCharId))
                {
                    tempList.Add(missionCharId);
                }
			}

			for(int i= 0;i<UserDefaultsHandler.PremiumCharTotalNumber;i++)
			{
				int prmCharId= 2000 + i;
                if (!UserDefaultsHandler.isPlaneLockStatusInBool(UserDefaultsHandler.CharPrefix + prmCharId))
                {
                    tempList.Add(prmCharId);
                }
			}

			// Random.Range on integers excludes the upper bound, so any pool entry can be drawn
			// and nothing past the end.
			int randomChar= tempList[UnityEngine.Random.Range(0,tempList.Count)];
			UserDefaultsHandler.saveCharSelected (randomChar);
		}

		if (UserDefaultsHandler.isVortexRandom ()) {
			List<int> tempList= new List<int>();
			tempList.Add(0);
			// Tubes are checked from index 2; index 1 never enters the pool, so only tube 0 or an
			// unlocked tube from 2 up can be drawn.
			for (int i = 2; i < UserDefaultsHandler.TubeTotalNumber; i++) {
				if(!UserDefaultsHandler.isTubeLockStatusInBool(UserDefaultsHandler.TubePrefix + i))
				{
					tempList.Add(i);
				}
			}
			int randomTube= tempList[UnityEngine.Random.Range(0,tempList.Count)];
			UserDefaultsHandler.saveTubeSelected (randomTube);
		}
	}

	/// <summary>
	/// Loads the prefab named after the one-based tube number, so tube 0 loads
	/// TubeObstacleColors/Tube1Colors, and keeps its TubeObstacleColors component for the colour
	/// getters. setDay and getObstacleColor read it, so it must load before Start.
	/// </summary>
	void loadTubeObstacleColorObj()
	{
		string path= "TubeObstacleColors";
		int vortex= UserDefaultsHandler.getSelectedTube () + 1;
		GameObject tubeColorObj = Instantiate (Resources.Load (path + "/Tube" + vortex + "Colors") as GameObject);
		tubeObstacleColors = tubeColorObj.GetComponent<TubeObstacleColors> ();
	}

	/// <summary>
	/// Each call sets at most one flag. Missions are scanned in order, and within a mission easy,
	/// then medium, then hard, stopping at the first flag still 0. With mission 0 fully done and
	/// mission 1 easy done, the call marks mission 1 medium.
	/// </summary>
	public void missionComplete()
	{
		//loop throug mission and complete 1 
		for (int i = 0; i < UserDefaultsHandler.MissionTotalNumber; i++) {
			if(PlayerPrefs.GetInt(UserDefaultsHandler.M_EasyCompletePrefix + i) == 0)
			{
				PlayerPrefs.SetInt(UserDefaultsHandler.M_EasyCompletePrefix + i,1);
				break;
			}
			if(PlayerPrefs.GetInt(UserDefaultsHandler.M_MediumCompletePrefix + i) == 0)
			{
				PlayerPrefs.SetInt(UserDefaultsHandler.M_MediumCompletePrefix + i,1);
				break;
			}
			if(PlayerPrefs.GetInt(UserDefaultsHandler.M_HardCompletePrefix + i) == 0)
			{
				PlayerPrefs.SetInt(UserDefaultsHandler.M_HardCompletePrefix + i,1);
				break;
			}
		}
	}

	/// <summary>
	/// Prepares the first stage: reads currentGamePlay, draws its phase length and first obstacle
	/// kind, and sets speed to the minimum, which setMissionValues may already have changed.
	/// </summary>
	void Start () {
		UserDefaultsHandler.addGems (0);
		currencyMultiplier= UserDefaultsHandler.getCurrencyMulti ();
		currencyMultiplierRound= UserDefaultsHandler.getCurrencyMultiRound ();
		currentGamePlay= gamePlays[gamePlayNum];
		squentialMaxPhaseCount=  UnityEngine.Random.Range(currentGamePlay.obstaclePhaseCountMin,currentGamePlay.obstaclePhaseCountMax);
		int randomIndex= UnityEngine.Random.Range(0,fixedObstacleValues.Count);
		obstacleNum= fixedObstacleValues[randomIndex];
		// Starting at -1 lets the first getObstacleNumber call bring it to 0.
		squentialPhaseCount= -1;
		tubeMatIndex= 1;
		playerSpeed= Player_Min_Speed;
		// The run starts in GAME_OVER so startGame's guard lets the first tap through and
		// GameScorer does not count before play.
		gameState = GameState.GAME_OVER;
		showMenu ();
		setDay ();
        VoodooSauce.OnGameStarted();
        setScoreMultiMeter();
        VoodooSauce.ShowGDPRBanner();
	}

    private void setScoreMultiMeter()
    {
        // Saved level 0 gives a multiplier of 1, and level 2 gives a multiplier of 3.
        scoreMultiplierOnMeter = PlayerPrefs.GetInt(UserDefaultsHandler.progressBarLevelScoreMulti) + 1;
        scoreMultiMeterFillMaxValue = getScoreMultiMaxVal();
        uiManager.resetScoreMultiMeter(scoreMultiMeterFillMaxValue);
    }

    /// <summary>
    /// Meter length starts at 30, grows by 5 obstacles per saved level and is capped at 100: level
    /// 3 needs 45, and level 14 or more needs 100.
    /// </summary>
    private int getScoreMultiMaxVal()
    {
        int tempVal = 30 ;
        tempVal +=  (PlayerPrefs.GetInt(UserDefaultsHandler.progressBarLevelScoreMulti) *5) ;
        if (tempVal > 100)
        {
            tempVal = 100;
        }
        return tempVal;
    }

    /// <summary>
    /// Only mission runs change anything here. The mission's angle, speed, swipe and spacing values
    /// overwrite the inspector ones, and canShowOneMoreLife comes from the shared game state.
    /// </summary>
    void setMissionValues()
	{
		if (gameMode == GameMode.MISSION) {
			currentMission= PellalioGameState.Instance.getCurrentMisssion();
			previousAngleCShapeNew= currentMission.previousAngleCShapeNew;
			currentAngleCShapeNew= currentMission.currentAngleCShapeNew;
			maxCshapeOffsetNew = currentMission.maxCshapeOffsetNew;
			minCshapeOffsetNew = currentMission.minCshapeOffsetNew;
			maxAngleCShapeNew = currentMission.maxAngleCShapeNew;

			Player_Min_Speed =currentMission.ballSpeed;

			swipeControlDirection =currentMission.swipeControl;

            Platform_ObstacleDistance = currentMission.obstacleDistance;

			canShowOneMoreLife= PellalioGameState.Instance.getCanOneMoreLife();
		}


	}

	public void setGammeVersion(int ver)
	{
	}
	/// <summary>
	/// Re-schedules itself every second while below the limit; from 10 with a limit of 15 it runs
	/// five times, ending at 15.
	/// </summary>
	public void startPowerUpTimer()
	{
		powerUpTimer++;
		if (powerUpTimer < powerUpTimerLimit) {
			Invoke ("startPowerUpTimer", 1);
		}
	}
	public void showPowerUp(Vector3 pos)
	{
	}
	/// <summary>
	/// Starts a chain: after 5 seconds showPowerUpStopAnim ends the visuals and the speed boost,
	/// then 0.4 seconds later stopPowerUp clears isPowerUpOn. updateSpeed skips increases while
	/// isPowerUpOn is set, so speed steps do not add to the boosted value.
	/// </summary>
	public void showPowerUpStartAnim()
	{
		Invoke ("showPowerUpStopAnim", 5);
		SoundManager.Instance.PlaySound(SoundManager.Instance.soundPowerUpTaken,true);
		TubeController tube= GameObject.FindGameObjectWithTag ("TubeController").GetComponent<TubeController> ();
		tube.blinkTubes ();
		isPowerUpOn= true;
		Player.GetComponent<ModelPrefabs>().powerUpModeOn();
		// Double the top speed, e.g. 60 with Player_Max_Speed 30. showPowerUpStopAnim returns it
		// to Player_Min_Speed, not to the speed before the boost.
		playerSpeed= Player_Max_Speed*2;
	}
	/// <summary>
	/// Plays the break effect at the player's position, tinted with the given colour.
	/// </summary>
	public void showObstacleBrokenInPowerUp(Vector3 pos,Color col)
	{
		SoundManager.Instance.PlaySound(SoundManager.Instance.soundTapperCurrency,true);
		obstacleBroken.transform.position = Player.transform.position;

		// Setting sharedMaterial tints every renderer using that material, not just this particle
		// system.
		obstacleBroken.GetComponent<ParticleSystem>().GetComponent<Renderer>().sharedMaterial.color= col;
		// Deactivating and reactivating restarts an effect that plays on enable, even while one is
		// still running.
		obstacleBroken.SetActive (false);
		obstacleBroken.SetActive (true);
	}
	public void showPowerUpStopAnim()
	{
		Invoke ("stopPowerUp", 0.4f);
		TubeController tube= GameObject.FindGameObjectWithTag ("TubeController").GetComponent<TubeController> ();
		tube.stopTubeBlinking ();
		playerSpeed= Player_Min_Speed;
		Player.GetComponent<ModelPrefabs>().powerUpModeOff();
    }
	public void stopPowerUp()
	{
		isPowerUpOn= false;
		startPowerUpTimer ();
	}

	/// <summary>
	/// Applies the day or night look from the selected tube. Tube 0 gives black score text and the
	/// day texture, and tube 1 gives white text and the night texture. Other tubes keep the text
	/// colour and use the day texture. The texture is set only when player 0 is selected and a
	/// PlayerMesh exists.
	/// </summary>
	void setDay()
	{
		uiManager.setDayState ();
		changeTubeColorAfterGap ();
		Texture playerTexture= playerDayTexture;
		if (UserDefaultsHandler.getSelectedTube () == 0) {
			ScoreDisplay.GetComponent<TextMesh>().color= Color.black;
			playerTexture= playerDayTexture;
		} else if(UserDefaultsHandler.getSelectedTube () == 1) {
			ScoreDisplay.GetComponent<TextMesh>().color= Color.white;
			playerTexture= playerNightTexture;
		}

		if(GameObject.FindGameObjectWithTag("PlayerMesh"))
		{
			GameObject player= GameObject.FindGameObjectWithTag("PlayerMesh");
			if(UserDefaultsHandler.getSelectedPlayer() == 0)
			{
				player.GetComponent<MeshRenderer>().sharedMaterial.mainTexture= playerTexture;
			}
		}
	}

	/// <summary>
	/// Flips the selected tube between 0 and 1; any value other than 1, such as 4, becomes 1.
	/// </summary>
	public void toogleDay()
	{
		UserDefaultsHandler.toggleDay ();
		int tubeSelected = UserDefaultsHandler.getSelectedTube ();
		if (tubeSelected == 1) {
			tubeSelected = 0;
		} else {
			tubeSelected = 1;
		}
		UserDefaultsHandler.saveTubeSelected (tubeSelected);
		setDay ();
	}

	void setCameraBGColor()
	{
	}

	public void showMenu()
	{
		uiManager.showGameStartUI ();
	}

	public void tapToStart()
	{
		startGame();
	}

	/// <summary>
	/// Only acts from GAME_OVER, so extra taps during play do nothing.
	/// </summary>
	public void startGame()
	{
		if (gameState == GameState.GAME_OVER) {
			playerSwipe.startGame();
			gameState = GameState.GAME_PLAY;
			uiManager.showGamePlayUI ();
			VoodooSauce.HideCrossPromo();

			Player.GetComponent<ModelPrefabs>().startAnimateChar();
		}

	}

	void Update () {
		
	}

	void setGameLookConfig()
	{
	}

	/// <summary>
	/// Mission runs cannot resume in place: the second chance is spent and the scene reloads.
	/// Normal runs restore the player, ask the obstacle controller to hide obstacles and wait for a
	/// tap. gameState is still GAME_OVER, so startGame accepts that tap.
	/// </summary>
	public void startOneMoreLife()
	{
		if (gameMode == GameMode.MISSION) {
			PellalioGameState.Instance.setCanOneMoreLife (false);

			currentMission.setObstacleNum();
			ScenePlayer.sceneBasicGame();
		} else {

			playerSpeed = Player_Min_Speed;
			canShowOneMoreLife = false;
			
			GameObject playerObj = GameObject.FindGameObjectWithTag ("PlayerCenter");
			playerObj.SetActive (true);
			// Player is re-pointed to the first child of PlayerCenter, since later calls use this
			// reference.
			Player = playerObj.transform.GetChild (0).gameObject;
			ObstaclesController tempObstacleCont = GameObject.FindGameObjectWithTag ("ObstacleController").GetComponent<ObstaclesController> ();
			tempObstacleCont.hideOneMoreLifeStarObstacles ();
			Player.SetActive (true);
			uiManager.btnTapToStart.SetActive (true);
		}
	}

	public void breakPlayerInvinibility()
	{
		Player.GetComponent<MeshCollider> ().enabled = true;
	}

	/// <summary>
	/// Does nothing when turnOffEnemy is set. The stop call and the sound repeat on every hit, but
	/// the state check below lets the shake and the end-of-run choice happen once per run.
	/// </summary>
	public void gameOver()
	{
		if (!turnOffEnemy) 
		{
            PellalioVibration.playFailureVibration();
            playerSwipe.stopGame ();
			SoundManager.Instance.PlaySound(SoundManager.Instance.soundPlayerDeath,true);

			if (gameState != GameState.GAME_OVER)
			{
				cam.GetComponent<DOTweenAnimation>().DOPlayById ("CameraShake");
				gameState= GameState.GAME_OVER;

				// A second chance is offered only while unused and a rewarded ad is ready;
				// otherwise the run ends with a one-second interstitial delay.
				if (isOneMoreLife()) {
					uiManager.showOneMoreLifeBtn ();
				} 
				else 
				{
					CompleteGameOver (1);
				}
			}

		}
	}

	bool isOneMoreLife()
	{
		if(canShowOneMoreLife && AdDisplayer.IsRewardedAdReady())
		{
			return true;
		}
		return false;
	}

	public void showMissionScene()
	{
		ScenePlayer.sceneMissionGame ();
	}

	/// <summary>
	/// Mission runs show an interstitial and return to the mission scene after the same delay.
	/// Normal runs save rounds, the high-score flag and challenge progress, then show the game-over
	/// UI right away.
	/// </summary>
	public void CompleteGameOver(float interstialDelay)
	{
		if (gameMode == GameMode.MISSION) {

			RoundPlayedAnalytics();

			AdDisplayer.Instance.ShowGameOverInterstitialWithDelay (interstialDelay);
			Invoke ("showMissionScene", interstialDelay);

		} else {

			uiManager.isOneMoreLifeVideoStarted = true;
			UserDefaultsHandler.saveRoundsPlayed ();

			int highScore = UserDefaultsHandler.getHighScore ();
			// Compared with the stored high score as it stands before uiManager.gameOver is
			// called.
			if (FastScore > highScore) {
				UserDefaultsHandler.saveHighScoreBeaten ();
			}
			ChallengeCompletedController.Instance.incrementRounds ();

			RoundPlayedAnalytics();

			AdDisplayer.Instance.ShowGameOverInterstitialWithDelay (interstialDelay);
            GameOverUI();
        }
	}

    public void RoundPlayedAnalytics()
    {
        // Round Played Events
        VoodooSauce.OnGameFinished(FastScore);
    }

	/// <summary>
	/// Returns the next obstacle kind. Static mode and mission runs return early, so obstacleCount
	/// and the stage counters move only in normal runs.
	/// </summary>
	public int getObstacleNumber()
	{
		if (shouldShowStatic) {
			return (int)staticObstacleNum;
		}

		if (gameMode == GameMode.MISSION) {
			return (int)currentMission.getObstacleNumber();
		} else {
			obstacleCount++;
		}

		// Random stages keep one randomly drawn kind for a whole phase. With
		// squentialMaxPhaseCount 3, calls return the same kind three times, then the fourth call
		// draws a new kind and a new length.
		if (currentGamePlay.gamePlayType == GamePlayType.Random) {
			squentialPhaseCount++;

			if (squentialPhaseCount >= squentialMaxPhaseCount) {
				squentialPhaseCount = 0;
				sequentialIndex++;
				squentialMaxPhaseCount=  UnityEngine.Random.Range(currentGamePlay.obstaclePhaseCountMin,currentGamePlay.obstaclePhaseCountMax);
				int randomIndex = UnityEngine.Random.Range (0, fixedObstacleValues.Count);
				obstacleNum = fixedObstacleValues [randomIndex];
			}
		} else {
			squentialPhaseCount++;			
			if(squentialPhaseCount >= squentialMaxPhaseCount)
			{
				sequentialIndex++;
				squentialPhaseCount= 0;
			}

			// The first Squential call after a stage starts finds -1 here, so kind index 0 is
			// used.
			if(sequentialIndex < 0)
			{
				sequentialIndex= 0;
			}
			// A Squential stage walks fixedObstacleValues in order, one kind a phase.
			obstacleNum = fixedObstacleValues [sequentialIndex % fixedObstacleValues.Count];
		}

		// Here score counts phases in the stage, not points. With score 3 a Random stage ends after
		// four phases, because sequentialIndex starts at -1; a Squential one, which starts it at 0,
		// after three. In both, the kind reached at the stage's score starts the next stage.
		if (sequentialIndex >= currentGamePlay.score) {
			updateGamePlay ();
		}

		if (currentGamePlay.gamePlayType == GamePlayType.Random) {
			return (int)obstacleNum;
		}
		return (int)obstacleNum;
	}

	public MissionGenericController.MissionCategories getObstacleCategory()
	{
		if (gameMode == GameMode.MISSION) {
			return currentMission.getObstacleCategory ();
		}
		return MissionGenericController.MissionCategories.SMALL_SKIP_1;
	}

	public MissionGenericController.MissionDifficulty getObstacleDifficulty()
	{
		if (gameMode == GameMode.MISSION) {
			return currentMission.getObstacleDifficulty ();
		}
		return MissionGenericController.MissionDifficulty.EASY;
	}
	
	public MissionGenericController.MissionDirection getObstacleDirectionMove()
	{
		if (gameMode == GameMode.MISSION) {
			return currentMission.getObstacleDirectionMove();
		}
		return MissionGenericController.MissionDirection.ClockWise;
	}

	/// <summary>
	/// Mission runs ask the mission; normal runs use the stage's state and keep it in
	/// obstacleState.
	/// </summary>
	public ObstaclesState getObstacleMovingState()
	{
		if (shouldShowStatic) {
			// Returns Stationary or Move_OneTime, the first two enum values, since the integer
			// range excludes 2.
			ObstaclesState state= (ObstaclesState)UnityEngine.Random.Range(0, 2);
			return state;
		}

		if (gameMode == GameMode.MISSION) {
			return currentMission.getObstacleMovingState();
		}
		obstacleState= ObstaclesState.Stationary;
		// Move_Any picks each moving state with one chance in three.
		if (currentGamePlay.movingState == ObstaclesState.Move_Any) {
			int randomState = UnityEngine.Random.Range (0, 3);
			switch (randomState) {
			case 0:
				obstacleState = ObstaclesState.Move_Continous;
				break;
			case 1:
				obstacleState = ObstaclesState.Move_Yoyo;
				break;
			case 2:
				obstacleState = ObstaclesState.Move_OneTime;
				break;
			default:
				obstacleState = ObstaclesState.Stationary;
				break;
			}
		} else {
			obstacleState = currentGamePlay.movingState;
		}
		return obstacleState;
	}

	/// <summary>
	/// YoYo C-shapes get a fresh angle near zero, and every other kind advances the running C-shape
	/// angle. The result is kept in previousObstacleAngle.
	/// </summary>
	public float getObstacleAngle(Obstacles obstacleIndex)
	{
		float angle = 0f;

		if (obstacleIndex == Obstacles.CShape_YoyoRotation) {
			angle= getCShapeYoYoAngel ();
		} 
		else {
			angle= getObstacleAngleCShapeNEW ();
		}

		previousObstacleAngle= angle;
		return angle;
	}

	/// <summary>
	/// Magnitude of 30 to 49 degrees with a random sign, independent of earlier angles.
	/// </summary>
	public float getCShapeYoYoAngel()
	{
		int newAngle= 0;
		int randomAngle = UnityEngine.Random.Range (30, 50);
		int randomDir = UnityEngine.Random.Range (0, 2);
		if (randomDir == 0) {
			randomDir = -1;
		}
		newAngle = randomAngle * randomDir;
		return newAngle;
	}

	//NEW ANGLES
	public float getObstacleAngleCShapeNEW()
	{
		// Worked example with the defaults (min offset 50, max offset 100, max angle 100) and a
		// current angle of 0. Direction 1 allows 100, so the offset is 50 to 99, say 70, and the
		// angle becomes 70. On the next call, direction 1 allows only 30, below 50, so the
		// direction flips. Direction -1 allows 170, clamped to 100, giving say -60 and a new angle
		// of 10.
		int newAngle = 0;
		int direction = randomDirection ();
		
		int maxAllowableAngle= getMaxAllowableAngleInDirection (direction);

		// Turns around when this side has too little room for even the smallest offset.
		if (maxAllowableAngle < minCshapeOffsetNew) {
			direction = -1 * direction;
			maxAllowableAngle= getMaxAllowableAngleInDirection (direction);
		}

		// Offsets never exceed maxCshapeOffsetNew, and Range's exclusive upper bound keeps them
		// below it.
		if (maxAllowableAngle > maxCshapeOffsetNew) {
			maxAllowableAngle = maxCshapeOffsetNew;
		}

		int baseAngle = UnityEngine.Random.Range (minCshapeOffsetNew, maxAllowableAngle);
		
		if (direction == -1) {
			baseAngle = baseAngle*direction;
		}
		
		newAngle = currentAngleCShapeNew + baseAngle;
		currentAngleCShapeNew = newAngle;
		return newAngle;
	}
	
	/// <summary>
	/// Room left before reaching +maxAngleCShapeNew or -maxAngleCShapeNew, as a positive number of
	/// degrees. At a current angle of 70 with max 100, that is 30 going up and 170 going down.
	/// </summary>
	private int getMaxAllowableAngleInDirection (int direction)
	{
		if (direction == 1)
		{
			int maxAllowableAngle = maxAngleCShapeNew - currentAngleCShapeNew;
			return maxAllowableAngle;
		} else {
			int minAllowableAngle = (maxAngleCShapeNew*-1) - currentAngleCShapeNew;
			if(minAllowableAngle < 0)
			{
				minAllowableAngle = minAllowableAngle*-1;
			}
			return minAllowableAngle;
		}
	}

	/// <summary>
	/// Even split: 0 to 499 gives -1, and 500 to 999 gives 1.
	/// </summary>
	public int randomDirection()
	{
		int randomNum = 0;
		randomNum = UnityEngine.Random.Range (0,1000);
		
		if (randomNum  < 500) {
			randomNum = -1;
		} else {
			randomNum = 1;
		}
		
		return randomNum;
	}


	/// <summary>
	/// Normal runs only, and not during a power-up. Speed rises once every Speed_Step points and is
	/// capped. From 15, with an increment of 1.2 and Speed_Step 5, score 4 gives 16.2 and score 9
	/// gives 17.4, and the 30 cap is reached at the thirteenth rise.
	/// </summary>
	public void updateSpeed()
	{
       
		if (gameMode == GameMode.NORMAL) {
			if (!isPowerUpOn && Score % Speed_Step == Speed_Step - 1) {
				playerSpeed += Player_Incremental_Speed;
				if (playerSpeed > Player_Max_Speed) {
					playerSpeed = Player_Max_Speed;
				}

                if (playerSpeed > 0.8 && playerSpeed < 1)
                {
                    Platform_ObstacleDistance = 33;
                }
                else if (playerSpeed >= 1)
                {
                    Platform_ObstacleDistance = 34;
                }
			}
		}
	}
		
    public GameObject ScoreDisplay;
	/// <summary>
	/// Called by GameScorer on each timed point; Score mirrors that count, not FastScore.
	/// </summary>
	public void incrementScore()
	{
		Score = GameScorer.score;
		updateSpeed ();

		// With a limit of 10, the player trail starts at scores 9, 19 and 29 with the current
		// meter multiplier.
		if ((Score % scoreMeterMaxLimit) == (scoreMeterMaxLimit - 1)) {
			GameObject playerObj= GameObject.FindGameObjectWithTag ("Player");
			playerObj.GetComponent<ModelPrefabs>().startTrail(scoreMultiplierOnMeter);
		}
	}

	/// <summary>
	/// Only players in the meter cohort get more than 1 per call; for them the floating score text
	/// also shows the amount, such as +3.
	/// </summary>
	public int getNumToIncreaseScore()
	{
		if (VoodooSauce.GetPlayerCohort () == ABTestController.ABtest11_TopMeter) {
			ScoreDisplay.GetComponent<TextMesh>().text = "+"+scoreMultiplierOnMeter;
			return scoreMultiplierOnMeter;
		}
		return 1;
	}

	[Header("Feature on/off")]
    public bool turnOffEnemy = false;
	public bool shouldShowStatic= false;
	public ObstaclesState obstacleState= ObstaclesState.Stationary;
    public GameObject[] Characters;
	
	[Header("Particals values")]
	public GameObject playerDeath;
	public GameObject obstacleBroken;
    public float previousObstacleAngle = 0f;
    public int minAngle;
	public GameObject getSelectedCharacter()
	{
		return Characters[0];
	}



	/// <summary>
	/// In normal runs, moves the floating score above the player and adds points. SecondChanceScore
	/// counts only after the second chance is spent, since canShowOneMoreLife is cleared then.
	/// Mission runs only count crossings on the mission.
	/// </summary>
	public void incrementFastScore()
	{
        PellalioVibration.playVibration ();
		if (gameMode == GameMode.NORMAL) {

			GameObject tempPlayer = GameObject.FindGameObjectWithTag ("Player");
			ScoreDisplay.SetActive (true);

            Vector3 scorePos = tempPlayer.transform.position;
            scorePos.y += 0.5f;

            ScoreDisplay.transform.position = scorePos;
			FastScore += getNumToIncreaseScore();
			updateUiMangerScore (FastScore);
			if(!canShowOneMoreLife)
			{
				SecondChanceScore+= getNumToIncreaseScore();
			}
			if(VoodooSauce.GetPlayerCohort () ==ABTestController.ABtest11_TopMeter)
			{
				obstaclePassed++;
				ABtest9MeterScore++;
				uiManager.fillScoreMultiMeter(obstaclePassed);

				// When the meter is full, the reached multiplier is saved as the new level. Level
				// 0 with multiplier 1 saves 1, the next meter needs 35, and the multiplier becomes
				// 2.
				if(obstaclePassed >= scoreMultiMeterFillMaxValue )
				{
					obstaclePassed= 0;
					PlayerPrefs.SetInt(UserDefaultsHandler.progressBarLevelScoreMulti,scoreMultiplierOnMeter);
                    scoreMultiMeterFillMaxValue = getScoreMultiMaxVal();
                    uiManager.scoreMultiMeterComplete();

                    scoreMultiplierOnMeter++;
					PellalioVibration.playVibrationSuccess();
					SoundManager.Instance.PlaySound(SoundManager.Instance.soundPowerUpTaken,true);

                    // Two seconds later setScoreMultiMeter reloads the saved level plus one, which
                    // matches the already raised multiplier, and resets the UI meter.
                    Invoke("setScoreMultiMeter", 2f);
                }
			}

		} 
		else {
			currentMission.obstacleCrossedNum++;
		}
	}
	/// <summary>
	/// Normal runs only. The roll is 0 to 99 and the test is inclusive, so Coin_Probability 10
	/// passes on 11 of 100 rolls.
	/// </summary>
	public bool isCurrencyOn()
	{
		if (gameMode == GameMode.NORMAL) {
			int randomNum = UnityEngine.Random.Range (0, 100);

			if (randomNum <= Coin_Probability) {
				return true;
			}
		}
		return false;
	}

	void updateUiMangerScore(int uiScore)
	{
		uiManager.updateScore (uiScore);
	}

	/// <summary>
	/// Adds the multiplier loaded at Start: with 2, 10 coins become 12.
	/// </summary>
	public void incrementCurrency()
	{
		int myCurrMult = currencyMultiplier;
        currentCurrency= currentCurrency + myCurrMult;
		uiManager.updateCurrency (currentCurrency);
		SoundManager.Instance.PlaySound(SoundManager.Instance.soundCurrency,true);
	}

    public Material getPlayerBaseMaterial()
    {
        GameObject tempPlayerObj = getSelectedCharacter();
        Renderer tempRenderer = tempPlayerObj.GetComponent<Renderer>();
        return tempRenderer.sharedMaterial;

    }

    int gamePlayNum;
	GamePlay currentGamePlay;

	/// <summary>
	/// Moves to the next stage, repeating the last one once the list runs out, and restarts phase
	/// counting with a fresh phase length.
	/// </summary>
	void updateGamePlay()
	{
		gamePlayNum++;
		if(gamePlayNum >= gamePlays.Count)
		{
			gamePlayNum= gamePlays.Count-1;
		}
		currentGamePlay= gamePlays [gamePlayNum];

		sequentialIndex= -1;
		squentialPhaseCount = -1;
		squentialMaxPhaseCount= UnityEngine.Random.Range(currentGamePlay.obstaclePhaseCountMin,currentGamePlay.obstaclePhaseCountMax);
	}

	public int obstacleCount;

	private IEnumerator LoadAfterWaitgameOver ()  
	{
		yield return new WaitForSeconds (2);
		GameOverUI ();
	}

	/// <summary>
	/// Counts down boosted rounds: 2 saved rounds become 1, and at 0 the multiplier goes back to 1
	/// for later runs.
	/// </summary>
	public void GameOverUI()
	{
		if (currencyMultiplierRound > 0) {
			UserDefaultsHandler.saveCurrencyMultiplierRound (currencyMultiplierRound - 1);
		} else {
			UserDefaultsHandler.saveCurrencyMultiplier (1);
		}
		uiManager.gameOver (FastScore, currentCurrency);
	}

	public void cameraFrontRemove()
	{
	}

	public void ShopScreen()
	{
		Application.LoadLevel ("CharSelectorShop");
	}

	public int getPlayerIndex()
	{
		return UserDefaultsHandler.getSelectedPlayer ();
	}

	public int getSpikeFrontsNumber()
	{
		return 5;
	}

	public int getSpikeRandomGapNumber()
	{
		return 5;
	}

	/// <summary>
	/// Early in a run (score below 4) the spike count is 6 to 8; after that it is 2.
	/// </summary>
	public int getSpikeAlternateNumber()
	{
		if (GameScorer.score < 4) {
			int spikeNum = UnityEngine.Random.Range (6, 9);
			return spikeNum;
		} 
		return 2;
	}

	public void intialGameSpeedFast()
	{
	}

	void makeSpeedNormal()
	{
		playerSpeed= Player_Min_Speed;
	}

	public Material getTubeMaterial()
	{
		if (tubeMat == null) {
			changeTubeColorAfterGap ();
		} 
		return tubeMat;
	}
    
    /// <summary>
    /// The colour changes once per cShapeColorChangeScoreStep points: with 4, at scores 3, 7 and
    /// 11. scoreAtColorChange must rise, so many obstacles at score 7 share one change.
    /// </summary>
    public Color getObstacleColor()
	{
         if (GameScorer.score % cShapeColorChangeScoreStep == (cShapeColorChangeScoreStep - 1) && scoreAtColorChange < GameScorer.score) {
			scoreAtColorChange= GameScorer.score;
			tubeObstacleColors.resetObstacleCurrentColor();

		}

		return tubeObstacleColors.currentObstacleColor.ObstacleColor1;
	}

	public Color getObstacleColor2()
	{
		return tubeObstacleColors.currentObstacleColor.ObstacleColor2;
	}

	/// <summary>
	/// Sets the camera background and tube colour from the loaded colour prefab and the texture
	/// TubeTextures/Tube{n}, where n is the selected tube plus one. It needs tubeObstacleColors,
	/// which Awake loads.
	/// </summary>
	public void changeTubeColorAfterGap()
	{
		int selectedTube= UserDefaultsHandler.getSelectedTube ();
		string path= "TubeTextures";
		cam.backgroundColor= tubeObstacleColors.CameraColor;

		Color tubeCol = tubeObstacleColors.TubeTextureCol;
		Texture tubeTexture = Resources.Load (path + "/Tube"+(selectedTube+1), typeof(Texture)) as Texture;

		TubeController tube = GameObject.FindGameObjectWithTag ("TubeController").GetComponent<TubeController> ();
		tube.changeTubeColor(tubeCol, tubeTexture);
	}
	/// <summary>
	/// Spike type 0 up to score 30, then 1.
	/// </summary>
	public int getSpikeType()
	{
		if (GameScorer.score <= 30) {
			return 0;
		}
		return 1;
	}
}
