using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

/// <summary>
/// One mission round from Resources/Missions.txt: the ball and C-shape settings and the obstacle
/// steps. getObstacleNumber walks the steps and then answers M_FINISH for good.
/// File: "#" starts a comment; "mission field=value ..." starts a mission (fields named as below,
/// unset ones keep their defaults); every other line is a step: obstacle, moving state, then
/// optionally category, difficulty and direction (defaults SMALL_1, EASY, ClockWise).
/// </summary>
public class PellalioMission {

	public struct MissionStep {
		public GameManagerBuildBox.Obstacles obstacle;
		public GameManagerBuildBox.ObstaclesState movingState;
		public MissionGenericController.MissionCategories category;
		public MissionGenericController.MissionDifficulty difficulty;
		public MissionGenericController.MissionDirection direction;
	}

	public float ballSpeed = 15f;
	public int swipeControl = 1;
	public float obstacleDistance = 30f;
	public int previousAngleCShapeNew = 0;
	public int currentAngleCShapeNew = 0;
	public int minCshapeOffsetNew = 50;
	public int maxCshapeOffsetNew = 100;
	public int maxAngleCShapeNew = 100;
	/// <summary>
	/// Obstacles passed; the game raises it per obstacle.
	/// </summary>
	public int obstacleCrossedNum;
	public List<MissionStep> steps = new List<MissionStep> ();

	/// <summary>
	/// Next step to hand out, and the one handed out last.
	/// </summary>
	int nextStep;
	MissionStep currentStep = finishStep ();

	static MissionStep finishStep () {
		MissionStep step = new MissionStep ();
		step.obstacle = GameManagerBuildBox.Obstacles.M_FINISH;
		step.direction = MissionGenericController.MissionDirection.ClockWise;
		return step;
	}

	public GameManagerBuildBox.Obstacles getObstacleNumber () {
		currentStep = nextStep < steps.Count ? steps[nextStep++] : finishStep ();
		return currentStep.obstacle;
	}

	public MissionGenericController.MissionCategories getObstacleCategory () { return currentStep.category; }
	public MissionGenericController.MissionDifficulty getObstacleDifficulty () { return currentStep.difficulty; }
	public MissionGenericController.MissionDirection getObstacleDirectionMove () { return currentStep.direction; }
	public GameManagerBuildBox.ObstaclesState getObstacleMovingState () { return currentStep.movingState; }

	/// <summary>
	/// For a second chance: the reloaded run starts again at the obstacle reached.
	/// </summary>
	public void setObstacleNum () {
		nextStep = Math.Clamp (obstacleCrossedNum, 0, steps.Count);
	}

	static List<PellalioMission> loadAll () {
		List<PellalioMission> missions = new List<PellalioMission> ();
		TextAsset file = Resources.Load ("Missions") as TextAsset;
		foreach (string rawLine in file.text.Split ('\n')) {
			string line = rawLine;
			if (line.IndexOf ('#') >= 0) {
				line = line.Substring (0, line.IndexOf ('#'));
			}
			string[] parts = line.Split (new char[] { ' ', '\t', '\r' }, StringSplitOptions.RemoveEmptyEntries);
			if (parts.Length == 0) {
				continue;
			}
			if (parts[0] == "mission") {
				PellalioMission mission = new PellalioMission ();
				for (int i = 1; i < parts.Length; i++) {
					string[] pair = parts[i].Split ('=');
					FieldInfo field = typeof (PellalioMission).GetField (pair[0]);
					field.SetValue (mission, Convert.ChangeType (pair[1], field.FieldType, CultureInfo.InvariantCulture));
				}
				missions.Add (mission);
				continue;
			}
			MissionStep step = finishStep ();
			step.obstacle = (GameManagerBuildBox.Obstacles)Enum.Parse (typeof (GameManagerBuildBox.Obstacles), parts[0]);
			step.movingState = (GameManagerBuildBox.ObstaclesState)Enum.Parse (typeof (GameManagerBuildBox.ObstaclesState), parts[1]);
			if (parts.Length > 2) step.category = (MissionGenericController.MissionCategories)Enum.Parse (typeof (MissionGenericController.MissionCategories), parts[2]);
			if (parts.Length > 3) step.difficulty = (MissionGenericController.MissionDifficulty)Enum.Parse (typeof (MissionGenericController.MissionDifficulty), parts[3]);
			if (parts.Length > 4) step.direction = (MissionGenericController.MissionDirection)Enum.Parse (typeof (MissionGenericController.MissionDirection), parts[4]);
			missions[missions.Count - 1].steps.Add (step);
		}
		return missions;
	}

	public static int getMissionCount () {
		return loadAll ().Count;
	}

	/// <summary>
	/// Mission num (from 1, wrapping round the file's missions) picks the data; the chosen
	/// difficulty raises each step's difficulty by as much (EASY keeps the file's, capped at HIGH).
	/// The type (arcade or story) does not change the data.
	/// </summary>
	public static PellalioMission load (int type, int num, MissionGenericController.MissionDifficulty difficulty) {
		List<PellalioMission> missions = loadAll ();
		int count = missions.Count;
		PellalioMission mission = missions[((num - 1) % count + count) % count];
		for (int i = 0; i < mission.steps.Count; i++) {
			MissionStep step = mission.steps[i];
			step.difficulty = (MissionGenericController.MissionDifficulty)Math.Min ((int)step.difficulty + (int)difficulty, (int)MissionGenericController.MissionDifficulty.HIGH);
			mission.steps[i] = step;
		}
		return mission;
	}
}
