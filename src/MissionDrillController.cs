/*
 * Provides drill-obstacle rotation parameters from tables keyed by category and difficulty, and
 * chooses the obstacle scale by size class. setCategory stores category, difficulty and the motion
 * settings in inherited fields. It then writes either the big or the small scale into
 * obstacleXScale, obstacleYScale and obstacleZScale. The getters read the stored category and
 * difficulty, so setCategory must run before them. Each table has three entries indexed by
 * difficulty cast to int, so difficulty must map to 0, 1 or 2, and categories without a case get a
 * fixed fallback.
 */
using UnityEngine;
using DG.Tweening;

public class MissionDrillController : MissionGenericController {
    /// <summary>
    /// Scale used for every category except BIG_1 and BIG_2; Inspector values replace the 130
    /// default.
    /// </summary>
    public float smallfanXScale = 130;
    public float smallfanYScale = 130;
    public float smallfanZScale = 130;

    /// <summary>
    /// Scale for BIG_1 and BIG_2, default 260, twice the small default.
    /// </summary>
    public float bigfanXScale = 260;
    public float bigfanYScale = 260;
    public float bigfanZScale = 260;

    // Update is called once per frame
    void Update () {
	}
    
    /// <summary>
    /// Index 0 is 20 and index 2 is 40 for every listed category, so only index 1 differs. For
    /// example, SMALL_SKIP_1 gives 100 and SMALL_1 gives 30.
    /// </summary>
    public override float getOneTimeRotationAngel()
    {
        switch (category) {
            case MissionCategories.SMALL_1:
                return (new int[] {20, 30, 40})[(int) difficulty];
            case MissionCategories.SMALL_2:
                return (new int[] { 20, 70, 40 })[(int)difficulty];
            case MissionCategories.SMALL_3:
                return (new int[] { 20, 50, 40 })[(int)difficulty];
            case MissionCategories.SMALL_4:
                return (new int[] { 20, 40, 40 })[(int)difficulty];
            case MissionCategories.SMALL_SKIP_2:
                return (new int[] { 20, 50, 40 })[(int)difficulty];
            case MissionCategories.SMALL_SKIP_1:
                return (new int[] { 20, 100, 40 })[(int)difficulty];
            case MissionCategories.BIG_1:
                return (new int[] {20, 50, 40})[(int) difficulty];
            case MissionCategories.BIG_2:
                return (new int[] { 20, 50, 40 })[(int)difficulty];
            default:
                return 30;
        }        
    }

    /// <summary>
    /// Unlike the angle table, index 0 varies too. SMALL_1 gives 55 at index 0 and 70 at index 1,
    /// while index 2 is 40 throughout.
    /// </summary>
    public override float getContinousRotationSpeed()
    {
        switch (category) {
            case MissionCategories.SMALL_1:
                return (new int[] {55, 70, 40 })[(int) difficulty];
            case MissionCategories.SMALL_2:
                return (new int[] { 45, 60, 40 })[(int)difficulty];
            case MissionCategories.SMALL_3:
                return (new int[] { 25, 40, 40 })[(int)difficulty];
            case MissionCategories.SMALL_4:
                return (new int[] { 20, 35, 40 })[(int)difficulty];
            case MissionCategories.SMALL_SKIP_2:
                return (new int[] { 20, 35, 40 })[(int)difficulty];
            case MissionCategories.SMALL_SKIP_1:
                return (new int[] { 25, 40, 40 })[(int)difficulty];
            case MissionCategories.BIG_1:
                return (new int[] { 40, 65, 40 })[(int)difficulty];
            case MissionCategories.BIG_2:
                return (new int[] { 30, 55, 40 })[(int)difficulty];
            default:
                return 30;
        }        
    }

    /// <summary>
    /// At index 1 the time ranges from 0.5 up to 1 for SMALL_4; a category without a case returns
    /// 1.
    /// </summary>
    public override float getRotationYoyoTime()
    {
        switch (category) {
            case MissionCategories.SMALL_1:
                return (new float[] {1f,0.5f, 0.2f})[(int) difficulty];
            case MissionCategories.SMALL_2:
                return (new float[] { 1f, 0.5f, 0.2f })[(int)difficulty];
            case MissionCategories.SMALL_3:
                return (new float[] { 1f, 0.9f, 0.2f })[(int)difficulty];
            case MissionCategories.SMALL_4:
                return (new float[] { 1f, 1f, 0.2f })[(int)difficulty];
            case MissionCategories.SMALL_SKIP_2:
                return (new float[] { 1f, 0.5f, 0.2f })[(int)difficulty];
            case MissionCategories.SMALL_SKIP_1:
                return (new float[] { 1f, 0.5f, 0.2f })[(int)difficulty];
            case MissionCategories.BIG_1:
                return (new float[] { 1f, 0.5f, 0.2f })[(int)difficulty];
            case MissionCategories.BIG_2:
                return (new float[] { 1f, 0.5f, 0.2f })[(int)difficulty];
            default:
                return 1;
        }        
    }

    public override void setCategory(MissionCategories cat, MissionDifficulty difficulty1, GameManagerBuildBox.ObstaclesState movingState1, MissionDirection directionMoving1) {
        base.setCategory(cat, difficulty1, movingState1, directionMoving1);
        category = cat;
        movingState = movingState1;
        difficulty = difficulty1;
        directionMoving = directionMoving1;

        // These assignments follow the base call, so they override anything the base wrote to the
        // scale fields. Any category other than BIG_1 or BIG_2, including unlisted ones, gets the
        // small scale.
        if (cat == MissionCategories.BIG_1 || cat == MissionCategories.BIG_2) {
            obstacleXScale = bigfanXScale;
            obstacleYScale = bigfanYScale;
            obstacleZScale = bigfanZScale;
        } else {
            obstacleXScale = smallfanXScale;
            obstacleYScale = smallfanYScale;
            obstacleZScale = smallfanZScale;
        }
    }
}
