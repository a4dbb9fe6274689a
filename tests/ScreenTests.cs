// The screens round a run: the second chance, the score meter, the level bar, the game-over
// rewards, the settings and the shop, played through the host's scenes and commands.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using State = GameManagerBuildBox.GameState;

/// <summary>
/// Shared steps for the test classes below. Each helper asserts the state it has to leave behind,
/// such as game over, the game-over screen or the shop scene, so a broken step fails where it
/// happens rather than in a later assertion.
/// </summary>
static class ScreenPlay
{
	/// <summary>
	/// Seed and cohort go straight to TestGame.Start. A null cohort is the group without the score
	/// meter, which is the second case in ScoreMeterTests.
	/// </summary>
	public static void Start (int seed = 1, string cohort = null) { TestGame.Start (seed, cohort); }

	/// <summary>Plays unhurt for that many frames, then lets the ball hit the next obstacle.</summary>
	public static void Die (int frames)
	{
		// The frame count sets how far the run gets before the shield drops, and so roughly how
		// large the score is at death.
		TestGame.Do ("invincible on", "tap", "run " + frames, "invincible off");
		// Steps one frame at a time until the state leaves GAME_PLAY. The 900-frame cap stops a
		// run that never dies from looping forever; the assertion below then fails instead.
		for (int i = 0; i < 900 && TestGame.Manager.gameState == State.GAME_PLAY; i++) {
			Engine.Step ();
		}
		// The second-chance button is checked in this state, so dying must land in GAME_OVER
		// itself.
		Assert.Equal (State.GAME_OVER, TestGame.Manager.gameState);
	}

	/// <summary>Dies and lets the second-chance countdown run out: the game-over screen.</summary>
	public static void EndRun (int frames)
	{
		Die (frames);
		// 420 frames after the death, the second chance has run out. The level bar's background is
		// what the tests read as the game-over screen being up.
		TestGame.Do ("run 420");
		Assert.True (TestGame.Ui.progressBarBG.activeInHierarchy);
	}

	public static void OpenShop (params string[] then)
	{
		// The press loads another scene, and the two frames let the switch finish before the scene
		// name is checked and the extra commands run in the shop.
		TestGame.Do ("press clickShop", "run 2");
		Assert.Equal ("CharSelectorShop", Engine.CurrentScene);
		TestGame.Do (then);
	}

	/// <summary>
	/// Tiles are the children of the object carrying the grid's tag, in order. As the tests use
	/// them, tile index is item number plus one: Balls tile 4 is player 3, Balls tile 19 is
	/// CharPrefix + 18, and Tubes tile 3 is TubePrefix + 2.
	/// </summary>
	public static Transform Tile (string grid, int index) => TestGame.Tagged (grid).transform.GetChild (index);

	/// <summary>A tile's lock meter (child 4) shows while the item is locked.</summary>
	public static bool ShowsLock (string grid, int index) => Tile (grid, index).GetChild (4).gameObject.activeSelf;

	/// <summary>
	/// Counts printed lines that contain the text, so one line counts once however often the text
	/// appears in it.
	/// </summary>
	public static int Count (string text) => TestGame.Lines.Count (l => l.Contains (text));
}

