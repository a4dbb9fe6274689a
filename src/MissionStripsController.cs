/// <summary>
/// The strips mission obstacle: the generic ring, keeping the step's category, moving state,
/// difficulty and direction.
/// </summary>
public class MissionStripsController : MissionGenericController {

	public override void setCategory(MissionCategories cat, MissionDifficulty difficulty1, GameManagerBuildBox.ObstaclesState movingState1, MissionDirection directionMoving1)
	{
		base.setCategory (cat, difficulty1, movingState1, directionMoving1);
		category= cat;
		movingState= movingState1;
		difficulty= difficulty1;
		directionMoving= directionMoving1;
	}
}
