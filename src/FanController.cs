/*
 * Slides a fan object in while the player passes through this trigger and back out afterwards.
 * When the player's front enters with a positive score, the fan moves 10 units along x over 0.4
 * seconds, is marked as in, and this object's AnimationScript starts once that move ends. When the
 * player's centre exits and the fan is in, the animation stops and the fan moves back over 2
 * seconds.
 */
using UnityEngine;
using UnityTemplateProjects;

public class FanController : MonoBehaviour {


    // Game Manager
    GameManagerBuildBox gameManagerScript;
    GameScorer gameScorerScript;
    ObstaclePoolManager poolManagerScript;




    public GameObject fan;


    public float coinScale = 0.3f;
    public float fanScale = 0.5f;

    /// <summary>
    /// Guards the return move, so the fan moves back only after it has moved in. This keeps the +10
    /// and -10 offsets balanced.
    /// </summary>
    bool isFanIn;


    // Use this for initialization
    void Start () {
	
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


            if (gameScorerScript.score > 0 && other.gameObject.tag == "PlayerFront")
            {
                iTween.MoveBy(fan, iTween.Hash("x", 10, "time", 0.4f));
                isFanIn = true;

                // Invoke finds startMove by its name, so renaming the method silently drops the
                // call. The 0.4 second delay matches the move time.
                Invoke("startMove", 0.4f);


            }
        }

    }


    void OnTriggerExit(Collider other)
    {

        if (gameManagerScript.gameState != GameManagerBuildBox.GameState.GAME_OVER)
        {


            if (other.gameObject.tag == "PlayerCenter" && isFanIn)
            {
                isFanIn = false;
                stopMove();

                // The return is slower: the same 10 units back over 2 seconds.
                iTween.MoveBy(fan, iTween.Hash("x", -10, "time", 2));


            }
        }

    }


}
