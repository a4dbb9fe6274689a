/*
 * Passes an obstacle type chosen elsewhere to the controller component on the child object.
 * setObstacleWithMovingState chooses the controller by the contiguous range of the Obstacles enum
 * the value falls in, so the declaration order of enum members decides the routing.
 * setObstacleWithMovingStateCategory matches single mission values and also passes category,
 * difficulty, moving state and direction. A value that matches no branch or case is stored and has
 * no other effect. The child must carry the component for its branch, because calling through a
 * missing GetComponent result throws.
 */
using UnityEngine;

public class ParentObstacleController : MonoBehaviour {

	public GameObject child;

	/// <summary>
	/// Holds the last obstacle type passed to either setter.
	/// </summary>
	private GameManagerBuildBox.Obstacles obstacleInd;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void setObstacleWithMovingState(GameManagerBuildBox.Obstacles obstacleIndex, GameManagerBuildBox.ObstaclesState movingState)
	{
		obstacleInd = obstacleIndex;


		// The range bounds are inclusive.
		if (obstacleIndex >= GameManagerBuildBox.Obstacles.Coin && obstacleIndex <= GameManagerBuildBox.Obstacles.Cube_Single_Moving) 
		{
			child.GetComponent<SpikesController> ().setSpikesWithMovingState (obstacleIndex, movingState);
		} 
		else if (obstacleIndex >= GameManagerBuildBox.Obstacles.CShape && obstacleIndex <= GameManagerBuildBox.Obstacles.CShape_YoyoRotation) 
		{
			// The C-shape branch ignores movingState. It only stores the index and deactivates the
			// mesh.
			child.GetComponent<CShapeController> ().obstacleIndex = obstacleIndex;
			child.GetComponent<CShapeController> ().cShapeMesh.SetActive (false);

		} 
		else if (obstacleIndex >= GameManagerBuildBox.Obstacles.M_Spike_Alternate_2 && obstacleIndex <= GameManagerBuildBox.Obstacles.M_Spike_Sequential) 
		{
            Debug.Log("setObstacle");
			child.GetComponent<MissionSpikesController> ().setSpikesWithMovingState (obstacleIndex, movingState);
		}
		else if (obstacleIndex == GameManagerBuildBox.Obstacles.Cube_Flower) 
		{
			// Only the obstacle index is passed here, and movingState is unused.
			child.GetComponent<CubeFlowerController>().setSpikes (obstacleIndex);
		}
	}

	public void setObstacleWithMovingStateCategory(GameManagerBuildBox.Obstacles obstacleIndex, GameManagerBuildBox.ObstaclesState movingState,
		MissionGenericController.MissionCategories category,MissionGenericController.MissionDifficulty difficulty,MissionGenericController.MissionDirection directionMoving1)
	{
		obstacleInd = obstacleIndex;

        // There is no default case, so values other than these eight leave the child untouched.
        switch (obstacleIndex)
        {
            case GameManagerBuildBox.Obstacles.M_FAN:
                child.GetComponent<MissionFanController> ().setCategory(category, difficulty, movingState, directionMoving1);
                break;

            case GameManagerBuildBox.Obstacles.M_DRILL:
                child.GetComponent<MissionDrillController> ().setCategory(category, difficulty, movingState, directionMoving1);
                break;

            case GameManagerBuildBox.Obstacles.M_DOOR:
                child.GetComponent<MissionDoorController> ().setCategory(category, difficulty, movingState, directionMoving1);
                break;

            case GameManagerBuildBox.Obstacles.M_NET:
                child.GetComponent<MissionNetController> ().setCategory(category, difficulty, movingState, directionMoving1);
                break;

            case GameManagerBuildBox.Obstacles.M_RING:
                child.GetComponent<MissionRingController> ().setCategory(category, difficulty, movingState, directionMoving1);
                break;

            case GameManagerBuildBox.Obstacles.M_STRIPS:
                child.GetComponent<MissionStripsController> ().setCategory(category, difficulty, movingState, directionMoving1);
                break;

            case GameManagerBuildBox.Obstacles.M_CUBES:
                child.GetComponent<MissionCubesController> ().setCategory(category, difficulty, movingState, directionMoving1);
                break;

            case GameManagerBuildBox.Obstacles.M_GEMS:
                child.GetComponent<MissionGemsController> ().setCategory(category, difficulty, movingState, directionMoving1);
                break;
        }
	}
}
