/*
 * Builds a ring of obstacle slots around this object's local z axis, shows only as many as a
 * mission category asks for, and drives their rotation, look and scoring as the player's colliders
 * pass through. Awake fills and spaces the slots and hides each slot's mesh. setCategory then
 * hides some slots and respaces the rest. OnTriggerEnter colours the visible slots, starts the
 * motion through checkMovingState and animates them in, and OnTriggerExit animates them out and
 * may add to the score.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

using System;

using Random = UnityEngine.Random;

public class MissionGenericController : MonoBehaviour
{
	public MissionCategories category;
	public GameManagerBuildBox.ObstaclesState movingState;
	public MissionDifficulty difficulty;
	public MissionDirection directionMoving;
	private GameManagerBuildBox gameManagerScript;
	/// <summary>
	/// Slot count; every spacing angle is 360 divided by it in integer maths, so 5 gives 72 degrees
	/// and 7 gives 51, leaving 3 degrees unused.
	/// </summary>
	public int numberObstacles = 5;

	public float obstacleXScale = 130;
	public float obstacleYScale = 130;
	public float obstacleZScale = 130;

	public enum MissionCategories
	{
		SMALL_1,
		SMALL_2,
		SMALL_3,
		SMALL_4,
		SMALL_SKIP_2,
		SMALL_SKIP_1,

		BIG_1,
		BIG_2,
	}

	public enum MissionDifficulty
	{
		EASY,	
		MEDIUM, 
		HIGH,	
	}

	public enum MissionDirection
	{
		AntiClockWise,
		ClockWise,

	}

	// Use this for initialization
	void Awake()
	{
		gameManagerScript = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManagerBuildBox>();
		arrangeAllObstacles();

	}

	void Start ()
	{
		gameManagerScript = GameObject.FindGameObjectWithTag("GameManager").GetComponent<GameManagerBuildBox>();
	}

	// Update is called once per frame
	void Update ()
	{

	}

	/// <summary>
	/// Sign applied to every angle and speed below: AntiClockWise is +1, ClockWise is -1.
	/// </summary>
	public int getDirectionInt()
	{

		if (directionMoving == MissionDirection.AntiClockWise)
		{
			return 1;
		}
		else
		{
			return -1;
		}

	}

	/// <summary>
	/// Count of slots setCategory passes to hideLastObstacles. SMALL_n and BIG_n count down from
	/// the total, so with 5 slots SMALL_2 hides 3 and leaves 2. The SKIP entries are fixed, so
	/// SMALL_SKIP_2 hides 2 whatever the total.
	/// </summary>
	public int hideCount(MissionCategories cat)
	{
		switch (cat)
		{
		case MissionGenericController.MissionCategories.SMALL_1:
			return numberObstacles - 1;
		case MissionGenericController.MissionCategories.SMALL_2:
			return numberObstacles - 2;
		case MissionGenericController.MissionCategories.SMALL_3:
			return numberObstacles - 3;
		case MissionGenericController.MissionCategories.SMALL_4:
			return numberObstacles - 4;
		case MissionGenericController.MissionCategories.SMALL_SKIP_2:
			return 2;
		case MissionGenericController.MissionCategories.SMALL_SKIP_1:
			return 1;
		case MissionGenericController.MissionCategories.BIG_1:
			return numberObstacles - 1;
		case MissionGenericController.MissionCategories.BIG_2:
			return numberObstacles - 2;
		default:
			return 0;
		}
	}

	/// <summary>
	/// Runs in Awake, so before any setCategory call. At least one child must exist, because
	/// missing slots are filled with copies of the first child, each rotated to its own slot angle.
	/// Every slot's mesh goes through scaleZeroMesh, so nothing shows until a trigger animates it
	/// in.
	/// </summary>
	private void arrangeAllObstacles()
	{
		int angleRotation = 360 / numberObstacles;
		for (int i = 0; i < transform.childCount; i++)
		{
			GameObject childObj = transform.GetChild(i).gameObject;
			childObj.transform.localPosition = new Vector3(0, 0, 0);
			childObj.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, i*angleRotation));
			scaleZeroMesh(childObj);
		}

		if (transform.childCount < numberObstacles)
		{
			GameObject firstChild = transform.GetChild(0).gameObject;
			for (int i = transform.childCount; i < numberObstacles; i++)
			{
				GameObject clone = Instantiate(firstChild);
				clone.transform.parent = firstChild.transform.parent;
				clone.transform.localPosition = new Vector3(0, 0, 0);
				clone.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, i*angleRotation));
				scaleZeroMesh(clone);
			}
		}

	}


	public virtual void scaleZeroMesh(GameObject obj)
	{
		GameObject mesh = obj.transform.GetChild(0).gameObject;
		mesh.transform.localScale = new Vector3(0, 0, 0);
	}

	/// <summary>
	/// Deactivates the first num children, not the last, and reactivates the rest up to
	/// numberObstacles, so a later call with a smaller count brings slots back.
	/// </summary>
	public void hideLastObstacles(int num)
	{
		for (int i = 0; i < num; i++)
		{
			GameObject obj = transform.GetChild(i).gameObject;
			obj.SetActive(false);
		}
		for (int i = num; i < numberObstacles; i++)
		{
			GameObject obj = transform.GetChild(i).gameObject;
			obj.SetActive(true);
		}
	}

	/// <summary>
	/// Only cat is used here; the subclasses store the other arguments after this call. SKIP
	/// categories keep every slot at its full-ring angle, so hidden slots leave gaps. Other
	/// categories share the circle among the visible slots.
	/// </summary>
	public virtual void setCategory(MissionCategories cat, MissionDifficulty difficulty, 
		GameManagerBuildBox.ObstaclesState movingState, MissionDirection directionMoving1)
	{

		hideLastObstacles(hideCount(cat));
		if (cat == MissionCategories.SMALL_SKIP_2 || cat == MissionCategories.SMALL_SKIP_1)
		{
			arrangeInCircularAll();
		}
		else
		{
			arrangeInCircular();
		}

	}

	public void arrangeInCircularAll()
	{
		int angleRotation = 360 / numberObstacles;
		for (int i = 0; i < numberObstacles; i++)
		{
			GameObject childObj = transform.GetChild(i).gameObject;
			childObj.transform.localPosition = new Vector3(0, 0, 0);
			childObj.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, i*angleRotation));
		}
	}

	/// <summary>
	/// Spaces only the active slots, so with 2 of 5 active they sit at 0 and 180 degrees instead of
	/// 0 and 72. At least one child must be active, or the division throws.
	/// </summary>
	public void arrangeInCircular()
	{
		List<GameObject> activeObjs = new List<GameObject>();
		for (int i = 0; i < transform.childCount; i++)
		{
			GameObject childObj = transform.GetChild(i).gameObject;
			if (childObj.activeSelf)
			{
				activeObjs.Add(childObj);

			}

		}
		int angleRotation = 360 / activeObjs.Count;

		for (int i = 0; i < activeObjs.Count; i++)
		{
			GameObject childObj = activeObjs[i];

			childObj.transform.localPosition = new Vector3(0, 0, 0);
			childObj.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, i*angleRotation));
		}
	}

	public virtual void checkMovingState()
	{
		float previousAngle;
		previousAngle = gameManagerScript.previousObstacleAngle;
		float currentAngle = gameManagerScript.getObstacleAngle(GameManagerBuildBox.Obstacles.M_FAN);
		Debug.Log("randomAngel is " + currentAngle);
		// Stops any tween still running on this transform without jumping to its end, so the new
		// motion does not fight an older one.
		transform.DOKill(false);

		switch (movingState)
		{
		case GameManagerBuildBox.ObstaclesState.Stationary:
			transform.localRotation = Quaternion.Euler(0,0,currentAngle);

			break;

		case GameManagerBuildBox.ObstaclesState.Move_Continous:
			transform.localRotation = Quaternion.Euler(0,0,currentAngle);
			float rotationSpeed = getContinousRotationSpeed ();
			// The signed speed goes to AnimationScript; OnTriggerExit clears isAnimated again.
			GetComponent<AnimationScript>().rotationAngle.z = rotationSpeed*getDirectionInt();
			GetComponent<AnimationScript>().isAnimated = true;
			break;

		case GameManagerBuildBox.ObstaclesState.Move_Yoyo:
			float yoyoTime = getRotationYoyoTime();
			float angleRotate = 45* getDirectionInt();
			// Starts at minus 45 degrees from the current angle and swings to plus 45. Eight yoyo
			// loops of yoyoTime seconds each make one full sweep per loop.
			float angleRotateNew = angleRotate * -1 + currentAngle;
			transform.localRotation = Quaternion.Euler(0,0,angleRotateNew);
			// With current angle 10, AntiClockWise swings between -35 and 55 degrees, and
			// ClockWise between 55 and -35.
			transform.DOLocalRotate(new Vector3(0, 0, angleRotate + currentAngle), yoyoTime).SetLoops(8, LoopType.Yoyo).SetEase(Ease.Linear);

			break;

		case GameManagerBuildBox.ObstaclesState.Move_OneTime:
			// Starts from the previous obstacle angle rather than the new one. From 90, a 30
			// degree turn and AntiClockWise end at 120, after a 0.1 second delay and a 0.5 second
			// turn.
			transform.localRotation = Quaternion.Euler(0,0,previousAngle);
			transform.DOLocalRotate(new Vector3(0, 0, previousAngle + getOneTimeRotationAngel()*getDirectionInt() ), 0.5f).SetDelay(0.1f);
			break;
		
		}
	}

	public virtual float getOneTimeRotationAngel()
	{
		return 30f;
	}

	public virtual float getContinousRotationSpeed()
	{
		return 2f;
	}

	public virtual float getRotationYoyoTime()
	{
		return 1f;
	}

	public virtual void animateObstacleIn(GameObject obstacle)
	{
		iTween.ScaleTo(obstacle, iTween.Hash("x", obstacleXScale,"y", obstacleYScale,"z", obstacleZScale, "time", 0.6f));
	}

	public virtual void animateObstacleOut(GameObject obstacle)
	{
		iTween.ScaleTo(obstacle, iTween.Hash("x", 0,"y", 0,"z", 0, "time", 0.6f));
	}

	public virtual void obstacleColor (GameObject obstacle, Color col, Color col2)
	{
		obstacle.GetComponent<MeshRenderer>().materials[0].color = col;
		obstacle.GetComponent<MeshRenderer>().materials[1].color = col2;
	}

	public void gameOver()
	{
		gameManagerScript.gameOver();
	}

	/// <summary>
	/// Reacts only to PlayerFront, while the game is running and the score is above zero.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		if ((gameManagerScript.gameState != GameManagerBuildBox.GameState.GAME_OVER) && 	gameManagerScript.Score > 0	&& 	other.gameObject.tag == "PlayerFront")
		{
			Color col = gameManagerScript.getObstacleColor();
			Color col2 = gameManagerScript.getObstacleColor2();
			checkMovingState ();
			for (int i = 0; i < transform.childCount; i++)
			{
				GameObject childObj = transform.GetChild(i).gameObject;
				if (childObj.activeSelf)
				{
				GameObject obstacle = childObj.transform.GetChild(0).gameObject;
				animateObstacleIn(obstacle);
					obstacleColor(obstacle, col, col2);
				}
			}

		}
	}

	void OnTriggerExit(Collider other)
	{
		if ((gameManagerScript.gameState != GameManagerBuildBox.GameState.GAME_OVER) && 
			other.gameObject.tag == "PlayerCenter")
		{
			SoundManager.Instance.PlaySound(SoundManager.Instance.soundTick, true, 1.0f);
			GetComponent<AnimationScript>().isAnimated = false;

			playerExitedFromObstacle();

		}
	}

	/// <summary>
	/// Raises the fast score at most once per exit, and only if some active slot's mesh still has
	/// an x scale above zero. The scale is read before animateObstacleOut begins shrinking it.
	/// </summary>
	public virtual void playerExitedFromObstacle()
	{
		Debug.Log("parent playerExitedFromObstacle");
		bool scoreOneTimeIncrease = false;
		for (int i = 0; i < transform.childCount; i++)
		{
			GameObject childObj = transform.GetChild(i).gameObject;
			if (childObj.activeSelf)
			{
			GameObject obstacle = childObj.transform.GetChild(0).gameObject;
			if (obstacle.transform.localScale.x > 0)
			{
				scoreOneTimeIncrease = true;
			}
			animateObstacleOut(obstacle);

			}
		}

		if (scoreOneTimeIncrease)
		{
			gameManagerScript.incrementFastScore();
		}
	}

}
