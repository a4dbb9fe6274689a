using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Hands out obstacle instances by kind ((int)GameManagerBuildBox.Obstacles indexes prefabs). An
/// inactive instance is free; with none free a new one is made from the prefab.
/// </summary>
public class ObstaclePoolManager : MonoBehaviour {

	public List<GameObject> prefabs= new List<GameObject>();

	Dictionary<int, List<GameObject>> instances= new Dictionary<int, List<GameObject>>();

	public GameObject getObstacle(int index)
	{
		if (!instances.ContainsKey (index)) {
			instances [index]= new List<GameObject> ();
		}
		foreach (GameObject obj in instances[index]) {
			if (obj != null && isFree (obj)) {
				return obj;
			}
		}
		GameObject newObj= Instantiate (prefabs [index]);
		instances [index].Add (newObj);
		return newObj;
	}

	protected virtual bool isFree(GameObject obj)
	{
		return !obj.activeSelf;
	}
}
