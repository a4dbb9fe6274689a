using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// One call per scene the game moves to.
/// </summary>
public static class ScenePlayer {

	public static void sceneBasicGame () { SceneManager.LoadScene ("GameScene"); }

	/// <summary>
	/// The mission menu.
	/// </summary>
	public static void sceneMissionGame () { SceneManager.LoadScene ("MissionScene"); }

	public static void sceneShopGame () { SceneManager.LoadScene ("CharSelectorShop"); }

	public static void sceneRandomCharUnlocker () { SceneManager.LoadScene ("RandomCharUnlocker"); }

	public static void sceneFortuneWheel () { SceneManager.LoadScene ("FortuneWheel"); }
}