/// <summary>
/// Covers both ways out of the second chance: watching the rewarded video, or spending a saved free
/// chance.
/// </summary>
public class SecondChanceTests
{
	[Fact]
	public void TheVideoButtonCountsDownAndItsAdContinuesTheRun ()
	{
		ScreenPlay.Start ();
		ScreenPlay.Die (600);
		UIManager ui = TestGame.Ui;
		// The score at death is kept so the resumed run can be shown to add to it rather than
		// start again from zero.
		int score = TestGame.Manager.FastScore;
		Assert.True (ui.btnOneMoreLife.activeInHierarchy);
		Assert.Equal ("5", ui.textOneMoreLife.text);
		TestGame.Do ("run 130");
		Assert.Equal ("3", ui.textOneMoreLife.text);

		// Pressing during the countdown plays the rewarded ad, puts the ball back and hides the
		// second-chance background.
		TestGame.Do ("press clickOneMoreLife");
		Assert.True (TestGame.Printed ("AD: rewarded video"));
		Assert.NotNull (TestGame.Tagged ("Player"));
		Assert.False (ui.btnOneMoreLifeBackground.activeInHierarchy);
		// The shield keeps the resumed run alive for 400 frames, so it must still be in GAME_PLAY
		// with a higher score, and never be reported as finished.
		TestGame.Do ("invincible on", "tap", "run 400");
		Assert.Equal (State.GAME_PLAY, TestGame.Manager.gameState);
		Assert.True (TestGame.Manager.FastScore > score);
		Assert.False (TestGame.Printed ("game finished"));
		Assert.Empty (Engine.Exceptions);
	}

	[Fact]
	public void ASavedFreeChanceShowsTheFreeButtonAndPressingItSpendsIt ()
	{
		ScreenPlay.Start ();
		// Set after Start, because Start deletes all saved values, and before the death so the
		// game-over screen reads two free chances.
		PlayerPrefs.SetInt (UserDefaultsHandler.oneMoreLifeChances, 2);
		ScreenPlay.Die (300);
		UIManager ui = TestGame.Ui;
		Assert.True (ui.btnOneMoreLifeFree.activeInHierarchy);
		Assert.False (ui.btnOneMoreLife.activeInHierarchy);
		Assert.Equal ("2", ui.btnOneMoreLifeFree.GetComponentInChildren<Text> ().text);

		TestGame.Do ("press clickOneMoreLifeFree");
		// One chance is spent, 2 becomes 1, and no ad is played for it.
		Assert.Equal (1, PlayerPrefs.GetInt (UserDefaultsHandler.oneMoreLifeChances));
		Assert.False (TestGame.Printed ("AD: rewarded video"));
		Assert.NotNull (TestGame.Tagged ("Player"));
		TestGame.Do ("invincible on", "tap", "run 400");
		Assert.Equal (State.GAME_PLAY, TestGame.Manager.gameState);
		Assert.Empty (Engine.Exceptions);
	}
}

public class ScoreMeterTests
{
	/// <summary>A saved meter level of 2 makes the multiplier 3; each passed obstacle buzzes once.</summary>
	[Theory]
	[InlineData (ABTestController.ABtest11_TopMeter, 3)]
	[InlineData (null, 1)]
	public void PassingObstaclesFillsTheMeterAndScoresByItsMultiplierOnlyInItsCohort (string cohort, int perObstacle)
	{
		// The cohort argument decides whether the meter exists at all. The saved level is set
		// after Start, which clears all saved values.
		ScreenPlay.Start (1, cohort);
		PlayerPrefs.SetInt (UserDefaultsHandler.progressBarLevelScoreMulti, 2);
		TestGame.Do ("normal", "run 2", "invincible on", "tap", "run 900");
		// Each light-impact buzz stands for one passed obstacle, so this count is the number of
		// obstacles the run got past.
		int passed = ScreenPlay.Count ("VIBRATION: LightImpact");
		// The range keeps the count below the meter's maximum of 40, so the meter never fills and
		// the multiplier stays fixed. For example, 12 obstacles score 36 in the cohort and 12
		// outside it.
		Assert.InRange (passed, 5, 39);
		Assert.Equal (perObstacle * passed, TestGame.Manager.FastScore);
		GameObject meter = TestGame.Ui.ProgressBarScoreMulti;
		// The meter is shown only in its cohort, so its value and level text are checked only
		// there.
		Assert.Equal (cohort != null, meter.activeInHierarchy);
		if (cohort != null) {
			Assert.Equal (passed, meter.GetComponent<EnergyBar> ().valueCurrent);
			Assert.Equal (40, meter.GetComponent<EnergyBar> ().valueMax);
			Assert.Equal ("3", TestGame.Ui.textScoreMultiLevel.text);
		}
		Assert.Empty (Engine.Exceptions);
	}
}

