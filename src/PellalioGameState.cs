using UnityEngine;

/// <summary>
/// One instance for the life of the program, so it outlives scene loads: the game mode, the picked
/// mission with its second-chance flag, and whether the player came from the fortune wheel.
/// </summary>
public class PellalioGameState {

	static PellalioGameState instance;

	public static PellalioGameState Instance {
		get {
			if (instance == null) {
				instance = new PellalioGameState ();
			}
			return instance;
		}
	}

	GameManagerBuildBox.GameMode gameMode = GameManagerBuildBox.GameMode.NORMAL;
	PellalioMission currentMission;
	int missionNum;
	/// <summary>
	/// 0 arcade, anything else story.
	/// </summary>
	int missionType;
	MissionGenericController.MissionDifficulty missionDifficulty;
	bool canOneMoreLife = true;
	bool comingFromFortuneWheel;

	/// <summary>
	/// Picks a mission (what the mission menu does): loads it from the data file, allows one
	/// second chance and switches to MISSION mode.
	/// </summary>
	public void setMission (int type, int num, MissionGenericController.MissionDifficulty difficulty) {
		missionType = type;
		missionNum = num;
		missionDifficulty = difficulty;
		currentMission = PellalioMission.load (type, num, difficulty);
		canOneMoreLife = true;
		gameMode = GameManagerBuildBox.GameMode.MISSION;
	}

	public void setNormalMode () {
		gameMode = GameManagerBuildBox.GameMode.NORMAL;
		currentMission = null;
	}

	public GameManagerBuildBox.GameMode getGameMode () { return gameMode; }
	public PellalioMission getCurrentMisssion () { return currentMission; }
	public int getMissionNum () { return missionNum; }
	public int getMissionType () { return missionType; }
	public MissionGenericController.MissionDifficulty getMissionDifficult () { return missionDifficulty; }
	public bool getCanOneMoreLife () { return canOneMoreLife; }
	public void setCanOneMoreLife (bool can) { canOneMoreLife = can; }
	public bool getComingFromFortuneWheel () { return comingFromFortuneWheel; }
	public void setComingFromFortuneWheel (bool coming) { comingFromFortuneWheel = coming; }
}
