/*
 * Builds and animates a ring of spike children, with optional coins in matching slots. Awake
 * gathers the spikes (direct children of this object) and the coins (children of allCoins) into
 * two lists paired by index, so both lists need the same length. Start looks up the game manager,
 * scorer and pool manager by tag. setSpikes resets a layout: coins are hidden at their spike's
 * position, every spike is switched on at zero scale, a random run of 10 or 11 spikes is switched
 * off, and all spikes are turned to one shared angle. When the player's front enters the trigger,
 * the ring turns to a random angle and fans out its spikes or grows its coins; when the player's
 * centre leaves, they shrink back.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityTemplateProjects;
using DG.Tweening;

public class CubeFlowerController : MonoBehaviour {

	public GameObject allCoins;

	// Game Manager
	GameManagerBuildBox gameManagerScript;
	GameScorer gameScorerScript;
	ObstaclePoolManager poolManagerScript;

	GameManagerBuildBox.Obstacles obstacleIndex;

	private List<GameObject> spikes = new List<GameObject>();
    private List<GameObject> coins = new List<GameObject>();

    public float coinScale = 0.3f;
	public float spikeScale = 0.5f;



	// Use this for initialization
	void Start () {
	
		GameObject gameManager = GameObject.FindGameObjectWithTag("GameManager");
		gameManagerScript = gameManager.GetComponent<GameManagerBuildBox>();
	

		GameObject gameScorer = GameObject.FindGameObjectWithTag ("GameScorer");
		gameScorerScript = gameScorer.GetComponent<GameScorer> ();
		setPoolManager ();

    }

	private void Awake()
	{
		// Runs in Awake, so both lists exist before this object's Start. The spikes are gathered
		// first, and pickAllSpikes also gives each spike its starting fan angle.
		pickAllSpikes ();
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

	GameManagerBuildBox getGameManager()
	{
		if (gameManagerScript == null) {
			GameObject gameManager = GameObject.FindGameObjectWithTag ("GameManager");
			gameManagerScript = gameManager.GetComponent<GameManagerBuildBox>();
			GameObject gameScorer = GameObject.FindGameObjectWithTag ("GameScorer");
			gameScorerScript = gameScorer.GetComponent<GameScorer> ();
		}
		return gameManagerScript;
	}


	//==========================================
	// ================= Place Cubes =====================
	private void pickAllSpikes()
	{
        spikes = new List<GameObject>();
		uint index = 0;
		foreach(Transform child in transform)
		{
            spikes.Add(child.gameObject);
			// Fans the spikes around the Z axis in 25.5 degree steps: child 0 sits at 0, child 1
			// at 25.5 and child 4 at 102. OnTriggerEnter later tweens each spike back to this same
			// angle.
			child.gameObject.transform.localRotation = Quaternion.Euler(0, 0, index * 25.5f);
			index++;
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

    private void hideAllCoins()
    {
        // The loop runs over coins but also reads spikes[i], so there must be at least as many
        // spikes as coins. Each coin is parked inactive, at zero scale, on a copy of its paired
        // spike's local position.
        for (var i = 0; i < coins.Count; i++)
        {
            GameObject spike = spikes[i];
            GameObject coin = coins[i];
            
            coin.SetActive(false);

            coin.transform.localPosition = spike.transform.localPosition;
            coin.transform.localScale = new Vector3(0, 0, 0);

        }


    }


    void setCoins()
    {
        // Makes sure gameManagerScript is set before Coin_Probability is read below, in case this
        // runs before Start.
        getGameManager();

        for (var i = 0; i < spikes.Count; i++)
        {

            GameObject spike = spikes[i];

            if (spike.activeSelf == false)
            {
                //set Obstacle With probabilities

                int ranomProb = Random.Range(0, 100);

                // Integer Random.Range excludes its upper bound, so ranomProb runs from 0 to 99
                // and Coin_Probability acts as a percentage: with 30, the values 0 to 29 pass, a
                // 30% chance. Only slots whose spike is inactive can get a coin.
                if (ranomProb < gameManagerScript.Coin_Probability)
                {
                    GameObject coin = coins[i];

                    coin.SetActive(true);

                }
            }


        }

    }

    private void setCoinAtSpike(GameObject spike)
    {

        // Takes a pooled coin and puts it in the spike's slot. It ends up under the spike's parent
        // with the spike's local position and local rotation.
        GameObject coin = poolManagerScript.getObstacle((int)GameManagerBuildBox.Obstacles.Coin);
        coin.transform.position = spike.transform.position;
        coin.transform.parent = spike.transform.parent;
        coin.transform.localPosition = spike.transform.localPosition;
        coin.transform.localRotation = spike.transform.localRotation;
    }


	public void setSpikes(GameManagerBuildBox.Obstacles index)
	{
		obstacleIndex = index;

        // The order matters: coins are reset first, then all spikes are shown at zero scale, then
        // a block of them is hidden, and finally their angles are aligned.
        hideAllCoins();

        showAllSpkies();

        // Integer Random.Range excludes the maximum, so objectCount is 10 or 11.
        int objectCount = Random.Range(10, 12);
        hideLastCubes(objectCount);

        setFlowerPlaces();

    }

	private void setFlowerPlaces()
	{
		int random0_8 = 0;
		if (random0_8 == 2) {
			random0_8 = 5;
		}

		// random0_8 stays 0, so every spike copies spike 0's current local rotation. This stacks
		// the spikes into one closed position that OnTriggerEnter later fans out.
		GameObject spike = spikes [random0_8];

		for (int i = 0; i < spikes.Count; i++) {

			GameObject s = spikes [i];

			s.transform.localRotation = spike.transform.localRotation;
		}


	}

	public void hideLastCubes(int number)
	{
		List<int> places = new List<int>();

		// ================= Add cubes from Right to Left =========
		int spikesRemaining = spikes.Count -1;
		// Chooses which end of the ring to clear. A result of 1 picks indices 1 to number; 0 picks
		// number indices counting down from the last. With 14 spikes and number 10, that is 1 to
		// 10, or 13 down to 4. Branch 1 needs more than number spikes.
		int randomUpDown = Random.Range(0,2);

		if (randomUpDown == 1) {
			for (int i = 1; i <= number; i++) {
				places.Add (i);
			}
		} else {
			for (int i = 0; i < number; i++) {
				places.Add (spikesRemaining);
				spikesRemaining--;
			}
			}
		// ==========================================

		InactiveSpikePlaces (places);



	}

	public void hideAllSpkies()
	{
        for (var i = 0; i < spikes.Count; i++)
        {
            GameObject spike = spikes[i];
            spike.SetActive(false);
            spike.transform.localScale = new Vector3(0, 0, 0);

        }

	}

	public void showAllSpkies()
	{
        for (var i = 0; i < spikes.Count; i++)
        {
            GameObject spike = spikes[i];
            spike.SetActive(true);
            // Spikes are switched on at zero scale, so they are present but invisible until
            // OnTriggerEnter sets their scale to 1.
            spike.transform.localScale = new Vector3(0, 0, 0);

        }


    }



	public void activeSpikePlaces(List <int> places)
	{

		for (var i = 0; i < places.Count; i++)
		{
            GameObject spike = spikes[places[i]];
			spike.SetActive(true);

		}

	}

	public void InactiveSpikePlaces(List <int> places)
	{

		for (var i = 0; i < places.Count; i++)
		{
            // The indices are not checked; any value outside 0 to spikes.Count - 1 makes the list
            // indexer throw.
            GameObject spike = spikes[places[i]];
			spike.SetActive(false);

		}

	}




	void OnTriggerEnter(Collider other)
	{

		// gameManagerScript and gameScorerScript are assigned in Start, so the trigger handlers
		// depend on Start having run.
		if (gameManagerScript.gameState != GameManagerBuildBox.GameState.GAME_OVER )
		{


			// Entry reacts only once the score is above zero; the exit handler below has no score
			// check.
			if (gameScorerScript.score > 0 && other.gameObject.tag == "PlayerFront")
			{


				// Integer Random.Range gives 70 to 149. That value is multiplied by whatever
				// randomDirection returns, and the product turns the whole ring about Z.
				float randomAngel = Random.Range(70, 150) * gameManagerScript.randomDirection();

				transform.localRotation =Quaternion.Euler(0, 0, randomAngel);

				for (var i = 0; i < spikes.Count; i++) {

					// ================= Close And Open With Tweem =============

					GameObject spike = spikes [i];


                    // coins[i] is read for every spike index, so coins must hold at least as many
                    // entries as spikes.
                    GameObject coin = coins[i];



                    if (spike.activeSelf) {



						// Active spikes appear at full size at once, then DOTween turns each one
						// over 0.4 seconds from the shared angle to its i * 25.5 fan position.
						spike.transform.localScale = new Vector3 (1, 1, 1);

						Vector3 angel = new Vector3 (0, 0, i * 25.5f);

						spike.transform.DOLocalRotate (angel,0.4f);

					} else if (coin.activeSelf) {



                        // A coin shows only in a slot without an active spike. With coinScale 0.3
                        // it grows over 0.6 seconds to (0.3, 0.3, 0.6).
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


			// Leaving stops this object's AnimationScript, which must be present, and plays the
			// tick sound. It then closes the ring: spikes snap to zero scale while coins shrink
			// over 0.6 seconds.
			if (other.gameObject.tag == "PlayerCenter")
			{




				(this.GetComponent ("AnimationScript") as AnimationScript).isAnimated = false;

				SoundManager.Instance.PlaySound(SoundManager.Instance.soundTick,true,1.0f);


				for (var i = 0; i < spikes.Count; i++) {

					// ================= Close And Open With Tweem =============

					GameObject spike = spikes [i];

                    GameObject coin = coins[i];




                    if (spike.activeSelf) {
						spike.transform.localScale = new Vector3 (0, 0, 0);



					} else if (coin.activeSelf) {

                        iTween.ScaleTo(coin, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.6f));
                    }



				}


			}
		}

	}



}
