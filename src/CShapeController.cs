using UnityEngine;

/// <summary>
/// The C-shape: its mesh appears, turned and coloured, when the player's front comes in, and goes
/// when the player's centre leaves, scoring if it had appeared.
/// </summary>
public class CShapeController : MonoBehaviour {

	public GameManagerBuildBox.Obstacles obstacleIndex;
	public GameObject cShapeMesh;

	GameManagerBuildBox gameManagerScript;
	GameScorer gameScorerScript;

	void Start () {
		gameManagerScript= GameObject.FindGameObjectWithTag ("GameManager").GetComponent<GameManagerBuildBox> ();
		gameScorerScript= GameObject.FindGameObjectWithTag ("GameScorer").GetComponent<GameScorer> ();
	}

	void OnTriggerEnter(Collider other)
	{
		if (gameManagerScript.gameState != GameManagerBuildBox.GameState.GAME_OVER && gameScorerScript.score > 0 && other.gameObject.tag == "PlayerFront") {
			// Shown first: inactive children would be skipped by GetComponentsInChildren.
			cShapeMesh.SetActive (true);
			cShapeMesh.transform.localRotation= Quaternion.Euler (0f, 0f, gameManagerScript.getObstacleAngle (obstacleIndex));
			Color obstacleColor= gameManagerScript.getObstacleColor ();
			foreach (MeshRenderer meshRenderer in cShapeMesh.GetComponentsInChildren<MeshRenderer> ()) {
				meshRenderer.material.color= obstacleColor;
			}
			foreach (Enemy enemy in cShapeMesh.GetComponentsInChildren<Enemy> ()) {
				enemy.obstacleColor= obstacleColor;
			}
		}
	}

	void OnTriggerExit(Collider other)
	{
		if (gameManagerScript.gameState != GameManagerBuildBox.GameState.GAME_OVER && other.gameObject.tag == "PlayerCenter") {
			bool wasShown= cShapeMesh.activeSelf;
			cShapeMesh.SetActive (false);
			SoundManager.Instance.PlaySound (SoundManager.Instance.soundTick, true, 1f);
			if (wasShown) {
				gameManagerScript.incrementFastScore ();
			}
		}
	}
}
