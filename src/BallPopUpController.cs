using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// A popup about a ball or a tube: a title, how it is unlocked and its picture. The copy on the
/// game screen also announces the balls a challenge has just unlocked.
/// </summary>
public class BallPopUpController : MonoBehaviour {

	public Text textTitle;
	public Text textDescription;
	public Image imageItem;

	/// <summary>
	/// The premium ball shown, without the 2000 offset; the buy button appends it to the product id.
	/// </summary>
	public int premiumBallselected;

	const int videoBall = 18;

	public void showBall (int charIndex) {
		textTitle.text = "BALL " + charIndex;
		string description = "LOCKED";
		if (charIndex >= 2000) {
			description = "BUY TO UNLOCK";
		} else if (charIndex >= 1000) {
			description = "WIN MISSIONS TO UNLOCK";
		} else if (charIndex == videoBall) {
			description = "WATCH A VIDEO TO UNLOCK";
		} else if (ChallengeCompletedController.getChallengeRounds (charIndex) > 0) {
			description = "PLAY " + ChallengeCompletedController.getChallengeRounds (charIndex) + " ROUNDS\n" + getChallengeStatusForCharIndex (charIndex);
		}
		textDescription.text = description;
		showSprite (UserDefaultsHandler.getBallSpritePath (charIndex + 1));
	}

	public void showTube (int index) {
		textTitle.text = "TUBE " + index;
		textDescription.text = "UNLOCK FOR " + UserDefaultsHandler.getTubePriceForIndex (index) + " GEMS";
		showSprite ("Tubes/Tube" + (index + 1));
	}

	/// <summary>
	/// Opens the popup naming the newly unlocked balls; an empty list shows nothing.
	/// </summary>
	public void showUnlockBalls (List<int> balls) {
		if (balls == null || balls.Count == 0) {
			return;
		}
		gameObject.SetActive (true);
		EMOpenCloseMotion motion = gameObject.GetComponentInChildren<EMOpenCloseMotion> ();
		if (motion) {
			motion.Open (false);
		}
		textTitle.text = balls.Count == 1 ? "NEW BALL UNLOCKED" : "NEW BALLS UNLOCKED";
		string names = string.Empty;
		foreach (int ball in balls) {
			names += (names.Length > 0 ? ", " : string.Empty) + "BALL " + ball;
		}
		textDescription.text = names;
		showSprite (UserDefaultsHandler.getBallSpritePath (balls[0] + 1));
	}

	public string getChallengeStatusForCharIndex (int charIndex) {
		return ChallengeCompletedController.getChallengeStatus (charIndex);
	}

	void showSprite (string path) {
		imageItem.sprite = Resources.Load (path, typeof (Sprite)) as Sprite;
	}
}
