/*
 * Drives a set of door children and paired coins that grow when the player's front enters the
 * trigger and shrink when the player's centre leaves. Awake gathers the doors (direct children)
 * and coins (children of allCoins) into lists paired by index. Start looks up the game manager,
 * scorer and pool manager by tag. setDoors switches on every door at zero scale, then switches off
 * doors 0 and 2, leaving those slots open for coins.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityTemplateProjects;

public class DoorController : MonoBehaviour {

	public GameObject allCoins;




	// Game Manager
	GameManagerBuildBox gameManagerScript;
	GameScorer gameScorerScript;
	ObstaclePoolManager poolManagerScript;




	/// <summary>
	/// Filled in Awake in child order; index i pairs door i with coin i in the trigger handlers.
	/// </summary>
	private List <GameObject> doors = new List<GameObject>();

    List<GameObject> coins = new List<GameObject>();

    public float coinScale = 0.3f;
	public float doorScale = 0.5f;


	// Use this for initialization
	void Start () {

        setGameManager();


        setPoolManager ();


    }

	private void Awake()
	{

		pickAllDoors ();
        pickAllCoins();

    }

    void Update () {
		
	}


	//============================ SetObjects =====================
	void setPoolManager()
	{
		if (poolManagerScript == null) {
			poolManagerScript = GameObject.FindGameObjectWithTag ("PoolManager").GetComponent<ObstaclePoolManager> ();
		}



	}

    // ==================== setGameManager ==================
    void setGameManager()
    {
        // The scorer is fetched together with the manager, so both lookups are gated on
        // gameManagerScript alone.
        if (gameManagerScript == null)
        {
            GameObject gameManager = GameObject.FindGameObjectWithTag("GameManager");
            gameManagerScript = gameManager.GetComponent<GameManagerBuildBox>();


            GameObject gameScorer = GameObject.FindGameObjectWithTag("GameScorer");
            gameScorerScript = gameScorer.GetComponent<GameScorer>();
        }
    }

    private void pickAllDoors()
	{

		doors = new List<GameObject> ();
		foreach (Transform child in transform)
		{

			// For Each child.
			doors.Add(child.gameObject);

		}



	}




    private void pickAllCoins()
    {


        coins = new List<GameObject>();
        foreach (Transform child in allCoins.transform)
        {

            coins.Add(child.gameObject);

        }


    }



    public void hideAllDoors()
    {
        for (var i = 0; i < doors.Count; i++)
        {
            GameObject door = doors[i];
            door.SetActive(false);
            door.transform.localScale = new Vector3(0, 0, 0);

        }

    }

    public void showAllDoors()
    {
        for (var i = 0; i < doors.Count; i++)
        {
            GameObject door = doors[i];
            door.SetActive(true);
            // Doors are switched on at zero scale, so they stay invisible until OnTriggerEnter
            // tweens them up.
            door.transform.localScale = new Vector3(0, 0, 0);

        }


    }

	public void setDoors(GameManagerBuildBox.Obstacles index)
	{
		showAllDoors ();
		int rondomIndex = Random.Range(0,4);

		// Needs at least three doors. The two switched off here are the slots where a coin can
		// show on entry.
		doors [0].SetActive (false);
		doors [2].SetActive (false);

	}

	void OnTriggerEnter(Collider other)
	{

		if (gameManagerScript.gameState != GameManagerBuildBox.GameState.GAME_OVER )
		{


			// Entry is ignored while the score is 0 and for colliders not tagged PlayerFront.
			if (gameScorerScript.score > 0 && other.gameObject.tag == "PlayerFront")
			{
				for (var i = 0; i < doors.Count; i++) {
					GameObject door = doors [i];

                    // Assumes coins holds at least as many entries as doors.
                    GameObject coin = coins[i];


                    if (door.activeSelf) {
						// =============== Adding With iTween =============

						iTween.ScaleTo(door, iTween.Hash("x", doorScale, "y", doorScale, "z", doorScale, "time", 0.6f));

					} else if (coin.activeSelf) {



                        // Doors grow evenly to doorScale. With coinScale 0.3, a coin grows over
                        // 0.6 seconds to (0.3, 0.3, 0.6).
                        iTween.ScaleTo(coin, iTween.Hash("x", coinScale, "y", coinScale, "z", coinScale * 2, "time", 0.6f));

                    }



				}

			}
		}

	}

	void OnTriggerExit(Collider other)
	{

		if (gameManagerScript.gameState != GameManagerBuildBox.GameState.GAME_OVER )
		{


			if (other.gameObject.tag == "PlayerCenter")
			{


				for (var i = 0; i < doors.Count; i++) {
					GameObject door = doors [i];

                    GameObject coin = coins[i];


                    if (door.activeSelf) {

						// Doors and coins both tween back to zero over 0.6 seconds. Only the
						// PlayerCenter tag triggers this, with no score check.
						iTween.ScaleTo(door, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.6f));

					} else if (coin.activeSelf) {

                        iTween.ScaleTo(coin, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.6f));

                    }
				}


			}
		}

	}



}
