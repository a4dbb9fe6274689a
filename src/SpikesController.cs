/*
 * Configures one ring of spike children and a matching ring of coin children for an obstacle. A
 * caller passes an Obstacles value to setSpikes or setSpikesWithMovingState, which maps it to a
 * SpikeType, chooses which spikes are active through show/hide helpers that index the spikes list,
 * and then may activate random coins. Active spikes stay at zero scale until the player's front
 * collider enters the trigger. At that point the rotation motion is started from the stored
 * obstacleIndex and movingState, and the active spikes and coins grow; leaving the trigger shrinks
 * them again and may add fast score. Child lists are filled in Awake, so they exist before any
 * configuration call, while manager lookups happen in Start or lazily.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class SpikesController : MonoBehaviour
{
	/// <summary>
	/// Layout families; getSpikeType maps contiguous ranges of GameManagerBuildBox.Obstacles onto
	/// these, with Coin as the fallback.
	/// </summary>
	public enum SpikeType
	{
		Alternate,
		RandomGap,
		Front,
		Sequential,
		Single,
		Coin
	}

	public int min_Alternate = 2;

	public int max_Alternate = 3;

	public int min_RandomGap = 2;

	public int max_RandomGap = 4;

	public int min_Front = 1;

	public int max_Front = 3;

	public float coinScale = 0.3f;

	public float spikeScale = 0.5f;

	/// <summary>
	/// Parent whose children become coins; Awake reads it, so it must be assigned. The trigger
	/// handlers index coins with the spike index, so it needs at least as many children as this
	/// object has spikes.
	/// </summary>
	public GameObject allCoins;

	public SpikeType spikeType;

	private GameManagerBuildBox gameManagerScript;

	private GameScorer gameScorerScript;

	private ObstaclePoolManager poolManagerScript;

	private List<GameObject> spikes = new List<GameObject>();

	private List<GameObject> coins = new List<GameObject>();

	/// <summary>
	/// Last configured obstacle and motion, read later by the rotation lookups and by
	/// checkMovingState when the player enters.
	/// </summary>
	private GameManagerBuildBox.Obstacles obstacleIndex;

	private GameManagerBuildBox.ObstaclesState movingState;

	/// <summary>
	/// setSpikes may run before Start, which is why getGameManager repeats this lookup lazily.
	/// </summary>
	private void Start()
	{
		gameManagerScript = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManagerBuildBox>();
		gameScorerScript = GameObject.FindGameObjectWithTag("GameScorer").GetComponent<GameScorer>();
		setPoolManager();
	}

	/// <summary>
	/// Collects children here so the lists are ready before any setSpikes call or Start.
	/// </summary>
	private void Awake()
	{
		pickAllSpikes();
		pickAllCoins();
	}

	private void Update()
	{
	}

	private void setPoolManager()
	{
		if (poolManagerScript == null)
		{
			poolManagerScript = GameObject.FindGameObjectWithTag("PoolManager").GetComponent<ObstaclePoolManager>();
		}
	}

	/// <summary>
	/// Fills both manager references on first use; callers ignore the return value and read the
	/// field.
	/// </summary>
	private GameManagerBuildBox getGameManager()
	{
		if (gameManagerScript == null)
		{
			gameManagerScript = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManagerBuildBox>();
			gameScorerScript = GameObject.FindGameObjectWithTag("GameScorer").GetComponent<GameScorer>();
		}
		return gameManagerScript;
	}

	/// <summary>
	/// Every direct child counts as a spike, in hierarchy order, so list index is the spike's
	/// position around the ring that the layout patterns refer to.
	/// </summary>
	private void pickAllSpikes()
	{
		spikes = new List<GameObject>();
		foreach (Transform item in transform)
		{
			spikes.Add(item.gameObject);
		}
	}

	private void pickAllCoins()
	{
		coins = new List<GameObject>();
		int coinIndex = 0;
		foreach (Transform item in allCoins.transform)
		{
			coins.Add(item.gameObject);
			// Each coin is turned 25.5 degrees further than the last around z, e.g. the coin at
			// index 2 sits at 51 degrees.
			item.localRotation = Quaternion.Euler(0f, 0f, coinIndex * 25.5f);
			coinIndex++;
		}
	}

	/// <summary>
	/// Deactivates every coin and zeroes its first child's scale, which is the mesh that
	/// OnTriggerEnter later grows.
	/// </summary>
	private void hideAllCoins()
	{
		for (int i = 0; i < coins.Count; i++)
		{
			GameObject spike = spikes[i];
			GameObject coin = coins[i];
			coin.SetActive(false);
			coin.transform.GetChild(0).localScale = new Vector3(0f, 0f, 0f);
		}
	}

	/// <summary>
	/// Does nothing unless currency is on; otherwise it activates one random coin, or makes three
	/// draws in BONUS mode.
	/// </summary>
	private void setCoins()
	{
		getGameManager();
		bool isCurrencyOn = gameManagerScript.isCurrencyOn();
		if (!isCurrencyOn)
		{
			return;
		}
		int count = spikes.Count;
		count -= 5;
		int coinCount = 1;
		if (gameManagerScript.gameMode == GameManagerBuildBox.GameMode.BONUS)
		{
			coinCount = 3;
		}
		for (int i = 0; i < coinCount; i++)
		{
			// The int overload excludes its upper bound, so with 16 spikes count is 11 and index
			// falls in 5..10. Draws may repeat, so BONUS can show fewer than three distinct coins.
			int index = UnityEngine.Random.Range(5, count);
			GameObject coin = coins[index];
			coin.SetActive(true);
		}
	}

	/// <summary>
	/// Takes a Coin obstacle from the pool and copies the spike's parent and local pose onto it;
	/// poolManagerScript is only set in Start, so Start must have run first.
	/// </summary>
	private void setCoinAtSpike(GameObject spike)
	{
		GameObject obstacle = poolManagerScript.getObstacle((int)GameManagerBuildBox.Obstacles.Coin);
		obstacle.transform.position = spike.transform.position;
		obstacle.transform.parent = spike.transform.parent;
		obstacle.transform.localPosition = spike.transform.localPosition;
		obstacle.transform.localRotation = spike.transform.localRotation;
	}

	/// <summary>
	/// Relies on the declaration order of Obstacles: each test is a range ending inclusively at a
	/// named member, and anything outside these ranges becomes Coin.
	/// </summary>
	private SpikeType getSpikeType(GameManagerBuildBox.Obstacles obstacleIndex)
	{
		if (obstacleIndex >= GameManagerBuildBox.Obstacles.Spike_Alternate_2 && obstacleIndex <= GameManagerBuildBox.Obstacles.Spike_Alternate_7)
		{
			return SpikeType.Alternate;
		}
		if (obstacleIndex > GameManagerBuildBox.Obstacles.Spike_Alternate_7 && obstacleIndex <= GameManagerBuildBox.Obstacles.Spike_RandomGap_11)
		{
			return SpikeType.RandomGap;
		}
		if (obstacleIndex >= GameManagerBuildBox.Obstacles.Spike_Front_1 && obstacleIndex <= GameManagerBuildBox.Obstacles.Spike_Front_5)
		{
			return SpikeType.Front;
		}
		if (obstacleIndex > GameManagerBuildBox.Obstacles.Spike_Front_5 && obstacleIndex <= GameManagerBuildBox.Obstacles.Spike_Sequential)
		{
			return SpikeType.Sequential;
		}
		if (obstacleIndex > GameManagerBuildBox.Obstacles.Spike_Sequential && obstacleIndex <= GameManagerBuildBox.Obstacles.Cube_Single_Moving)
		{
			return SpikeType.Single;
		}
		return SpikeType.Coin;
	}

	/// <summary>
	/// Run length for showAlternate: 2 or 7 for the named members, 6 for any other value.
	/// </summary>
	private int getSpikeAlternateNumber(GameManagerBuildBox.Obstacles obstacleIndex)
	{
		switch (obstacleIndex)
		{
		case GameManagerBuildBox.Obstacles.Spike_Alternate_2:
			return 2;
		case GameManagerBuildBox.Obstacles.Spike_Alternate_7:
			return 7;
		default:
			return 6;
		}
	}

	/// <summary>
	/// Returns 11 for Spike_RandomGap_11 and 6 for any other value.
	/// </summary>
	private int getSpikeRandomGapNumber(GameManagerBuildBox.Obstacles obstacleIndex)
	{
		if (obstacleIndex == GameManagerBuildBox.Obstacles.Spike_RandomGap_11)
		{
			return 11;
		}
		return 6;
	}

	/// <summary>
	/// Number of front/opposite pairs showFront activates: 1 to 5 for the named members, 6 for
	/// anything else.
	/// </summary>
	private int getSpikeFrontsNumber(GameManagerBuildBox.Obstacles obstacleIndex)
	{
		switch (obstacleIndex)
		{
		case GameManagerBuildBox.Obstacles.Spike_Front_1:
			return 1;
		case GameManagerBuildBox.Obstacles.Spike_Front_2:
			return 2;
		case GameManagerBuildBox.Obstacles.Spike_Front_3:
			return 3;
		case GameManagerBuildBox.Obstacles.Spike_Front_4:
			return 4;
		case GameManagerBuildBox.Obstacles.Spike_Front_5:
			return 5;
		default:
			return 6;
		}
	}

	/// <summary>
	/// Stores index and moveState for checkMovingState, hides coins, lays out spikes by type, then
	/// picks coins. Every branch passes through hideAllSpkies or showAllSpkies, so all spikes start
	/// at zero scale until OnTriggerEnter grows the active ones.
	/// </summary>
	public void setSpikesWithMovingState(GameManagerBuildBox.Obstacles index, GameManagerBuildBox.ObstaclesState moveState)
	{
		obstacleIndex = index;
		movingState = moveState;
		hideAllCoins();
		spikeType = getSpikeType(index);
		switch (spikeType)
		{
		case SpikeType.Alternate:
			hideAllSpkies();
			showAlternate(index);
			break;
		case SpikeType.RandomGap:
			showAllSpkies();
			showRandomGaps(index);
			break;
		case SpikeType.Front:
			hideAllSpkies();
			showFront(index);
			break;
		case SpikeType.Sequential:
		{
			showAllSpkies();
			// Hides 4, 5 or 6 trailing spikes, since the upper bound is excluded.
			int number = UnityEngine.Random.Range(4, 7);
			hideLastCubes(number);
			break;
		}
		case SpikeType.Single:
		{
			// Only spike 0 is shown.
			List<int> places = new List<int>();
			places.Add(0);
			hideAllSpkies();
			activeSpikePlaces(places);
			break;
		}
		case SpikeType.Coin:
			hideAllSpkies();
			break;
		}
		setCoins();
	}

	/// <summary>
	/// Takes the moving state from the game manager, then behaves like setSpikesWithMovingState.
	/// </summary>
	public void setSpikes(GameManagerBuildBox.Obstacles index)
	{
		getGameManager();
		movingState = gameManagerScript.getObstacleMovingState();
		setSpikesWithMovingState(index, movingState);
	}

	private void setFlowerPlaces()
	{
		GameObject firstSpike = spikes[0];
		for (int i = 1; i < 6; i++)
		{
			GameObject spike = spikes[i];
			spike.transform.localPosition = firstSpike.transform.position;
		}
	}

	/// <summary>
	/// Hides number spikes counted back from the end; e.g. number 4 with 16 spikes hides indices
	/// 15, 14, 13, 12. A number above spikes.Count would reach a negative index and throw.
	/// </summary>
	public void hideLastCubes(int number)
	{
		List<int> places = new List<int>();
		int spikeIndex = spikes.Count - 1;
		for (int i = 0; i < number; i++)
		{
			places.Add(spikeIndex);
			spikeIndex--;
		}
		InactiveSpikePlaces(places);
	}

	/// <summary>
	/// Deactivates every spike and zeroes its scale; callers then activate a subset.
	/// </summary>
	public void hideAllSpkies()
	{
		for (int i = 0; i < spikes.Count; i++)
		{
			GameObject spike = spikes[i];
			spike.SetActive(false);
			spike.transform.localScale = new Vector3(0f, 0f, 0f);
		}
	}

	/// <summary>
	/// Activates every spike but at zero scale, so they stay invisible until grown; callers then
	/// deactivate a subset.
	/// </summary>
	public void showAllSpkies()
	{
		for (int i = 0; i < spikes.Count; i++)
		{
			GameObject spike = spikes[i];
			spike.SetActive(true);
			spike.transform.localScale = new Vector3(0f, 0f, 0f);
		}
	}

	/// <summary>
	/// Only activates spikes; those outside the runs stay as hideAllSpkies left them.
	/// </summary>
	public void showAlternate(GameManagerBuildBox.Obstacles index)
	{
		int runLength = getSpikeAlternateNumber(index);
		// Runs of runLength shown spikes alternate with runLength hidden ones; for runLength = 2,
		// indices 0,1 show, 2,3 hide, 4,5 show.
		int period = runLength * 2;
		for (int i = 0; i < spikes.Count; i++)
		{
			GameObject spike = spikes[i];
			if (i % period < runLength)
			{
				spike.SetActive(true);
			}
		}
	}

	public void showRandomGaps(GameManagerBuildBox.Obstacles index)
	{
		List<int> gaps = new List<int>();
		if (gameManagerScript == null)
		{
			gameManagerScript = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManagerBuildBox>();
		}
		// The chosen pattern lists the spikes to deactivate.
		gaps = getRandomGapArray();
		InactiveSpikePlaces(gaps);
	}

	private List<int> getRandomGapArray()
	{
		List<int> result = new List<int>();
		// Each entry is a comma-separated list of spike indices from 0 to 15, so the spikes list
		// must hold at least 16 entries.
		string[] gapPatterns = new string[]
		{
			"0,1,3,4,5,6,8,9,13,14,15", "1,2,4,5,7,8,10,11,12,13,15", "1,3,4,5,8,9,10,11,12,13,15", "0,1,2,4,5,6,7,11,12,13,15", "0,1,2,3,4,7,8,10,11,13,14", "0,2,3,4,5,6,8,9,12,13,15", "0,1,2,5,6,8,9,10,11,13,14", "0,1,3,4,8,9,10,11,12,14,15", "0,1,2,4,5,6,7,8,12,13,15", "1,3,6,7,8,9,11,12,13,14,15",
			"0,2,3,4,6,7,9,10,11,14,15", "0,2,3,4,6,7,8,10,11,12,14", "0,1,2,3,6,7,9,10,11,13,14", "2,3,4,5,6,7,11,12,13,14,15", "1,2,3,5,6,7,9,10,12,13,15", "1,2,3,5,6,7,8,9,11,12,15", "0,2,4,5,6,7,10,11,12,13,15", "0,1,2,3,6,7,9,10,11,12,13", "2,3,4,6,7,9,10,11,14,15", "2,4,5,7,8,10,11,12,13,14",
			"1,2,4,5,6,7,10,11,14,15", "0,2,3,4,5,6,8,9,13,14", "1,2,4,5,6,7,11,12,14,15", "0,1,3,4,7,8,9,13,14,15", "1,2,3,4,6,7,8,12,13,14", "0,2,3,4,7,8,9,12,13,14", "0,2,3,4,5,7,8,9,10,12,13,14", "0,1,2,4,5,6,9,10,11,12,13,15", "0,1,3,4,5,6,8,9,11,12,13,14"
		};
		if (gameManagerScript == null)
		{
			gameManagerScript = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManagerBuildBox>();
		}
		// Picks one pattern uniformly; the int overload excludes Length, so every pattern can be
		// chosen.
		int patternIndex = UnityEngine.Random.Range(0, gapPatterns.Length);
		result = stringToInt(gapPatterns[patternIndex]);
		return result;
	}

	/// <summary>
	/// Splits on commas and parses each part; an empty or non-numeric part makes int.Parse throw.
	/// </summary>
	private List<int> stringToInt(string csv)
	{
		List<int> values = new List<int>();
		string[] parts = csv.Split(',');
		for (int i = 0; i < parts.Length; i++)
		{
			int item = int.Parse(parts[i]);
			values.Add(item);
		}
		return values;
	}

	/// <summary>
	/// Activates frontCount spikes from index 0 upward, each paired with the spike half the ring
	/// away; with 16 spikes and frontCount 3 it activates 0, 8, 1, 9, 2, 10.
	/// </summary>
	public void showFront(GameManagerBuildBox.Obstacles index)
	{
		List<int> places = new List<int>();
		int frontCount = getSpikeFrontsNumber(index);
		int firstFront = 0;
		for (int i = 0; i < frontCount; i++)
		{
			int front = firstFront + i;
			int opposite = front + spikes.Count / 2;
			// Past the midpoint, the opposite index wraps back by half the ring instead.
			if (front > spikes.Count / 2)
			{
				opposite = front - spikes.Count / 2;
			}
			places.Add(front);
			places.Add(opposite);
		}
		activeSpikePlaces(places);
	}

	/// <summary>
	/// Each index must be a valid position in spikes; a duplicate just activates the same spike
	/// again.
	/// </summary>
	public void activeSpikePlaces(List<int> places)
	{
		for (int i = 0; i < places.Count; i++)
		{
			GameObject spike = spikes[places[i]];
			spike.SetActive(true);
		}
	}

	/// <summary>
	/// Each index must be a valid position in spikes; a duplicate just deactivates the same spike
	/// again.
	/// </summary>
	public void InactiveSpikePlaces(List<int> places)
	{
		for (int i = 0; i < places.Count; i++)
		{
			GameObject spike = spikes[places[i]];
			spike.SetActive(false);
		}
	}

	/// <summary>
	/// Duration of one yoyo leg for checkMovingState; 0 for obstacles with no entry.
	/// </summary>
	public float getRotationYoyoTime()
	{
		switch (obstacleIndex)
		{
		case GameManagerBuildBox.Obstacles.Spike_Front_1:
			return 1f;
		case GameManagerBuildBox.Obstacles.Spike_Front_2:
			return 1f;
		case GameManagerBuildBox.Obstacles.Spike_Front_3:
			return 1.5f;
		case GameManagerBuildBox.Obstacles.Spike_Front_4:
			return 1.5f;
		case GameManagerBuildBox.Obstacles.Spike_Front_5:
			return 3f;
		case GameManagerBuildBox.Obstacles.Spike_Alternate_2:
			return 2.3f;
		case GameManagerBuildBox.Obstacles.Spike_Alternate_7:
			return 1f;
		case GameManagerBuildBox.Obstacles.Cube_Single_Moving:
			return 1f;
		default:
			return 0f;
		}
	}

	/// <summary>
	/// Angle magnitude for the stored obstacle and moving state. The int overload excludes its
	/// upper bound, so Move_OneTime on a front obstacle yields 100..149. Stationary, other states
	/// and unlisted obstacles fall through to 0.
	/// </summary>
	public float getRotationAngel()
	{
		switch (obstacleIndex)
		{
		case GameManagerBuildBox.Obstacles.Spike_Front_1:
			switch (movingState)
			{
			case GameManagerBuildBox.ObstaclesState.Move_Continous:
				return 50f;
			case GameManagerBuildBox.ObstaclesState.Move_OneTime:
				return UnityEngine.Random.Range(100, 150);
			case GameManagerBuildBox.ObstaclesState.Move_Yoyo:
				return UnityEngine.Random.Range(30, 60);
			}
			break;
		case GameManagerBuildBox.Obstacles.Spike_Front_2:
			switch (movingState)
			{
			case GameManagerBuildBox.ObstaclesState.Move_Continous:
				return 40f;
			case GameManagerBuildBox.ObstaclesState.Move_OneTime:
				return UnityEngine.Random.Range(100, 150);
			case GameManagerBuildBox.ObstaclesState.Move_Yoyo:
				return UnityEngine.Random.Range(30, 60);
			}
			break;
		case GameManagerBuildBox.Obstacles.Spike_Front_3:
			switch (movingState)
			{
			case GameManagerBuildBox.ObstaclesState.Move_Continous:
				return 30f;
			case GameManagerBuildBox.ObstaclesState.Move_OneTime:
				return UnityEngine.Random.Range(100, 150);
			case GameManagerBuildBox.ObstaclesState.Move_Yoyo:
				return UnityEngine.Random.Range(30, 60);
			}
			break;
		case GameManagerBuildBox.Obstacles.Spike_Front_4:
			switch (movingState)
			{
			case GameManagerBuildBox.ObstaclesState.Move_Continous:
				return 20f;
			case GameManagerBuildBox.ObstaclesState.Move_OneTime:
				return UnityEngine.Random.Range(100, 150);
			case GameManagerBuildBox.ObstaclesState.Move_Yoyo:
				return UnityEngine.Random.Range(30, 60);
			}
			break;
		case GameManagerBuildBox.Obstacles.Spike_Front_5:
			switch (movingState)
			{
			case GameManagerBuildBox.ObstaclesState.Move_Continous:
				return 10f;
			case GameManagerBuildBox.ObstaclesState.Move_OneTime:
				return UnityEngine.Random.Range(100, 150);
			case GameManagerBuildBox.ObstaclesState.Move_Yoyo:
				return UnityEngine.Random.Range(30, 60);
			}
			break;
		case GameManagerBuildBox.Obstacles.Spike_Alternate_2:
			switch (movingState)
			{
			case GameManagerBuildBox.ObstaclesState.Move_Continous:
				return 20f;
			case GameManagerBuildBox.ObstaclesState.Move_OneTime:
				return UnityEngine.Random.Range(60, 80);
			case GameManagerBuildBox.ObstaclesState.Move_Yoyo:
				return UnityEngine.Random.Range(30, 60);
			}
			break;
		case GameManagerBuildBox.Obstacles.Spike_Alternate_7:
			switch (movingState)
			{
			case GameManagerBuildBox.ObstaclesState.Move_Continous:
				return 10f;
			case GameManagerBuildBox.ObstaclesState.Move_OneTime:
				return UnityEngine.Random.Range(60, 100);
			case GameManagerBuildBox.ObstaclesState.Move_Yoyo:
				return UnityEngine.Random.Range(30, 60);
			}
			break;
		case GameManagerBuildBox.Obstacles.Cube_Single_Moving:
			switch (movingState)
			{
			case GameManagerBuildBox.ObstaclesState.Move_Continous:
				return UnityEngine.Random.Range(30, 40);
			case GameManagerBuildBox.ObstaclesState.Move_OneTime:
				return UnityEngine.Random.Range(100, 150);
			case GameManagerBuildBox.ObstaclesState.Move_Yoyo:
				return UnityEngine.Random.Range(60, 150);
			}
			break;
		}
		return 0f;
	}

	/// <summary>
	/// Starts the motion for the configured obstacle when the player arrives. DOKill on the parent
	/// first stops any earlier tween there, so a new yoyo does not run on top of an old one.
	/// </summary>
	private void checkMovingState()
	{
		float previousObstacleAngle = gameManagerScript.previousObstacleAngle;
		float obstacleAngle = gameManagerScript.getObstacleAngle(obstacleIndex);
		transform.parent.DOKill();
		float angle = 0f;
		// Sequential layouts never move, whatever state was stored; this also overwrites
		// movingState for later calls.
		if (obstacleIndex == GameManagerBuildBox.Obstacles.Spike_Sequential)
		{
			movingState = GameManagerBuildBox.ObstaclesState.Stationary;
		}
		if (movingState != GameManagerBuildBox.ObstaclesState.Stationary)
		{
			float rotationAngle = getRotationAngel();
			// randomDirection supplies the sign multiplier applied to the magnitude.
			float direction = gameManagerScript.randomDirection();
			angle = rotationAngle * direction;
		}
		switch (movingState)
		{
		case GameManagerBuildBox.ObstaclesState.Stationary:
			transform.localRotation = Quaternion.Euler(0f, 0f, obstacleAngle);
			break;
		// Continuous rotation is delegated to AnimationScript, whose isAnimated flag OnTriggerExit
		// clears.
		case GameManagerBuildBox.ObstaclesState.Move_Continous:
		{
			GetComponent<AnimationScript>().rotationAngle.z = angle;
			GetComponent<AnimationScript>().isAnimated = true;
			break;
		}
		case GameManagerBuildBox.ObstaclesState.Move_OneTime:
		{
			// Starts from the previous obstacle's angle and turns to angle over 0.5 s after a 0.2 s
			// delay.
			transform.localRotation = Quaternion.Euler(0f, 0f, previousObstacleAngle);
			Vector3 endRotation = new Vector3(0f, 0f, angle);
			transform.DOLocalRotate(endRotation, 0.5f).SetDelay(0.2f);
			break;
		}
		case GameManagerBuildBox.ObstaclesState.Move_Yoyo:
		{
			float rotationYoyoTime = getRotationYoyoTime();
			// A second direction draw is applied on top of the first one.
			float direction = gameManagerScript.randomDirection();
			angle *= direction;
			// The parent swings between obstacleAngle - angle and obstacleAngle + angle; e.g. 90
			// and 40 swing it between 50 and 130 degrees, with 8 yoyo loops making four round trips.
			float startAngle = angle * -1f + obstacleAngle;
			transform.parent.localRotation = Quaternion.Euler(0f, 0f, startAngle);
			Vector3 endRotation = new Vector3(0f, 0f, angle + obstacleAngle);
			transform.parent.DOLocalRotate(endRotation, rotationYoyoTime).SetLoops(8, LoopType.Yoyo)
				.SetEase(Ease.Linear);
			break;
		}
		}
	}

	/// <summary>
	/// Runs only while the game is not over, score is above zero and the collider is tagged
	/// PlayerFront. Colour is fetched before checkMovingState. Active spikes then grow to
	/// (spikeScale, 60, 100) and take that colour on their material and Enemy component, and active
	/// coin meshes grow uniformly to coinScale, all over 0.6 s.
	/// </summary>
	private void OnTriggerEnter(Collider other)
	{
		if (gameManagerScript.gameState != GameManagerBuildBox.GameState.GAME_OVER && gameScorerScript.score > 0 && other.gameObject.tag == "PlayerFront")
		{
			Color obstacleColor = gameManagerScript.getObstacleColor();
			checkMovingState();
			gameManagerScript.showPowerUp(transform.position);
			for (int i = 0; i < spikes.Count; i++)
			{
				GameObject spike = spikes[i];
				GameObject coin = coins[i];
				if (spike.activeSelf)
				{
					iTween.ScaleTo(spike, iTween.Hash("x", spikeScale, "y", 60, "z", 100, "time", 0.6f));
					spike.GetComponent<MeshRenderer>().material.color = obstacleColor;
					spike.GetComponent<Enemy>().obstacleColor = obstacleColor;
				}
				if (coin.activeSelf)
				{
					GameObject coinMesh = coin.transform.GetChild(0).gameObject;
					iTween.ScaleTo(coinMesh, iTween.Hash("x", coinScale, "y", coinScale, "z", coinScale, "time", 0.6f));
				}
			}
		}
	}

	/// <summary>
	/// When the PlayerCenter collider leaves, stops continuous rotation, plays the tick sound, and
	/// shrinks active spikes and coin meshes to zero over 0.6 s.
	/// </summary>
	private void OnTriggerExit(Collider other)
	{
		if (gameManagerScript.gameState != GameManagerBuildBox.GameState.GAME_OVER && other.gameObject.tag == "PlayerCenter")
		{
			GetComponent<AnimationScript>().isAnimated = false;
			SoundManager.Instance.PlaySound(SoundManager.Instance.soundTick, true, 1f);
			bool anySpikeGrown = false;
			for (int i = 0; i < spikes.Count; i++)
			{
				GameObject spike = spikes[i];
				GameObject coin = coins[i];
				if (spike.activeSelf)
				{
					// This is read before the shrink starts, so fast score is added only if some
					// active spike had grown past zero; after a skipped OnTriggerEnter at score 0,
					// none has.
					if (spike.transform.localScale.x > 0f)
					{
						anySpikeGrown = true;
					}
					iTween.ScaleTo(spike, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.6f));
				}
				if (coin.activeSelf)
				{
					GameObject coinMesh = coin.transform.GetChild(0).gameObject;
					iTween.ScaleTo(coinMesh, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.6f));
				}
			}
			if (anySpikeGrown)
			{
				gameManagerScript.incrementFastScore();
			}
		}
	}
}
