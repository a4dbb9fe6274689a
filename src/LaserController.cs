/*
 * Shows a laser object only while the player passes through this trigger. Start hides the laser
 * and fetches the game manager and scorer by tag. Entry of a collider tagged PlayerFront with a
 * positive score switches the laser on; exit of one tagged PlayerCenter switches it off. Both are
 * ignored once the game is over.
 */
using UnityEngine;
using UnityTemplateProjects;

public class LaserController : MonoBehaviour {


    // Game Manager
    GameManagerBuildBox gameManagerScript;
    GameScorer gameScorerScript;
    ObstaclePoolManager poolManagerScript;




    public GameObject laser;


    public float coinScale = 0.3f;
    public float fanScale = 0.5f;


    // Use this for initialization
    void Start () {



        // Hidden at start, so the laser appears only after a qualifying entry.
        laser.SetActive(false);
        setGameManager();



    }


    // ==================== setGameManager ==================
    void setGameManager()
    {
        if (gameManagerScript == null)
        {
            GameObject gameManager = GameObject.FindGameObjectWithTag("GameManager");
            gameManagerScript = gameManager.GetComponent<GameManagerBuildBox>();


            GameObject gameScorer = GameObject.FindGameObjectWithTag("GameScorer");
            gameScorerScript = gameScorer.GetComponent<GameScorer>();
        }
    }


    // Update is called once per frame
    void Update () {
		
	}

    void startMove()
    {
        (this.GetComponent("AnimationScript") as AnimationScript).isAnimated = true;

    }


    void stopMove()
    {
        (this.GetComponent("AnimationScript") as AnimationScript).isAnimated = false;

    }

    void OnTriggerEnter(Collider other)
    {

        if (gameManagerScript.gameState != GameManagerBuildBox.GameState.GAME_OVER)
        {


            // The laser stays on from a PlayerFront entry until a PlayerCenter exit. The exit has
            // no score check, so it also turns the laser off at score 0.
            if (gameScorerScript.score > 0 && other.gameObject.tag == "PlayerFront")
            {

                laser.SetActive(true);


            }
        }

    }


    void OnTriggerExit(Collider other)
    {

        if (gameManagerScript.gameState != GameManagerBuildBox.GameState.GAME_OVER)
        {


            if (other.gameObject.tag == "PlayerCenter")
            {
                laser.SetActive(false);


            }
        }

    }


}
