/*
 * Provides fan-obstacle rotation parameters from tables keyed by category and difficulty, and
 * sizes the fan by category. setCategory stores category, difficulty, movingState and
 * directionMoving after the base call. It then copies the big scale for BIG_1 and BIG_2, or the
 * small scale otherwise, into the inherited obstacle scale fields. The three getters read category
 * and difficulty, so they depend on setCategory having run. Every table holds three entries
 * indexed by difficulty cast to int, and an unlisted category returns 30 from each getter.
 */
using UnityEngine;
using DG.Tweening;

public class MissionFanController : MissionGenericController {
    /// <summary>
    /// Small-fan scale, 130 by default and editable in the Inspector; used for every category that
    /// is not BIG_1 or BIG_2.
    /// </summary>
    public float smallfanXScale = 130;
    public float smallfanYScale = 130;
    public float smallfanZScale = 130;

    /// <summary>
    /// Big-fan scale for BIG_1 and BIG_2, 260 by default.
    /// </summary>
    public float bigfanXScale = 260;
    public float bigfanYScale = 260;
    public float bigfanZScale = 260;

    // Update is called once per frame
    void Update () {
	}
    
    /// <summary>
    /// At difficulty index 2, the BIG categories give 200 while every small category gives 40.
    /// </summary>
    public override float getOneTimeRotationAngel()
    {
        switch (category) {
            case MissionCategories.SMALL_1:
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
    /// Index 0 is 20 for every listed category; at index 1, BIG_1 gives the highest value, 65.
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
                return (new int[] { 20, 20, 40 })[(int)difficulty];
            case MissionCategories.BIG_1:
                return (new int[] { 20, 65, 40 })[(int)difficulty];
            case MissionCategories.BIG_2:
                return (new int[] { 20, 50, 40 })[(int)difficulty];
            default:
                return 30;
        }        
    }

    /// <summary>
    /// Index 1 spans 0.5 to 2, the maximum belonging to SMALL_4; indexes 0 and 2 stay at 1 and 0.2.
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
        base.setCategory(cat, difficulty1, movingState1, directionMoving1);
        category = cat;
        movingState = movingState1;
        difficulty = difficulty1;
        directionMoving = directionMoving1;

        // The chosen scale is written after the base call, so it replaces whatever the base put in
        // these fields.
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
