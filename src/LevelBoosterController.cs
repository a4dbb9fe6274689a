/// <summary>
/// The level booster multiplies the level progress a round earns. A rewarded video can boost it
/// while it is at the basic value.
/// </summary>
public class LevelBoosterController {

	public static readonly LevelBoosterController Instance = new LevelBoosterController ();

	public bool CanLevelBoosterNow () {
		return UserDefaultsHandler.getLevelBooster () <= getBasicLevelBoosterValue () && AdDisplayer.IsRewardedAdReady ();
	}

	public int getBasicLevelBoosterValue () {
		return 1;
	}
}
