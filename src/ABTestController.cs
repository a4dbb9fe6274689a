/// <summary>
/// Names of the A/B test cohorts that VoodooSauce.GetPlayerCohort() may return.
/// </summary>
public static class ABTestController {

	/// <summary>
	/// Players who get the score-multiplier meter at the top of the game screen.
	/// </summary>
	public const string ABtest11_TopMeter = "ABtest11_TopMeter";
}
