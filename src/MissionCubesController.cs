/*
 * Supplies rotation settings for a cube obstacle from tables keyed by category and difficulty, and
 * tints the obstacle through its first material. setCategory fills category, difficulty,
 * movingState and directionMoving, and every getter reads category and difficulty, so setCategory
 * must run first. Each getter switches on category and then indexes a three-entry array with
 * difficulty cast to int, so difficulty must map to 0, 1 or 2. A category with no case falls back
 * to a fixed number.
 */
using UnityEngine;
using DG.Tweening;

public class MissionCubesController : MissionGenericController {
    /// <summary>
    /// Per-axis scale of 130 for the small variant; as public fields these can be changed in the
    /// Inspector.
    /// </summary>
    public float smallfanXScale = 130;
    public float smallfanYScale = 130;
    public float smallfanZScale = 130;


    // Update is called once per frame
    void Update () {
	}
    
    /// <summary>
    /// One-shot rotation angle; for example BIG_1 gives 50 at difficulty index 1 and 200 at index
    /// 2.
    /// </summary>
    public override float getOneTimeRotationAngel()
    {
        switch (category) {
            case MissionCategories.SMALL_1:
                // A difficulty whose int value is outside 0 to 2 throws IndexOutOfRangeException
                // here and in every table below.
                return (new int[] {50, 100, 40})[(int) difficulty];
            case MissionCategories.SMALL_2:
                return (new int[] { 50, 150, 40 })[(int)difficulty];
            case MissionCategories.SMALL_3:
                return (new int[] { 50, 150, 40 })[(int)difficulty];
            case MissionCategories.SMALL_4:
                return (new int[] { 50, 150, 40 })[(int)difficulty];
            case MissionCategories.SMALL_SKIP_2:
                return (new int[] { 50, 100, 40 })[(int)difficulty];
            case MissionCategories.SMALL_SKIP_1:
                return (new int[] { 50, 100, 40 })[(int)difficulty];
            case MissionCategories.BIG_1:
                return (new int[] {50, 50, 200})[(int) difficulty];
            case MissionCategories.BIG_2:
                return (new int[] { 50, 100, 200 })[(int)difficulty];
            default:
                return 30;
        }        
    }

    /// <summary>
    /// At difficulty index 2 every listed category gives 40, except SMALL_SKIP_1, which gives 80.
    /// </summary>
    public override float getContinousRotationSpeed()
    {
        switch (category) {
            case MissionCategories.SMALL_1:
                return (new int[] {20, 50, 40})[(int) difficulty];
            case MissionCategories.SMALL_2:
                return (new int[] { 20, 50, 40 })[(int)difficulty];
            case MissionCategories.SMALL_3:
                return (new int[] { 20, 30, 40 })[(int)difficulty];
            case MissionCategories.SMALL_4:
                return (new int[] { 20, 25, 40 })[(int)difficulty];
            case MissionCategories.SMALL_SKIP_2:
                return (new int[] { 20, 25, 40 })[(int)difficulty];
            case MissionCategories.SMALL_SKIP_1:
                return (new int[] { 20, 20, 80 })[(int)difficulty];
            case MissionCategories.BIG_1:
                return (new int[] { 20, 65, 40 })[(int)difficulty];
            case MissionCategories.BIG_2:
                return (new int[] { 20, 50, 40 })[(int)difficulty];
            default:
                return 30;
        }        
    }

    /// <summary>
    /// Indexes 0 and 2 are 1 and 0.2 for every listed category, so only index 1 varies; SMALL_4 at
    /// index 1 gives 2.
    /// </summary>
    public override float getRotationYoyoTime()
    {
        switch (category) {
            case MissionCategories.SMALL_1:
                return (new float[] {1f, 0.5f, 0.2f})[(int) difficulty];
            case MissionCategories.SMALL_2:
                return (new float[] { 1f, 0.5f, 0.2f })[(int)difficulty];
            case MissionCategories.SMALL_3:
                return (new float[] { 1f, 1.5f, 0.2f })[(int)difficulty];
            case MissionCategories.SMALL_4:
                return (new float[] { 1f, 2f, 0.2f })[(int)difficulty];
            case MissionCategories.SMALL_SKIP_2:
                return (new float[] { 1f, 0.8f, 0.2f })[(int)difficulty];
            case MissionCategories.SMALL_SKIP_1:
                return (new float[] { 1f, 0.8f, 0.2f })[(int)difficulty];
            case MissionCategories.BIG_1:
                return (new float[] { 1f, 0.5f, 0.2f })[(int)difficulty];
            case MissionCategories.BIG_2:
                return (new float[] { 1f, 0.8f, 0.2f })[(int)difficulty];
            default:
                return 30;
        }        
    }

    public override void setCategory(MissionCategories cat, MissionDifficulty difficulty1, GameManagerBuildBox.ObstaclesState movingState1, MissionDirection directionMoving1) {
        // The assignments after the base call make these inherited fields hold the arguments,
        // whatever the base stored there.
        base.setCategory(cat, difficulty1, movingState1, directionMoving1);
        category = cat;
        movingState = movingState1;
        difficulty = difficulty1;
        directionMoving = directionMoving1;
    }

    public override void obstacleColor(GameObject obstacle, Color col, Color col2) {
        // Only col is applied, and only to the first material slot. The materials property returns
        // this renderer's own material instances, so other objects that share the asset keep their
        // color.
        obstacle.GetComponent<MeshRenderer>().materials[0].color = col;
    }


}
