/*
 * Runs a gem obstacle whose outcome depends on size class. For small categories, the active
 * children present when setCategory runs are counted. currencyCollected lowers that count, and on
 * exit checkAllGemsTaken reads it 0.2 seconds later, ending the game if any remain. For BIG_1 and
 * BIG_2, any collection calls gameOver at once, and exit goes straight to the base. Color and
 * exit-animation overrides are empty, so the base versions of those never run for gems.
 */
using UnityEngine;
using DG.Tweening;

public class MissionGemsController : MissionGenericController {
    /// <summary>
    /// Set by countGems and lowered only for small categories; it goes below 0 if more collections
    /// arrive than there were active children.
    /// </summary>
    int totalGemsActiveCount;
    
    // Update is called once per frame
    void Update () {
    }

    /// <summary>
    /// There is no BIG_2 case here, so BIG_2 falls to the default 30.
    /// </summary>
    public override float getOneTimeRotationAngel()
    {
        switch (category) {
            case MissionCategories.SMALL_1:
                return (new int[] {50, 100, 40})[(int) difficulty];
            case MissionCategories.SMALL_2:
                return (new int[] { 50, 150, 40 })[(int)difficulty];
            case MissionCategories.BIG_1:
                return (new int[] {50, 50, 200})[(int) difficulty];
            default:
                return 30;
        }        
    }

    public override float getContinousRotationSpeed()
    {
        switch (category) {
            case MissionCategories.SMALL_1:
                return (new int[] {20, 50, 40})[(int) difficulty];
            case MissionCategories.SMALL_2:
                return (new int[] { 20, 50, 40 })[(int)difficulty];
            case MissionCategories.BIG_1:
                return (new int[] { 20, 65, 40 })[(int)difficulty];
            case MissionCategories.BIG_2:
                return (new int[] { 20, 50, 40 })[(int)difficulty];
            default:
                return 30;
        }        
    }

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

       // The count reflects which children are active at this moment; children activated later are
       // not included.
       countGems();
    }

    public void countGems() {
        totalGemsActiveCount = 0;
        for (int i = 0; i < transform.childCount; i++) {
            GameObject child1 = transform.GetChild(i).gameObject;
            if (child1.activeSelf) {
                totalGemsActiveCount++;
            }
        }
    }

    public override void obstacleColor(GameObject obstacle, Color col, Color col2) {
    }

    public void currencyCollected() {
        // For big categories the count is left unchanged, because the first collection already
        // ends the game.
        if (category == MissionCategories.BIG_1 || category == MissionCategories.BIG_2) {
            gameOver();
        } else {
            totalGemsActiveCount--;
        }
    }

    public override void animateObstacleOut(GameObject obstacle) {
    }

    /// <summary>
    /// Any positive count means a gem was left behind. A count of 0 or below passes, and the
    /// obstacle counts as passed.
    /// </summary>
    public void checkAllGemsTaken() {
        if (totalGemsActiveCount > 0) {
            gameOver();
        } else {
            base.playerExitedFromObstacle();
        }
    }

    public override void playerExitedFromObstacle() {
        if (!(category == MissionCategories.BIG_1 || category == MissionCategories.BIG_2)) {
            // Invoke finds the method by name string, so renaming checkAllGemsTaken breaks this
            // without a compile error. Collections reported within the 0.2 seconds still lower the
            // count before it is checked.
            Invoke("checkAllGemsTaken", 0.2f);
        } else {
            base.playerExitedFromObstacle();
        }
    }

}
