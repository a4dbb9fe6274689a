/*
 * Initializes the Facebook SDK on Start and logs what it reports back: login and init state when
 * setup finishes, and each change in game visibility.
 */
using UnityEngine;
using Facebook.Unity;

public class FBController : MonoBehaviour {

	// Use this for initialization
	void Start () {
		FB.Init(this.OnInitComplete, this.OnHideUnity);
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnInitComplete()
	{
		string logMessage = string.Format(
			"OnInitCompleteCalled IsLoggedIn='{0}' IsInitialized='{1}'",
			FB.IsLoggedIn,
			FB.IsInitialized);
		Debug.Log(logMessage);
		// Guarded because there may be no current token to print.
		if (AccessToken.CurrentAccessToken != null) {
			Debug.Log (AccessToken.CurrentAccessToken.ToString ());
		}
	}

	void OnHideUnity(bool isGameShown)
	{
		Debug.Log("Is game shown: " + isGameShown);
	}
}
