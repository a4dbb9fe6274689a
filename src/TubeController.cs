/*
 * Manages the child tubes as a repeating strip. Start places each child tubeGap apart along local
 * z and stores its index as its VortexTube tag. Later calls recolour and retexture all tubes or
 * make them blink. resetObstacleInLast moves a tube to one gap beyond the tube whose tag precedes
 * it, so the tubes leapfrog in tag order.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class TubeController : MonoBehaviour
{
	public GameManagerBuildBox GameManager;

	public float tubeGap = 24f;

	/// <summary>
	/// Last colour from changeTubeColor, restored by stopTubeBlinking.
	/// </summary>
	private Color tubecol;

	public Texture powerUpTexture;

	private Texture currentTexture;

	private List<GameObject> obstacles = new List<GameObject>();

	public int numberOfTubes = 3;

	public List<Color> powerUpCol = new List<Color>();

	private void Start()
	{
		addObstacles();
	}

	private void Update()
	{
	}

	private void addObstacles()
	{
		for (int i = 0; i < transform.childCount; i++)
		{
			GameObject tube = transform.GetChild(i).gameObject;
			tube.transform.localPosition = new Vector3(0f, 0f, i * tubeGap);
			tube.GetComponentInChildren<VortexTube>().tubeTag = i;
		}
	}

	public void changeTubeColor(Color col, Texture spr)
	{
		tubecol = col;
		int selectedTube = UserDefaultsHandler.getSelectedTube();
		for (int i = 0; i < transform.childCount; i++)
		{
			GameObject tube = transform.GetChild(i).gameObject;
			tube.GetComponent<MeshRenderer>().material.color = col;
			tube.GetComponent<MeshRenderer>().material.mainTexture = spr;
			// Selected tubes 9 through 15 tile their texture 6 by 4; all others tile it 8 by 8.
			if (selectedTube < 9 || selectedTube > 15)
			{
				tube.GetComponent<MeshRenderer>().material.mainTextureScale = new Vector2(8f, 8f);
			}
			else
			{
				tube.GetComponent<MeshRenderer>().material.mainTextureScale = new Vector2(6f, 4f);
			}
		}
	}

	public void blinkTubes()
	{
		Color blinkColor = powerUpCol[UnityEngine.Random.Range(0, powerUpCol.Count)];
		for (int i = 0; i < transform.childCount; i++)
		{
			GameObject tube = transform.GetChild(i).gameObject;
			// A loop count of -1 repeats the yoyo indefinitely until stopTubeBlinking kills the
			// tween.
			tube.GetComponent<MeshRenderer>().material.DOColor(blinkColor, 0.2f).SetLoops(-1, LoopType.Yoyo);
		}
	}

	public void stopTubeBlinking()
	{
		for (int i = 0; i < transform.childCount; i++)
		{
			GameObject tube = transform.GetChild(i).gameObject;
			tube.GetComponent<MeshRenderer>().material.DOKill();
			tube.GetComponent<MeshRenderer>().material.color = tubecol;
		}
	}

	public void resetObstacleInLast(GameObject stripObj)
	{
		// Once the mission is completed, tubes are no longer moved.
		if (GameManager.gameState == GameManagerBuildBox.GameState.GAME_MISSION_COMPLETED)
		{
			return;
		}
		int tubeTag = stripObj.GetComponentInChildren<VortexTube>().tubeTag;
		// Tags wrap, so with 3 tubes tag 0 follows tag 2; the moved tube lands at that tube's z
		// plus tubeGap, e.g. 48 + 24 = 72.
		int previousTag = tubeTag - 1;
		if (tubeTag == 0)
		{
			previousTag = transform.childCount - 1;
		}
		GameObject lastObstacle = stripObj;
		for (int i = 0; i < transform.childCount; i++)
		{
			GameObject tube = transform.GetChild(i).gameObject;
			if (tube.GetComponentInChildren<VortexTube>().tubeTag == previousTag)
			{
				lastObstacle = tube;
				break;
			}
		}
		stripObj.transform.position = new Vector3(0f, 0f, lastObstacle.transform.position.z + tubeGap);
	}
}
