using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// Lays out spikes and coins on one ring, then grows them when the player's front enters and
/// shrinks them when the player's centre leaves.
/// </summary>
public class SpikesController : MonoBehaviour
{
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

	public GameObject allCoins;

	public SpikeType spikeType;

	private GameManagerBuildBox gameManagerScript;

	private GameScorer gameScorerScript;

	private ObstaclePoolManager poolManagerScript;

	private List<GameObject> spikes = new List<GameObject>();

	private List<GameObject> coins = new List<GameObject>();

	private GameManagerBuildBox.Obstacles obstacleIndex;

	private GameManagerBuildBox.ObstaclesState movingState;

	private void Start()
	{
		GameObject gameObject = GameObject.FindGameObjectWithTag("GameManager");
		gameManagerScript = gameObject.GetComponent<GameManagerBuildBox>();
		GameObject gameObject2 = GameObject.FindGameObjectWithTag("GameScorer");
		gameScorerScript = gameObject2.GetComponent<GameScorer>();
		setPoolManager();
	}

	/// <summary>
	/// Awake fills the spike and coin lists before any Start runs, so setSpikes can be called on
	/// this ring before its own Start; the manager lookups in setCoins are lazy for the same
	/// reason.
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
			GameObject gameObject = GameObject.FindGameObjectWithTag("PoolManager");
			poolManagerScript = gameObject.GetComponent<ObstaclePoolManager>();
		}
	}

	private GameManagerBuildBox getGameManager()
	{
		if (gameManagerScript == null)
		{
			GameObject gameObject = GameObject.FindGameObjectWithTag("GameManager");
			gameManagerScript = gameObject.GetComponent<GameManagerBuildBox>();
			GameObject gameObject2 = GameObject.FindGameObjectWithTag("GameScorer");
			gameScorerScript = gameObject2.GetComponent<GameScorer>();
		}
		return gameManagerScript;
	}

	private void pickAllSpikes()
	{
		spikes = new List<GameObject>();
		// Every direct child counts as a spike, in hierarchy order, so index 0 is the first child.
		foreach (Transform item in base.transform)
		{
			spikes.Add(item.gameObject);
		}
	}

	private void pickAllCoins()
	{
		coins = new List<GameObject>();
		int num = 0;
		// Coin k is turned k * 25.5 degrees about z, e.g. the fifth coin (k = 4) sits at 102
		// degrees.
		foreach (Transform item in allCoins.transform)
		{
			coins.Add(item.gameObject);
			item.gameObject.transform.localRotation = Quaternion.Euler(0f, 0f, num * 25.5f);
			num++;
		}
	}

	private void hideAllCoins()
	{
		for (int i = 0; i < coins.Count; i++)
		{
			GameObject gameObject = spikes[i];
			GameObject gameObject2 = coins[i];
			gameObject2.SetActive(false);
			gameObject2.transform.GetChild(0).transform.localScale = new Vector3(0f, 0f, 0f);
		}
	}

	private void setCoins()
	{
		getGameManager();
		bool flag = gameManagerScript.isCurrencyOn();
		if (!flag)
		{
			return;
		}
		// The integer Random.Range excludes its upper bound, so with 16 spikes the coin index is
		// drawn from 5 to 10.
		int count = spikes.Count;
		count -= 5;
		int num2 = 1;
		if (gameManagerScript.gameMode == GameManagerBuildBox.GameMode.BONUS)
		{
			num2 = 3;
		}
		// Draws can repeat, so a BONUS ring may show fewer than three distinct coins.
		for (int i = 0; i < num2; i++)
		{
			int index = UnityEngine.Random.Range(5, count);
			GameObject gameObject = coins[index];
			gameObject.SetActive(true);
		}
	}

	private void setCoinAtSpike(GameObject spike)
	{
		GameObject obstacle = poolManagerScript.getObstacle(0);
		obstacle.transform.position = spike.transform.position;
		obstacle.transform.parent = spike.transform.parent;
		obstacle.transform.localPosition = spike.transform.localPosition;
		obstacle.transform.localRotation = spike.transform.localRotation;
	}

	/// <summary>
	/// These checks depend on the declared order of Obstacles; any value outside the listed ranges
	/// becomes Coin.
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

	private int getSpikeAlternateNumber(GameManagerBuildBox.Obstacles obstacleIndex)
	{
		switch (obstacleIndex)
		{
		case GameManagerBuildBox.Obstacles.Spike_Alternate_2:
			return 2;
		case GameManagerBuildBox.Obstacles.Spike_Alternate_7:
			return 7;
		default:
			// Obstacles between Spike_Alternate_2 and Spike_Alternate_7 fall through to runs of 6.
			return 6;
		}
	}

	private int getSpikeRandomGapNumber(GameManagerBuildBox.Obstacles obstacleIndex)
	{
		if (obstacleIndex == GameManagerBuildBox.Obstacles.Spike_RandomGap_11)
		{
			return 11;
		}
		return 6;
	}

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

	public void setSpikesWithMovingState(GameManagerBuildBox.Obstacles index, GameManagerBuildBox.ObstaclesState moveState)
	{
		obstacleIndex = index;
		movingState = moveState;
		// Coins are cleared first because setCoins at the end only turns coins on.
		hideAllCoins();
		spikeType = getSpikeType(index);
		switch (spikeType)
		{
		case SpikeType.Alternate:
			// showAlternate and showFront only switch spikes on, so every spike is hidden before
			// they run.
			hideAllSpkies();
			showAlternate(index);
			break;
		case SpikeType.RandomGap:
			// Random gaps work the other way: all spikes are shown, then the chosen ones are
			// switched off.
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
			// The integer Random.Range makes this 4, 5 or 6 spikes taken off the end of the ring.
			int number = UnityEngine.Random.Range(4, 7);
			hideLastCubes(number);
			break;
		}
		case SpikeType.Single:
		{
			List<int> list = new List<int>();
			list.Add(0);
			hideAllSpkies();
			activeSpikePlaces(list);
			break;
		}
		case SpikeType.Coin:
			hideAllSpkies();
			break;
		}
		setCoins();
	}

	public void setSpikes(GameManagerBuildBox.Obstacles index)
	{
		getGameManager();
		movingState = gameManagerScript.getObstacleMovingState();
		setSpikesWithMovingState(index, movingState);
	}

	private void setFlowerPlaces()
	{
		GameObject gameObject = spikes[0];
		for (int i = 1; i < 6; i++)
		{
			GameObject gameObject2 = spikes[i];
			gameObject2.transform.localPosition = gameObject.transform.position;
		}
	}

	/// <summary>
	/// Switches off the last number spikes, e.g. 3 on a 16-spike ring turns off 15, 14 and 13;
	/// number must not exceed spikes.Count.
	/// </summary>
	public void hideLastCubes(int number)
	{
		List<int> list = new List<int>();
		int num = spikes.Count - 1;
		for (int i = 0; i < number; i++)
		{
			list.Add(num);
			num--;
		}
		InactiveSpikePlaces(list);
	}

	public void hideAllSpkies()
	{
		for (int i = 0; i < spikes.Count; i++)
		{
			GameObject gameObject = spikes[i];
			gameObject.SetActive(false);
			// Spikes are left at zero scale so OnTriggerEnter can grow them in.
			gameObject.transform.localScale = new Vector3(0f, 0f, 0f);
		}
	}

	public void showAllSpkies()
	{
		for (int i = 0; i < spikes.Count; i++)
		{
			GameObject gameObject = spikes[i];
			gameObject.SetActive(true);
			gameObject.transform.localScale = new Vector3(0f, 0f, 0f);
		}
	}

	public void showAlternate(GameManagerBuildBox.Obstacles index)
	{
		int num = getSpikeAlternateNumber(index);
		// Runs of num shown spikes alternate with num hidden ones; for num = 2, indices 0,1 show,
		// 2,3 hide, 4,5 show.
		int num2 = num * 2;
		for (int i = 0; i < spikes.Count; i++)
		{
			GameObject gameObject = spikes[i];
			if (i % num2 < num)
			{
				gameObject.SetActive(true);
			}
		}
	}

	public void showRandomGaps(GameManagerBuildBox.Obstacles index)
	{
		List<int> list = new List<int>();
		List<int> list2 = new List<int>();
		if (gameManagerScript == null)
		{
			GameObject gameObject = GameObject.FindGameObjectWithTag("GameManager");
			gameManagerScript = gameObject.GetComponent<GameManagerBuildBox>();
		}
		list2 = getRandomGapArray();
		InactiveSpikePlaces(list2);
	}

	/// <summary>
	/// Each entry lists spike indices to turn off; the highest index used is 15, so the ring needs
	/// at least 16 spikes.
	/// </summary>
	private List<int> getRandomGapArray()
	{
		List<int> result = new List<int>();
		string[] array = new string[29]
		{
			"0,1,3,4,5,6,8,9,13,14,15", "1,2,4,5,7,8,10,11,12,13,15", "1,3,4,5,8,9,10,11,12,13,15", "0,1,2,4,5,6,7,11,12,13,15", "0,1,2,3,4,7,8,10,11,13,14", "0,2,3,4,5,6,8,9,12,13,15", "0,1,2,5,6,8,9,10,11,13,14", "0,1,3,4,8,9,10,11,12,14,15", "0,1,2,4,5,6,7,8,12,13,15", "1,3,6,7,8,9,11,12,13,14,15",
			"0,2,3,4,6,7,9,10,11,14,15", "0,2,3,4,6,7,8,10,11,12,14", "0,1,2,3,6,7,9,10,11,13,14", "2,3,4,5,6,7,11,12,13,14,15", "1,2,3,5,6,7,9,10,12,13,15", "1,2,3,5,6,7,8,9,11,12,15", "0,2,4,5,6,7,10,11,12,13,15", "0,1,2,3,6,7,9,10,11,12,13", "2,3,4,6,7,9,10,11,14,15", "2,4,5,7,8,10,11,12,13,14",
			"1,2,4,5,6,7,10,11,14,15", "0,2,3,4,5,6,8,9,13,14", "1,2,4,5,6,7,11,12,14,15", "0,1,3,4,7,8,9,13,14,15", "1,2,3,4,6,7,8,12,13,14", "0,2,3,4,7,8,9,12,13,14", "0,2,3,4,5,7,8,9,10,12,13,14", "0,1,2,4,5,6,9,10,11,12,13,15", "0,1,3,4,5,6,8,9,11,12,13,14"
		};
		if (gameManagerScript == null)
		{
			GameObject gameObject = GameObject.FindGameObjectWithTag("GameManager");
			gameManagerScript = gameObject.GetComponent<GameManagerBuildBox>();
		}
		int num = UnityEngine.Random.Range(0, array.Length);
		result = stringToInt(array[num]);
		return result;
	}

	private List<int> stringToInt(string stringsval)
	{
		List<int> list = new List<int>();
		string[] array = stringsval.Split(',');
		for (int i = 0; i < array.Length; i++)
		{
			// int.Parse throws on any entry that is not a plain integer.
			int item = int.Parse(array[i]);
			list.Add(item);
		}
		return list;
	}

	public void showFront(GameManagerBuildBox.Obstacles index)
	{
		List<int> list = new List<int>();
		int num = getSpikeFrontsNumber(index);
		int num2 = 0;
		// Each front spike is paired with the one half a ring away, e.g. 16 spikes and 3 fronts
		// give pairs (0,8), (1,9), (2,10).
		for (int i = 0; i < num; i++)
		{
			int item = num2 + i;
			int num3 = item + spikes.Count / 2;
			if (item > spikes.Count / 2)
			{
				num3 = item - spikes.Count / 2;
			}
			list.Add(item);
			list.Add(num3);
		}
		activeSpikePlaces(list);
	}

	public void activeSpikePlaces(List<int> places)
	{
		for (int i = 0; i < places.Count; i++)
		{
			GameObject gameObject = spikes[places[i]];
			gameObject.SetActive(true);
		}
	}

	public void InactiveSpikePlaces(List<int> places)
	{
		for (int i = 0; i < places.Count; i++)
		{
			GameObject gameObject = spikes[places[i]];
			gameObject.SetActive(false);
		}
	}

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
	/// Integer Random.Range excludes its maximum, so Range(100, 150) gives 100 to 149. Stationary
	/// and unlisted obstacles return 0.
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

	private void checkMovingState()
	{
		float previousObstacleAngle = gameManagerScript.previousObstacleAngle;
		float obstacleAngle = gameManagerScript.getObstacleAngle(obstacleIndex);
		// Stops any yoyo tween from the previous use of this ring so it does not override the new
		// rotation.
		base.transform.parent.transform.DOKill();
		float num = 0f;
		if (obstacleIndex == GameManagerBuildBox.Obstacles.Spike_Sequential)
		{
			// Sequential rings never move, whatever state was passed in.
			movingState = GameManagerBuildBox.ObstaclesState.Stationary;
		}
		if (movingState != GameManagerBuildBox.ObstaclesState.Stationary)
		{
			float rotationAngel = getRotationAngel();
			float num2 = gameManagerScript.randomDirection();
			num = rotationAngel * num2;
		}
		switch (movingState)
		{
		case GameManagerBuildBox.ObstaclesState.Stationary:
			base.transform.localRotation = Quaternion.Euler(0f, 0f, obstacleAngle);
			break;
		case GameManagerBuildBox.ObstaclesState.Move_Continous:
		{
			// Continuous spin is handed to AnimationScript; OnTriggerExit stops it.
			GetComponent<AnimationScript>().rotationAngle.z = num;
			GetComponent<AnimationScript>().isAnimated = true;
			break;
		}
		case GameManagerBuildBox.ObstaclesState.Move_OneTime:
		{
			// Starts from the previous obstacle's angle and turns to num over 0.5 s after a 0.2 s
			// delay.
			base.transform.localRotation = Quaternion.Euler(0f, 0f, previousObstacleAngle);
			float to2 = num;
			Vector3 endValue2 = new Vector3(0f, 0f, to2);
			base.transform.DOLocalRotate(endValue2, 0.5f).SetDelay(0.2f);
			break;
		}
		case GameManagerBuildBox.ObstaclesState.Move_Yoyo:
		{
			float rotationYoyoTime = getRotationYoyoTime();
			float num2 = gameManagerScript.randomDirection();
			// The direction is randomised a second time here, and this yoyo rotates the parent
			// rather than this transform.
			float num3 = num = num * num2;
			// The parent swings between obstacleAngle - num and obstacleAngle + num; e.g. 90 and
			// 40 swing it between 50 and 130 degrees, with 8 yoyo loops making four round trips.
			float z = num3 * -1f + obstacleAngle;
			base.transform.parent.transform.localRotation = Quaternion.Euler(0f, 0f, z);
			float to = num + obstacleAngle;
			Vector3 endValue = new Vector3(0f, 0f, to);
			base.transform.parent.transform.DOLocalRotate(endValue, rotationYoyoTime).SetLoops(8, LoopType.Yoyo)
				.SetEase(Ease.Linear);
			break;
		}
		}
	}

	private void OnTriggerEnter(Collider other)
	{
		// Nothing grows while the score is still zero.
		if (gameManagerScript.gameState != GameManagerBuildBox.GameState.GAME_OVER && gameScorerScript.score > 0 && other.gameObject.tag == "PlayerFront")
		{
			Color obstacleColor = gameManagerScript.getObstacleColor();
			checkMovingState();
			gameManagerScript.showPowerUp(base.transform.position);
			for (int i = 0; i < spikes.Count; i++)
			{
				GameObject gameObject = spikes[i];
				// coins is read with the spike index, so there must be at least as many coins as
				// spikes.
				GameObject gameObject2 = coins[i];
				if (gameObject.activeSelf)
				{
					// Each active spike grows over 0.6 s to spikeScale wide, 60 high and 100 deep,
					// and takes the current obstacle colour.
					iTween.ScaleTo(gameObject, iTween.Hash("x", spikeScale, "y", 60, "z", 100, "time", 0.6f));
					gameObject.GetComponent<MeshRenderer>().material.color = obstacleColor;
					gameObject.GetComponent<Enemy>().obstacleColor = obstacleColor;
				}
				if (gameObject2.activeSelf)
				{
					GameObject gameObject3 = gameObject2.transform.GetChild(0).gameObject;
					iTween.ScaleTo(gameObject3, iTween.Hash("x", coinScale, "y", coinScale, "z", coinScale, "time", 0.6f));
				}
			}
		}
	}

	private void OnTriggerExit(Collider other)
	{
		if (gameManagerScript.gameState != GameManagerBuildBox.GameState.GAME_OVER && other.gameObject.tag == "PlayerCenter")
		{
			GetComponent<AnimationScript>().isAnimated = false;
			SoundManager.Instance.PlaySound(SoundManager.Instance.soundTick, true, 1f);
			bool flag = false;
			for (int i = 0; i < spikes.Count; i++)
			{
				GameObject gameObject = spikes[i];
				GameObject gameObject2 = coins[i];
				if (gameObject.activeSelf)
				{
					// The scale is read before the shrink tween starts, so the fast score counts
					// only rings whose spikes had begun to grow.
					if (gameObject.transform.localScale.x > 0f)
					{
						flag = true;
					}
					iTween.ScaleTo(gameObject, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.6f));
				}
				if (gameObject2.activeSelf)
				{
					GameObject gameObject3 = gameObject2.transform.GetChild(0).gameObject;
					iTween.ScaleTo(gameObject3, iTween.Hash("x", 0, "y", 0, "z", 0, "time", 0.6f));
				}
			}
			if (flag)
			{
				gameManagerScript.incrementFastScore();
			}
		}
	}
}