public class LevelBarTests
{
	[Fact]
	public void GameOverAddsTheScoreTimesTwoTimesTheBoosterToTheBar ()
	{
		ScreenPlay.Start ();
		// The bar is seeded with 10 and the booster with 3 before the run, so the game over adds
		// score × 2 × 3 on top of 10.
		UserDefaultsHandler.saveProgressBarPercentage (10);
		UserDefaultsHandler.saveLevelBooster (3);
		ScreenPlay.EndRun (600);
		int score = TestGame.Manager.FastScore;
		// Scores up to 31 keep the bar at or below 10 + 31 × 6 = 196, under the 200 that triggers
		// a level-up. A score of 20, for example, saves 130.
		Assert.InRange (score, 1, 31);
		Assert.Equal (10 + score * 2 * 3, UserDefaultsHandler.getProgressBarPercentage ());
		Assert.Equal (0, UserDefaultsHandler.getProgressBarLevel ());
		Assert.True (TestGame.Ui.progressBarBG.activeInHierarchy);
		// The label shows the saved level plus one, so level 0 reads "1".
		Assert.Equal ("1", TestGame.Ui.textLvl.text);
		// The bar fills over time; after 60 frames its value matches the saved percentage.
		TestGame.Do ("run 60");
		Assert.Equal (10 + score * 2 * 3, TestGame.Ui.progressBar.GetComponent<EnergyBar> ().valueCurrent);
		Assert.Empty (Engine.Exceptions);
	}

	[Fact]
	public void ReachingTheMaximumRaisesTheSavedLevel ()
	{
		ScreenPlay.Start ();
		// From 190, a score of 5 with the default booster adds 5 × 2 = 10, which reaches the 200
		// maximum.
		UserDefaultsHandler.saveProgressBarPercentage (190);
		ScreenPlay.EndRun (600);
		Assert.True (TestGame.Manager.FastScore >= 5);
		// The 160 frames let the level-up play out before the saved level, the sound and the
		// buttons are checked.
		TestGame.Do ("run 160");
		UIManager ui = TestGame.Ui;
		Assert.Equal (1, UserDefaultsHandler.getProgressBarLevel ());
		Assert.Equal (0, UserDefaultsHandler.getProgressBarPercentage ());
		Assert.Equal ("2", ui.textLvl.text);
		Assert.True (TestGame.Printed ("SOUND: LevelUnlocked"));
		// After a level-up the game-over screen offers the fortune wheel in place of the replay
		// button.
		Assert.True (ui.btnFortuneWheel.activeInHierarchy);
		Assert.False (ui.btnReplay.activeInHierarchy);
		Assert.Empty (Engine.Exceptions);
	}

	[Fact]
	public void TheLevelBoosterAdFillsTheBar ()
	{
		ScreenPlay.Start ();
		ScreenPlay.EndRun (900);
		UIManager ui = TestGame.Ui;
		Assert.True (ui.levelUpNow.activeInHierarchy);
		// The rewarded ad fills the bar outright, hides the offer and raises the saved level from
		// 0 to 1.
		TestGame.Do ("press clickLevelBooster");
		Assert.True (TestGame.Printed ("AD: rewarded video"));
		EnergyBar bar = ui.progressBar.GetComponent<EnergyBar> ();
		Assert.True (bar.valueCurrent >= bar.valueMax);
		Assert.False (ui.levelUpNow.activeInHierarchy);
		Assert.Equal (1, UserDefaultsHandler.getProgressBarLevel ());
		Assert.True (ui.btnFortuneWheel.activeInHierarchy);
		Assert.Empty (Engine.Exceptions);
	}
}

