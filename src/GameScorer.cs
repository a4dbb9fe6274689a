/*
 * Counts frames while the game is not in GAME_OVER and, every ScoreStep+1 frames, adds a point and
 * tells the game manager.
 */
using UnityEngine;

public class GameScorer : MonoBehaviour
{
	public int ScoreStep= 60;
	public int score;

	public GameObject gameManager;

	private int step;

	private GameManagerBuildBox gameManagerScript;
	void Start ()
	{
		gameManagerScript = gameManager.GetComponent<GameManagerBuildBox> ();
	}	

	void Update ()
	{
		if(gameManagerScript.gameState != GameManagerBuildBox.GameState.GAME_OVER) {
			step++;
			// With ScoreStep 60, step reaches 61 before resetting, so points come every 61 frames
			// and their pace follows the frame rate.
			if (step > ScoreStep ) {
				step = 0; 
				score++;
				gameManagerScript.incrementScore ();
			}
		}
	}

	public int getScore()
	{
		return score;
	}
}
