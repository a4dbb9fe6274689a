/*
 * Specialises the mission ring for slots whose blades are hidden by deactivation and slid along
 * local y, with tuning tables chosen by category and difficulty. setCategory stores the settings
 * that checkMovingState reads through these getters, so it must run before the player's next
 * trigger entry for them to apply.
 */
using UnityEngine;
using DG.Tweening;
public class MissionNetController : MissionGenericController {

	public float smallfanXScale = 130;
	public float smallfanYScale = 130;
	public float smallfanZScale = 130;

	public float bigfanXScale = 260f;
	public float bigfanYScale = 260f;
	public float bigfanZScale = 260f;


	// Update is called once per frame
	void Update ()
	{

	}

	/// <summary>
	/// Tables are indexed by (int)difficulty, so EASY, MEDIUM and HIGH take entries 0, 1 and 2:
	/// SMALL_3 at MEDIUM turns 60 degrees. SMALL_1, BIG_1 and BIG_2 fall to 30.
	/// </summary>
	public override float getOneTimeRotationAngel()
	{
		switch (category)
		{
		case MissionGenericController.MissionCategories.SMALL_2:
			return new int[3]{20, 50, 40}[(int)difficulty]; 
		case MissionGenericController.MissionCategories.SMALL_3:
			return new int[3]{20, 60, 40}[(int)difficulty]; 
		case MissionGenericController.MissionCategories.SMALL_4:
			return new int[3]{20, 40, 40}[(int)difficulty]; 
		case MissionGenericController.MissionCategories.SMALL_SKIP_2:
			return new int[3]{20, 50, 40}[(int)difficulty]; 
		case MissionGenericController.MissionCategories.SMALL_SKIP_1:
			return new int[3]{20, 100, 40}[(int)difficulty]; 
		default:
			return 30f;
		}
	}

	/// <summary>
	/// SMALL_4 at EASY gives 20. The default raises the base class's 2 to 30.
	/// </summary>
	public override float getContinousRotationSpeed()
	{
		switch (category)
		{
		case MissionGenericController.MissionCategories.SMALL_2:
			return new int[3]{45, 60, 40}[(int)difficulty]; 
		case MissionGenericController.MissionCategories.SMALL_3:
			return new int[3]{25, 55, 40}[(int)difficulty]; 
		case MissionGenericController.MissionCategories.SMALL_4:
			return new int[3]{20, 35, 40}[(int)difficulty]; 
		case MissionGenericController.MissionCategories.SMALL_SKIP_2:
			return new int[3]{20, 60, 40}[(int)difficulty]; 
		case MissionGenericController.MissionCategories.SMALL_SKIP_1:
			return new int[3]{25, 40, 40}[(int)difficulty]; 
		default:
			return 30f;
		}
	}

	/// <summary>
	/// Seconds per yoyo leg. Every HIGH entry is 0.2, while MEDIUM ranges from 0.5 for SMALL_2 to
	/// 1.4 for SMALL_4.
	/// </summary>
	public override float getRotationYoyoTime()
	{
		switch (category)
		{

		case MissionGenericController.MissionCategories.SMALL_2:
			return new float[3]{1, 0.5f, 0.2f}[(int)difficulty]; 
		case MissionGenericController.MissionCategories.SMALL_3:
			return new float[3]{1, 1.2f, 0.2f}[(int)difficulty]; 
		case MissionGenericController.MissionCategories.SMALL_4:
			return new float[3]{1, 1.4f, 0.2f}[(int)difficulty]; 
		case MissionGenericController.MissionCategories.SMALL_SKIP_2:
			return new float[3]{1, 0.9f, 0.2f}[(int)difficulty]; 
		case MissionGenericController.MissionCategories.SMALL_SKIP_1:
			return new float[3]{1, 0.9f, 0.2f}[(int)difficulty]; 

		default:
			return 1;
		}
	}




	/// <summary>
	/// The base call hides and respaces the slots first. BIG_1 and BIG_2 take the big scale set,
	/// and every other category takes the small one.
	/// </summary>
	public override void setCategory(MissionGenericController.MissionCategories cat, MissionDifficulty difficulty1, 
		GameManagerBuildBox.ObstaclesState movingState1, MissionGenericController.MissionDirection directionMoving1)
	{
		base.setCategory(cat, difficulty1, movingState1, directionMoving1);
		category = cat;
		movingState = movingState1;
		difficulty = difficulty1;
		directionMoving = directionMoving1;

		if (cat == MissionCategories.BIG_1 || cat == MissionCategories.BIG_2)
		{
			obstacleXScale = bigfanXScale;
			obstacleYScale = bigfanYScale;
			obstacleZScale = bigfanZScale;
		}
		else
		{
			obstacleXScale = smallfanXScale;
			obstacleYScale = smallfanYScale;
			obstacleZScale = smallfanZScale;
		}

	}

	/// <summary>
	/// Deactivates the slot's children instead of scaling them, so after Awake the blades stay
	/// hidden until animateObstacleIn reactivates them.
	/// </summary>
	public override void scaleZeroMesh(GameObject obj)
	{
		for (int i = 0; i < obj.transform.childCount; i++)
		{
			GameObject fanBladeObj = obj.transform.GetChild(i).gameObject;
			fanBladeObj.SetActive(false);
		}
	}

	public override void animateObstacleOut(GameObject obstacle)
	{
		GameObject heli = obstacle.transform.parent.gameObject;
		for (int i = 0; i < heli.transform.childCount; i++)
		{
			GameObject fanBladeObj = heli.transform.GetChild(i).gameObject;
			fanBladeObj.transform.DOLocalMoveY(-6.0f, 0.3f);
		}
	}

	/// <summary>
	/// The obstacle is the slot's first child, so its parent is the slot, and every child of the
	/// slot moves, not just this one. Blades settle at local y -2 on entry and drop to -6 on exit,
	/// each over 0.3 seconds, and stay active.
	/// </summary>
	public override void animateObstacleIn(GameObject obstacle)
	{
		GameObject heli = obstacle.transform.parent.gameObject;
		for (int i = 0; i < heli.transform.childCount; i++)
		{
			GameObject fanBladeObj = heli.transform.GetChild(i).gameObject;

			fanBladeObj.SetActive(true);
			fanBladeObj.transform.DOLocalMoveY(-2.0f, 0.3f);
		}
	}

	/// <summary>
	/// Paints the first material of the slot's first and second children with col, so each slot
	/// needs at least two children.
	/// </summary>
	public override void obstacleColor (GameObject obstacle, Color col, Color col2)
	{
		GameObject heli = obstacle.transform.parent.gameObject;
		GameObject propObjNext = heli.transform.GetChild(1).gameObject;
		obstacle.GetComponent<MeshRenderer>().materials[0].color = col;
		propObjNext.GetComponent<MeshRenderer>().materials[0].color = col;

	}
}