public class GameOverRewardTests
{
	[Fact]
	public void TheGiftAddsTheDailyRewardToTheGemsShown ()
	{
		ScreenPlay.Start ();
		ScreenPlay.EndRun (300);
		// Read after the game over, so the round's currency is already counted and only the gift's
		// amount can account for any change.
		int gems = UserDefaultsHandler.getGems ();
		TestGame.Do ("press clickGift");
		UIManager ui = TestGame.Ui;
		Assert.True (ui.RewardUI.activeInHierarchy);
		// The reward text reads "+N"; the plus is trimmed so int.Parse sees only digits.
		int reward = int.Parse (ui.RewardUI.GetComponent<RewardUIController> ().textReward.text.TrimStart ('+'));
		Assert.InRange (reward, 20, 100);
		// The 70 frames let the currency label catch up with the saved gems.
		TestGame.Do ("run 70");
		Assert.Equal ("" + (gems + reward), ui.textTotalCurrency.text);
		Assert.Equal (gems + reward, UserDefaultsHandler.getGems ());
		// Once claimed, the daily reward cannot be claimed again straight away.
		Assert.False (DailyRewardController.Instance.CanRewardNow ());
		Assert.Empty (Engine.Exceptions);
	}

	[Fact]
	public void TheVideoAddsTheRewardedCoinsToTheGemsShown ()
	{
		ScreenPlay.Start ();
		ScreenPlay.EndRun (300);
		int gems = UserDefaultsHandler.getGems ();
		TestGame.Do ("press clickVideoAds");
		Assert.True (TestGame.Printed ("AD: rewarded video"));
		TestGame.Do ("run 70");
		// Read after the ad, so it is the amount the video just added.
		int coins = AdDisplayer.Instance.rewardedCoins;
		Assert.Equal ("" + (gems + coins), TestGame.Ui.textTotalCurrency.text);
		Assert.Equal (gems + coins, UserDefaultsHandler.getGems ());
		Assert.False (TestGame.Ui.btnTapToStart.activeInHierarchy);
		Assert.Empty (Engine.Exceptions);
	}

	/// <summary>The multiplier video doubles each coin for the next rounds, one round spent a game
	/// over, and starts no second chance.</summary>
	[Fact]
	public void TheMultiplierVideoDoublesCoinsForItsRoundsAndStartsNoSecondChance ()
	{
		ScreenPlay.Start ();
		ScreenPlay.EndRun (300);
		// After the multiplier video, the 70 frames are enough to show that tap-to-start stays
		// hidden, so the video does not restart play.
		TestGame.Do ("press clickCurrencyMultiVideo", "run 70");
		Assert.False (TestGame.Ui.btnTapToStart.activeInHierarchy);
		TestGame.Do ("press clickReplay", "run 2");
		// One coin is collected directly in the new round; the doubling makes it count 2.
		TestGame.Manager.incrementCurrency ();
		Assert.Equal (2, TestGame.Manager.currentCurrency);
		ScreenPlay.EndRun (300);
		// After the second game over, the multiplier stays 2 and the saved round count is 2.
		Assert.Equal (2, UserDefaultsHandler.getCurrencyMulti ());
		Assert.Equal (2, UserDefaultsHandler.getCurrencyMultiRound ());
		Assert.Empty (Engine.Exceptions);
	}

