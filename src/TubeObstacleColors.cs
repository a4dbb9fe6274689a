/*
 * Keeps obstacle color pairs plus camera and tube texture colors, and copies one randomly chosen
 * pair into currentObstacleColor on Awake and whenever resetObstacleCurrentColor is called.
 */
using System.Collections.Generic;
using UnityEngine;

public class TubeObstacleColors : MonoBehaviour {

	[System.Serializable]
	public struct ObstacleColors{
		public Color ObstacleColor1;
		public Color ObstacleColor2;
	}

	public ObstacleColors currentObstacleColor;

	public List<ObstacleColors> obstacleColors = new List<ObstacleColors> ();

	public Color CameraColor = Color.white;
	public Color TubeTextureCol = UserDefaultsHandler.hexToColor ("FFFFFFFF");

	void Awake(){
		resetObstacleCurrentColor ();
	}


	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void resetObstacleCurrentColor(){
		// Integer Random.Range excludes its maximum, so with 3 pairs the index is 0, 1 or 2.
		currentObstacleColor = obstacleColors [Random.Range (0, obstacleColors.Count)];
	}
}
