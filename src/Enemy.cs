/*
 * Ends the game when the player touches this obstacle's trigger, unless the game manager has
 * enemies turned off or a power-up active; during a power-up the obstacle breaks instead. The game
 * manager is found by tag and cached, and the lookup is retried each frame until it succeeds.
 * Contacts are ignored until then and once the game is over.
 */
using UnityEngine;

public class Enemy : MonoBehaviour {

	private GameManagerBuildBox gameManagerScript;

	public Color obstacleColor= Color.red;

	void Start () {
		setGameManager ();
	}

	void setGameManager() {

		if (gameManagerScript == null) {
			GameObject gameManager = GameObject.FindGameObjectWithTag ("GameManager");
			gameManagerScript = gameManager.GetComponent<GameManagerBuildBox> ();
		}
	}
	
	void Update () {
		setGameManager ();
	}

	void OnTriggerEnter(Collider other) {

		if (gameManagerScript == null) {
			return;
		}

		if (gameManagerScript.gameState != GameManagerBuildBox.GameState.GAME_OVER) {

			if (other.gameObject.tag == "Player") {

				GameObject gameManager = GameObject.FindGameObjectWithTag ("GameManager");
				GameManagerBuildBox gameManagerScript = gameManager.GetComponent<GameManagerBuildBox> ();

				if (!gameManagerScript.turnOffEnemy && !gameManagerScript.isPowerUpOn) {

					gameManagerScript.gameOver ();

					gameManagerScript.playerDeath.transform.position = other.gameObject.transform.position;
					gameManagerScript.playerDeath.transform.rotation = other.gameObject.transform.rotation;

					int char_id = UserDefaultsHandler.getSelectedPlayer ();

					// Selected player ids of 2000 or more play a death animation, while lower ids
					// just hide the player object.
					if (char_id >= 2000) {
						other.gameObject.GetComponent<ModelPrefabs> ().deathAnimateChar ();
					} else {
						other.gameObject.SetActive (false);
					}

					// Copies the player's particle material onto the death effect, then toggles
					// the effect off and on so its particle system restarts at the new position.
					Material contactMaterial = other.gameObject.GetComponentInChildren<ParticleSystem>(true).GetComponent<Renderer> ().material;

					gameManagerScript.playerDeath.GetComponent<ParticleSystem> ().GetComponent<Renderer> ().material = contactMaterial;

					gameManagerScript.playerDeath.SetActive (false);
					gameManagerScript.playerDeath.SetActive (true);

					ObstaclesController obstacleController = GameObject.FindGameObjectWithTag ("ObstacleController").GetComponent<ObstaclesController> ();
					obstacleController.playerDeathWithObject (GetComponentInParent<ObstacleBuildBox> ().gameObject);
				} else if (gameManagerScript.isPowerUpOn) {
					gameObject.SetActive (false);
					gameManagerScript.showObstacleBrokenInPowerUp (transform.position, obstacleColor);
				}
			}
		}
	}

	void OnCollisionEnter(Collision collision) {


	}
}
