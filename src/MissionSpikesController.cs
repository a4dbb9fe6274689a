/// <summary>
/// The mission spike rings: each M_Spike_X is laid out as its Spike_X twin.
/// </summary>
public class MissionSpikesController : SpikesController {

	public new void setSpikesWithMovingState(GameManagerBuildBox.Obstacles index, GameManagerBuildBox.ObstaclesState moveState)
	{
		// Both groups are declared in the same order, so the offset maps each ring to its twin.
		if (index >= GameManagerBuildBox.Obstacles.M_Spike_Alternate_2 && index <= GameManagerBuildBox.Obstacles.M_Spike_Sequential) {
			index= GameManagerBuildBox.Obstacles.Spike_Alternate_2 + (index - GameManagerBuildBox.Obstacles.M_Spike_Alternate_2);
		}
		base.setSpikesWithMovingState (index, moveState);
	}
}