	/// <summary>After a 50-coin video reward: a full ball price offers the random ball, half of it
	/// says how many coins are still to go, less shows neither.</summary>
	[Theory]
	[InlineData (950, true, false, "*NEW BALL SKIN*")]
	[InlineData (450, false, true, "500  COINS TO GO")]
	[InlineData (0, false, false, "")]
	public void EnoughGemsForABallShowTheRandomBallButton (int gems, bool random, bool comingSoon, string text)
	{
		ScreenPlay.Start ();
		ScreenPlay.EndRun (300);
		// Adding the difference sets the gems to exactly the case's amount, whatever the round has
		// already added. The 50-coin video then brings 950 to 1000, the full price; 450 to 500,
		// half of it, with 500 to go; and 0 to 50, below half.
		UserDefaultsHandler.addGems (gems - UserDefaultsHandler.getGems ());
		TestGame.Do ("press clickVideoAds", "run 70");
		UIManager ui = TestGame.Ui;
		Assert.Equal (random, ui.btnRandomChar.activeInHierarchy);
		Assert.Equal (comingSoon, ui.btnComingSoonChar.activeInHierarchy);
		Assert.Equal (text, ui.RandomCharacterText.text);
		Assert.Empty (Engine.Exceptions);
	}

	[Fact]
	public void APlayedRoundMeetsAChallengeAndThePopupNamesTheBall ()
	{
		ScreenPlay.Start ();
		// One played round is enough to meet ball 1's challenge. Ball 1 unlocks while ball 2 stays
		// locked.
		ScreenPlay.EndRun (300);
		GameObject popup = TestGame.Ui.popUpUnlockChar;
		Assert.True (popup.activeInHierarchy);
		Assert.Equal ("BALL 1", popup.GetComponent<BallPopUpController> ().textDescription.text);
		Assert.False (UserDefaultsHandler.isPlaneLockStatusInBool (UserDefaultsHandler.CharPrefix + 1));
		Assert.True (UserDefaultsHandler.isPlaneLockStatusInBool (UserDefaultsHandler.CharPrefix + 2));
		Assert.Empty (Engine.Exceptions);
	}
}

public class SettingsTests
{
	[Fact]
	public void VibrationTogglesOffAndStaysOffAfterAReload ()
	{
		ScreenPlay.Start ();
		// The button's sprite name shows the saved vibration state.
		TestGame.Do ("press clickVibration");
		Assert.Equal ("vibrationOff", TestGame.Ui.btnVibration.GetComponent<Image> ().sprite.name);
		// The sprite is checked again after the reload to show the setting survives it.
		TestGame.Do ("normal", "run 2");
		Assert.Equal ("vibrationOff", TestGame.Ui.btnVibration.GetComponent<Image> ().sprite.name);
		// A score above zero means obstacles were passed, which buzz when vibration is on; with it
		// off, no vibration line may be printed.
		ScreenPlay.Die (300);
		Assert.True (TestGame.Manager.FastScore > 0);
		Assert.False (TestGame.Printed ("VIBRATION:"));
		TestGame.Do ("press clickVibration");
		Assert.Equal ("vibrationOn", TestGame.Ui.btnVibration.GetComponent<Image> ().sprite.name);
		Assert.True (PellalioVibration.isVibrationOn ());
	}

	[Fact]
	public void SoundMutesAndNoSoundFollows ()
	{
		ScreenPlay.Start ();
		// Muted before the run, so no line from the whole launch may start with "SOUND: ". Lines
		// is filled from Start onward, so a sound played before the press would also fail the
		// check.
		TestGame.Do ("press clickSound");
		Assert.Equal ("soundOff", TestGame.Ui.btnSound.GetComponent<Image> ().sprite.name);
		ScreenPlay.EndRun (300);
		Assert.DoesNotContain (TestGame.Lines, l => l.StartsWith ("SOUND: "));
		Assert.Empty (Engine.Exceptions);
	}

	[Fact]
	public void SettingsAskForGdprAndShowItsButton ()
	{
		ScreenPlay.Start ();
		// Opening the settings asks whether GDPR applies, and the answer makes the GDPR button
		// show.
		TestGame.Do ("press clickSetting");
		Assert.True (TestGame.Printed ("VOODOO: GDPR applies"));
		Assert.True (TestGame.Ui.btnSettingContainer.activeInHierarchy);
		Assert.True (TestGame.Ui.btnGDPR.activeInHierarchy);
		TestGame.Do ("press clickGDPR");
		Assert.True (TestGame.Printed ("VOODOO: GDPR settings"));
	}

