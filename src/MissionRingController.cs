/*
 * Specialises the mission ring for slots whose obstacle slides along local x. It has tuning only
 * for SMALL_1 and SMALL_2 and defaults for other categories. isShowActive decides whether the
 * slots' children start visible when Awake runs scaleZeroMesh.
 */
using UnityEngine;
using DG.Tweening;
public class MissionRingController : MissionGenericController {

	public float smallfanXScale = 130;
	public float smallfanYScale = 130;
	public float smallfanZScale = 130;

	public float bigfanXScale = 260f;
	public float bigfanYScale = 260f;
	public float bigfanZScale = 260f;

	public bool isShowActive = true;

	// Update is called once per frame
	void Update ()
	{

	}

	/// <summary>
	/// Indexed by (int)difficulty: SMALL_2 at MEDIUM turns 70 degrees, and other categories turn
	/// 30.
	/// </summary>
	public override float getOneTimeRotationAngel()
	{
		switch (category)
		{
		case MissionGenericController.MissionCategories.SMALL_1:
			return new int[3]{20, 30, 40}[(int)difficulty]; 
		case MissionGenericController.MissionCategories.SMALL_2:
			return new int[3]{20, 70, 40}[(int)difficulty]; 
		default:
			return 30f;
		}
	}

	/// <summary>
	/// Here EASY is faster than MEDIUM: SMALL_1 spins at 55 on EASY and 30 on MEDIUM.
	/// </summary>
	public override float getContinousRotationSpeed()
	{
		switch (category)
		{
		case MissionGenericController.MissionCategories.SMALL_1:
			return new int[3]{55, 30, 40}[(int)difficulty]; 
		case MissionGenericController.MissionCategories.SMALL_2:
			return new int[3]{45, 30, 40}[(int)difficulty]; 
		default:
			return 30f;
		}
	}

	public override float getRotationYoyoTime()
	{
		switch (category)
		{
		case MissionGenericController.MissionCategories.SMALL_1:
			return new float[3]{1, 1f, 0.2f}[(int)difficulty]; 
		case MissionGenericController.MissionCategories.SMALL_2:
			return new float[3]{1, 1f, 0.2f}[(int)difficulty]; 
		default:
			return 1;
		}
	}
		
	/// <summary>
	/// Same order as the net controller: hide and respace first, then store the settings read by
	/// the getters and choose the scale set.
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

	public override void scaleZeroMesh(GameObject obj)
	{
		for (int i = 0; i < obj.transform.childCount; i++)
		{
			GameObject fanBladeObj = obj.transform.GetChild(i).gameObject;
			fanBladeObj.SetActive(isShowActive);
		}

	}

	/// <summary>
	/// Only the slot's first child moves: out to local x -6.5 on exit, back to -3.5 on entry, each
	/// over 0.6 seconds.
	/// </summary>
	public override void animateObstacleOut(GameObject obstacle)
	{
		obstacle.transform.DOLocalMoveX(-6.5f, 0.6f);

	}

	public override void animateObstacleIn(GameObject obstacle)
	{
		obstacle.SetActive(true);
		obstacle.transform.DOLocalMoveX(-3.5f, 0.6f);
	}

	/// <summary>
	/// Colours the first child of each child of the obstacle, so every one of them needs a child
	/// with a MeshRenderer.
	/// </summary>
	public override void obstacleColor (GameObject obstacle, Color col, Color col2)
	{
		for (int i = 0; i < obstacle.transform.childCount; i++)
		{
			GameObject fanBladeObj = obstacle.transform.GetChild(i).gameObject;
			GameObject innerBarObj = fanBladeObj.transform.GetChild(0).gameObject;
			innerBarObj.GetComponent<MeshRenderer>().materials[0].color = col;
		}

	}
}
