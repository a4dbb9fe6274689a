/*
 * Launches the game and checks it opens GameScene with the tap-to-start button shown, state
 * GAME_OVER and no exceptions.
 */
using UnityEngine;
using Xunit;

public class LaunchTests
{
	[Fact]
	public void LaunchOpensTheGameAtItsStartMenu ()
	{
		TestGame.Start ();
		Assert.Equal ("GameScene", Engine.CurrentScene);
		Assert.True (TestGame.Ui.btnTapToStart.activeInHierarchy);
		Assert.Equal (GameManagerBuildBox.GameState.GAME_OVER, TestGame.Manager.gameState);
		Assert.Empty (Engine.Exceptions);
	}
}