	[Fact]
	public void RemoveAdsIsRefusedByTheUnpaidStoreAndAdsStayThenAPaidPurchaseRemovesAdsAndItsButton ()
	{
		ScreenPlay.Start ();
		// Start sets the store not to pay, so this purchase fails and ads, premium status and the
		// button stay as they were.
		TestGame.Do ("press clickRemoveAds");
		Assert.True (TestGame.Printed ("STORE: purchase remove_ads"));
		Assert.True (TestGame.Printed ("Purchase failed"));
		Assert.False (AdDisplayer.IsAdRemoved ());
		Assert.False (VoodooSauce.IsPremium);
		Assert.True (TestGame.Ui.btnRemoveAds.activeInHierarchy);
		// A game over still shows an interstitial, which shows that ads were not removed.
		ScreenPlay.EndRun (300);
		Assert.True (TestGame.Printed ("AD: interstitial"));

		TestGame.Do ("press clickReplay", "run 2");
		Assert.True (TestGame.Ui.btnRemoveAds.activeInHierarchy);
		// With the store now paying, the same press removes ads, sets premium and hides the
		// button.
		AppStore.setPaysForTest (true);
		TestGame.Do ("press clickRemoveAds");
		Assert.True (AdDisplayer.IsAdRemoved ());
		Assert.True (VoodooSauce.IsPremium);
		Assert.False (TestGame.Ui.btnRemoveAds.activeInHierarchy);
	}
}

public class ShopTests
{
	[Fact]
	public void SelectingAnUnlockedBallSavesIt ()
	{
		ScreenPlay.Start ();
		// A lock status of 0 unlocks ball 3, which is tile 4.
		UserDefaultsHandler.savePlaneLockStatus (UserDefaultsHandler.CharPrefix + 3, 0);
		ScreenPlay.OpenShop ("press oneBallClicked Balls 4");
		Assert.Equal (3, UserDefaultsHandler.getSelectedPlayer ());
		// Child 2 marks the selected tile. The mark moves from tile 1, ball 0, to tile 4.
		Assert.True (ScreenPlay.Tile ("Balls", 4).GetChild (2).gameObject.activeSelf);
		Assert.False (ScreenPlay.Tile ("Balls", 1).GetChild (2).gameObject.activeSelf);
		Assert.False (TestGame.Shop.popUp.activeSelf);
		Assert.Empty (Engine.Exceptions);
	}

	[Fact]
	public void ALockedBallOpensThePopupNamingItsChallenge ()
	{
		ScreenPlay.Start ();
		// Tile 6 is ball 5. It is locked, so the press opens the popup instead of selecting it,
		// and the selected player stays 0.
		ScreenPlay.OpenShop ("press oneBallClicked Balls 6");
		PellalioGridShopManager shop = TestGame.Shop;
		Assert.True (shop.popUp.activeSelf);
		BallPopUpController popup = shop.popUp.GetComponent<BallPopUpController> ();
		Assert.Equal ("BALL 5", popup.textTitle.text);
		Assert.Equal ("PLAY 10 ROUNDS\n0/10", popup.textDescription.text);
		Assert.True (shop.btnOkBig.activeSelf);
		Assert.Equal (0, UserDefaultsHandler.getSelectedPlayer ());
		Assert.Empty (Engine.Exceptions);
	}

