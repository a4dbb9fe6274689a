/*
 * Drives a door obstacle in which each direct child holds a door piece as its own first child.
 * setCategory stores the category and difficulty, places every piece at local height 6 with the
 * obstacle scale, and hides it. animateObstacleIn later shows a piece and slides it down to a gap
 * chosen by category and difficulty, and animateObstacleOut slides it back up to 6. Tables index a
 * three-entry array with difficulty cast to int.
 */
using UnityEngine;
using DG.Tweening;

public class MissionDoorController : MissionGenericController {
    // Update is called once per frame
    void Update () {
        
	}
    /// <summary>
    /// Only SMALL_1 and SMALL_2 have tables; every other category gets 30.
    /// </summary>
    public override float getOneTimeRotationAngel() {
        switch (category) {
            case MissionCategories.SMALL_1:
                return (new int[] { 20, 50, 40 })[(int)difficulty];
            case MissionCategories.SMALL_2:
                return (new int[] { 20, 100, 40 })[(int)difficulty];
            default:
                return 30;
        }
    }

    public override float getContinousRotationSpeed() {
        switch (category) {
            case MissionCategories.SMALL_1:
                return (new int[] { 20, 20, 40 })[(int)difficulty];
            case MissionCategories.SMALL_2:
                return (new int[] { 20, 20, 40 })[(int)difficulty];
            default:
                return 30;
        }
    }

    public override float getRotationYoyoTime() {
        switch (category) {
            case MissionCategories.SMALL_1:
                return (new float[] { 1f, 1f, 1f })[(int)difficulty];
            case MissionCategories.SMALL_2:
                return (new float[] { 1f, 1.2f, 1f })[(int)difficulty];
            default:
                return 1f;
        }
    }

    /// <summary>
    /// Target local Y for an opened door. For example, SMALL_1 at difficulty index 1 moves the
    /// piece from 6 down to 1.7. Unlisted categories use 3.
    /// </summary>
    public float getDoorDistance() {
        switch (category) {
            case MissionCategories.SMALL_1:
                return (new float[] { 4f, 1.7f, 2f })[(int)difficulty];
            case MissionCategories.SMALL_2:
                return (new float[] { 4f, 4.5f, 2f })[(int)difficulty];
            default:
                return 3f;
        }
    }

    public override void setCategory(MissionCategories cat, MissionDifficulty difficulty1, GameManagerBuildBox.ObstaclesState movingState1, MissionDirection directionMoving1) {
        base.setCategory(cat, difficulty1, movingState1, directionMoving1);
        category = cat;
        movingState = movingState1;
        difficulty = difficulty1;
        directionMoving = directionMoving1;
        
        // Placing and scaling run before hiding, so pieces start at height 6, the same height
        // animateObstacleOut returns them to.
        setDoorDistance();
        hideDoor();
    }

    void hideDoor() {
        for (int i = 0; i < transform.childCount; i++) {
            GameObject child1 = transform.GetChild(i).gameObject;
            // GetChild(0) throws if a direct child has no children, so every direct child needs a
            // door piece under it.
            GameObject child2 = child1.transform.GetChild(0).gameObject;
            child2.SetActive(false);
        }
    }

    void setDoorDistance() {
        for (int i = 0; i < transform.childCount; i++) {
            GameObject child1 = transform.GetChild(i).gameObject;
            GameObject child2 = child1.transform.GetChild(0).gameObject;
            child2.transform.localPosition = new Vector3(0f, 6, 0f);
            child2.transform.localScale = new Vector3(obstacleXScale, obstacleYScale, obstacleZScale);
        }
    }

    public override void animateObstacleIn(GameObject obstacle) {
        // The piece must be activated first because setCategory left it hidden; the slide then
        // takes 0.3 seconds.
        obstacle.SetActive(true);
        float distanceToMove = getDoorDistance();
        obstacle.transform.DOLocalMoveY(distanceToMove, 0.3f);
    }

    public override void animateObstacleOut(GameObject obstacle) {
        // Slides back to 6 in 0.4 seconds and leaves the piece active.
        obstacle.transform.DOLocalMoveY(6f, 0.4f);
    }
}
