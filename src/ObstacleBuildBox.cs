using UnityEngine;

/// <summary>
/// One track segment. It holds one obstacle from the pool, takes the next one when it starts and
/// each time the garbage collector passes it, and wins the mission when it holds M_FINISH and the
/// player reaches it.
/// </summary>
public class ObstacleBuildBox : MonoBehaviour {

	GameManagerBuildBox gameManagerScript;
	ObstaclesController obstaclesController;
	ObstaclePoolManager poolManagerScript;
	GameObject obstacle;
	GameManagerBuildBox.Obstacles obstacleIndex= GameManagerBuildBox.Obstacles.Empty;

	void Start () {
		gameManagerScript= GameObject.FindGameObjectWithTag ("GameManager").GetComponent<GameManagerBuildBox> ();
		obstaclesController= GameObject.FindGameObjectWithTag ("ObstacleController").GetComponent<ObstaclesController> ();
		poolManagerScript= GameObject.FindGameObjectWithTag ("PoolManager").GetComponent<ObstaclePoolManager> ();
		setObstacle ();
	}

	void setObstacle()
	{
		hideAllChildren ();
		obstacleIndex= (GameManagerBuildBox.Obstacles)gameManagerScript.getObstacleNumber ();
		// M_FINISH and Empty take no obstacle.
		if (obstacleIndex >= GameManagerBuildBox.Obstacles.M_FINISH) {
			return;
		}
		obstacle= poolManagerScript.getObstacle ((int)obstacleIndex);
		obstacle.transform.SetParent (transform);
		obstacle.transform.localPosition= Vector3.zero;
		obstacle.transform.localRotation= Quaternion.identity;
		obstacle.SetActive (true);

		ParentObstacleController parent= obstacle.GetComponent<ParentObstacleController> ();
		GameManagerBuildBox.ObstaclesState movingState= gameManagerScript.getObstacleMovingState ();
		if (gameManagerScript.gameMode == GameManagerBuildBox.GameMode.MISSION && obstacleIndex >= GameManagerBuildBox.Obstacles.M_DRILL && obstacleIndex <= GameManagerBuildBox.Obstacles.M_GEMS) {
			parent.setObstacleWithMovingStateCategory (obstacleIndex, movingState, gameManagerScript.getObstacleCategory (),
				gameManagerScript.getObstacleDifficulty (), gameManagerScript.getObstacleDirectionMove ());
		} else {
			parent.setObstacleWithMovingState (obstacleIndex, movingState);
		}
	}

	/// <summary>
	/// Gives the obstacle back to the pool (inactive). One the pool has already handed to another
	/// segment is left alone.
	/// </summary>
	public void hideAllChildren()
	{
		if (obstacle != null && obstacle.transform.parent == transform) {
			obstacle.SetActive (false);
		}
		obstacle= null;
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "GarbageCollector") {
			obstaclesController.resetObstacleInLast (gameObject);
			setObstacle ();
		} else if (obstacleIndex == GameManagerBuildBox.Obstacles.M_FINISH && gameManagerScript.gameState == GameManagerBuildBox.GameState.GAME_PLAY
			&& (other.gameObject.tag == "Player" || other.gameObject.tag == "PlayerFront")) {
			gameManagerScript.gameState= GameManagerBuildBox.GameState.GAME_MISSION_COMPLETED;
			gameManagerScript.missionComplete ();
			gameManagerScript.CompleteGameOver (1);
		}
	}
}