	/// <summary>Tube 2 (tile 3) costs 250 gems, as its tile and its popup say.</summary>
	[Theory]
	[InlineData (300, true)]
	[InlineData (100, false)]
	public void ATubeIsBoughtWithGemsOnlyWhenTheyCoverThePrice (int gems, bool bought)
	{
		ScreenPlay.Start ();
		// Start leaves no gems, so the case's amount is all there is to spend.
		UserDefaultsHandler.addGems (gems);
		ScreenPlay.OpenShop ("press btnTubeClicked", "press oneTubeClicked Tubes 3");
		PellalioGridShopManager shop = TestGame.Shop;
		// Which price button shows depends on whether the gems cover the 250 price.
		GameObject priceButton = bought ? shop.btnCurrencyActive : shop.btnCurrencyInActive;
		Assert.True (priceButton.activeSelf);
		Assert.Equal ("250", priceButton.GetComponentInChildren<Text> ().text);
		Assert.Equal ("250", ScreenPlay.Tile ("Tubes", 3).GetChild (3).GetChild (1).GetComponent<Text> ().text);
		TestGame.Do ("press unlockTube");
		// For example, 300 gems leave 50 after the purchase, while 100 gems stay 100.
		int left = bought ? gems - 250 : gems;
		Assert.Equal (left, UserDefaultsHandler.getGems ());
		Assert.Equal ("" + left, shop.textTotalGems.text);
		Assert.Equal (!bought, UserDefaultsHandler.isTubeLockStatusInBool (UserDefaultsHandler.TubePrefix + 2));
		// Child 3 is the tile's price overlay; it hides once the tube is bought.
		Assert.Equal (!bought, ScreenPlay.Tile ("Tubes", 3).GetChild (3).gameObject.activeSelf);
		Assert.Empty (Engine.Exceptions);
	}

	[Fact]
	public void TheVideoBallUnlocksThroughTheAd ()
	{
		ScreenPlay.Start ();
		// Tile 19 is CharPrefix + 18. Its popup offers a video in place of a price.
		ScreenPlay.OpenShop ("press oneBallClicked Balls 19");
		Assert.True (TestGame.Shop.btnWatchVideo.activeSelf);
		Assert.True (ScreenPlay.ShowsLock ("Balls", 19));
		TestGame.Do ("press startVideo");
		Assert.True (TestGame.Printed ("AD: rewarded video"));
		Assert.False (UserDefaultsHandler.isPlaneLockStatusInBool (UserDefaultsHandler.CharPrefix + 18));
		Assert.False (ScreenPlay.ShowsLock ("Balls", 19));
		Assert.Empty (Engine.Exceptions);
	}

	[Fact]
	public void APremiumBallStaysLockedUnpaidAndUnlocksWhenThePurchaseIsPaid ()
	{
		ScreenPlay.Start ();
		// The first press opens the premium grid; the second picks its first tile, saved as
		// CharPrefix + 2000.
		ScreenPlay.OpenShop ("press btnClicked 3", "press onePremiumBallClicked PremiumBalls 0");
		PellalioGridShopManager shop = TestGame.Shop;
		Assert.True (shop.btnBuy.activeSelf);
		TestGame.Do ("press purchaseCharClicked");
		Assert.True (TestGame.Printed ("STORE: purchase char_purchase_0"));
		Assert.True (UserDefaultsHandler.isPlaneLockStatusInBool (UserDefaultsHandler.CharPrefix + 2000));
		Assert.True (shop.popUp.activeSelf);

		// An unpaid purchase left the ball locked and the popup open. A paid one unlocks only this
		// ball, and the next premium tile keeps its lock.
		AppStore.setPaysForTest (true);
		TestGame.Do ("press purchaseCharClicked");
		Assert.False (UserDefaultsHandler.isPlaneLockStatusInBool (UserDefaultsHandler.CharPrefix + 2000));
		Assert.False (shop.popUp.activeSelf);
		Assert.False (ScreenPlay.ShowsLock ("PremiumBalls", 0));
		Assert.True (ScreenPlay.ShowsLock ("PremiumBalls", 1));
		Assert.Empty (Engine.Exceptions);
	}
}

