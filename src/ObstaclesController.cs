/*
 * Creates six obstacle strips as children of this object, spaced evenly along local z, and keeps
 * them in a list in spawn order. resetObstacleInLast moves a strip to just beyond its predecessor
 * in that list, wrapping from the first strip to the last. In mission mode the group starts 120
 * units forward. playerDeathWithObject records the strip the player died on, and
 * hideOneMoreLifeStarObstacles later hides the children of that strip and of the one after it.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObstaclesController : MonoBehaviour
{
    public GameObject mainObstaclePrefab;
    public GameManagerBuildBox GameManager;

    private GameObject playerCollideObject;

    List<GameObject> obstacles = new List<GameObject>();

    // Use this for initialization
    void Start ()
    {
        if (GameManager.gameMode == GameManagerBuildBox.GameMode.MISSION) {
            this.transform.localPosition = new Vector3(0, 0, 120);
        }

        addObstacles ();
    }
	
	// Update is called once per frame
	void Update ()
    {
        
    }

    void addObstacles()
    {
        for (int i = 0; i < 6; i++)
        {
            // With Platform_ObstacleDistance 10, the strips sit at local z 0, 10, 20, 30, 40 and
            // 50.
            Vector3 pos = new Vector3(0, 0, i * GameManager.Platform_ObstacleDistance);
            GameObject strips = Instantiate(mainObstaclePrefab) as GameObject;
            strips.transform.parent = this.transform;
            strips.transform.localPosition = pos;
            obstacles.Add(strips);
        }
    }

    public void resetObstacleInLast(GameObject stripObj)
    {
        int ind = obstacles.IndexOf(stripObj);

        int indx = ind - 1;

        // The list acts as a ring, so the predecessor of strip 0 is strip 5.
        if (ind == 0)
        {
            indx = obstacles.Count - 1;
        }


        GameObject lastStrip = obstacles[indx];
        // Sets world position, not local, and places x and y at 0.
        stripObj.transform.position = new Vector3(0, 0, lastStrip.transform.position.z + GameManager.Platform_ObstacleDistance);
    }

    public void playerDeathWithObject(GameObject obj)
    {
        playerCollideObject = obj;
    }

    public void hideOneMoreLifeStarObstacles()
    {
        if(playerCollideObject != null)
        {
            int ind = obstacles.IndexOf(playerCollideObject);

            GameObject obj = playerCollideObject;

            int indx = ind + 1;
            // Wraps the same way in the other direction, so the strip after index 5 is index 0.
            if (ind == obstacles.Count - 1)
            {
                indx = 0;
            }

            GameObject nextStrip = obstacles[indx];

            obj.GetComponent<ObstacleBuildBox>().hideAllChildren();
            nextStrip.GetComponent<ObstacleBuildBox>().hideAllChildren();
        }
    }
}