public class ScreenRuleTests
{
	/// <summary>The round's currency joins the saved gems; the best score only ever rises.</summary>
	[Theory]
	[InlineData (50, 30, 50)]
	[InlineData (50, 80, 80)]
	public void GameOverAddsTheCurrencyAndKeepsTheBestScore (int best, int score, int expectedBest)
	{
		ScreenPlay.Start ();
		UserDefaultsHandler.addGems (100);
		UserDefaultsHandler.saveHighScore (best);
		// Calls the game over directly with a score and a currency of 7, so the saved gems become
		// 100 + 7 = 107.
		TestGame.Ui.gameOver (score, 7);
		Assert.Equal (107, UserDefaultsHandler.getGems ());
		Assert.Equal ("107", TestGame.Ui.textTotalCurrency.text);
		Assert.Equal (expectedBest, UserDefaultsHandler.getHighScore ());
		Assert.EndsWith (" " + expectedBest, TestGame.Ui.textHighScore.text);
	}

	/// <summary>A locked ball's meter is scaled to the share of its challenge still to play; a
	/// ball without a challenge (the video ball, tile 19) keeps a full meter.</summary>
	[Theory]
	[InlineData (6, 0.6f)]
	[InlineData (19, 1f)]
	public void ALockedBallsMeterShowsTheChallengeLeft (int tile, float scaleY)
	{
		ScreenPlay.Start ();
		for (int i = 0; i < 4; i++) {
			// Four rounds are counted before the shop opens. Ball 5's ten-round challenge then has
			// 6 of 10 left, a scale of 0.6; the video ball has no challenge, so its meter stays at
			// 1.
			ChallengeCompletedController.Instance.incrementRounds ();
		}
		ScreenPlay.OpenShop ();
		Assert.True (ScreenPlay.ShowsLock ("Balls", tile));
		// The scale is compared to three decimal places, since it is a float.
		Assert.Equal (scaleY, ScreenPlay.Tile ("Balls", tile).GetChild (4).localScale.y, 3);
	}

	/// <summary>The bar keeps 200; a game over at or past it saves 0 (the overflow is dropped)
	/// and raises the level.</summary>
	[Theory]
	[InlineData (150, 30, 0, 1)]
	[InlineData (140, 30, 0, 1)]
	[InlineData (150, 20, 190, 0)]
	public void TheBarOverflowSavesZeroAndLevelsUp (int stored, int score, int saved, int level)
	{
		ScreenPlay.Start ();
		UserDefaultsHandler.saveProgressBarPercentage (stored);
		// The score is also set on the manager, alongside the argument, so any code reading it
		// sees the same value.
		TestGame.Manager.FastScore = score;
		// With the default booster: 150 + 30 × 2 = 210 and 140 + 60 = 200 both reach the maximum
		// and save 0, while 150 + 40 = 190 stays below it and is kept.
		TestGame.Ui.gameOver (score, 0);
		Assert.Equal (saved, UserDefaultsHandler.getProgressBarPercentage ());
		// Frames let the level-up run before the saved level is read.
		TestGame.Do ("run 160");
		Assert.Equal (level, UserDefaultsHandler.getProgressBarLevel ());
	}

	[Theory]
	[InlineData (249, 2, false)]
	[InlineData (250, 2, true)]
	[InlineData (5000, UserDefaultsHandler.TubeTotalNumber, false)]
	public void ATubeIsUnlockableWhenALockedOneCostsNoMoreThanTheGems (int gems, int owned, bool expected)
	{
		ScreenPlay.Start ();
		// The first owned tubes are unlocked, so the next locked one is tube 2 at 250 gems: 249
		// falls short and 250 covers it. With every tube owned, no tube is unlockable whatever the
		// gems.
		for (int i = 0; i < owned; i++) {
			UserDefaultsHandler.saveTubeLockStatus (UserDefaultsHandler.TubePrefix + i, 0);
		}
		UserDefaultsHandler.addGems (gems);
		Assert.Equal (expected, UserDefaultsHandler.isAnyTubeUnlockAble ());
	}
}
